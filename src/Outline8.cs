using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Outline8 : ModifiedShadow
{
    public override void ModifyVertices(List<UIVertex> verts)
    {
        if (!IsActive())
            return;

        // prepare the buffer to be as big as required, avoiding re-allocation while the shadow geometry is added
        int vertCount = verts.Count * 9;
        if (verts.Capacity < vertCount)
            verts.Capacity = vertCount;


        var start = 0;
        var end = verts.Count;
        for (int x = -1; x <= 1; x++)
        {
            for (int y = -1; y <= 1; y++)
            {
                // The centre offset is skipped; the unmoved glyph comes from the final appended
                // copy.
                if (x == 0 && y == 0)
                    continue;

                var next = start + end;
                ApplyShadow(verts, effectColor, start, next, effectDistance.x * x, effectDistance.y * y);
                start = next;
            }
        }
    }

}

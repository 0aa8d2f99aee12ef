/*
 * Lets subclasses edit a plain vertex list instead of the mesh: ModifyMesh copies the triangle
 * stream into a pooled list, calls ModifyVertices, rebuilds the mesh from the result and returns
 * the list.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class ModifiedShadow : Shadow
{
    public override void ModifyMesh(VertexHelper vh)
    {
        if (!IsActive())
            return;

        var verts = ListPool<UIVertex>.Get();
        vh.GetUIVertexStream(verts);

        ModifyVertices(verts);

        vh.Clear();
        vh.AddUIVertexTriangleStream(verts);
        ListPool<UIVertex>.Release(verts);
    }

    public virtual void ModifyVertices(List<UIVertex> verts)
    {
    }
}

/*
 * Draws an outline around a UI graphic by appending copies of its triangle vertices, each copy
 * shifted to a point on one of several rings and tinted with effectColor. The property setters
 * clamp the ring settings and mark the graphic's vertices dirty so the mesh is rebuilt.
 * ModifyVertices, reached through the base class's mesh hook, first grows the list once to its
 * final size. It then walks the rings from the innermost outward, giving each ring more samples
 * than the one before.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class CircleOutline : ModifiedShadow
{
    [SerializeField]
    private int m_circleCount = 2;

    // the amount of vertices for the first circle
    [SerializeField]
    private int m_firstSample = 4;

    // the growth size of the sample for each circle pass
    [SerializeField]
    private int m_sampleIncrement = 2;


    private static List<UIVertex> s_VertexList = new List<UIVertex>();

    public int circleCount
    {
        get { return m_circleCount; }
        set
        {
            // Values below 1 become 1, so there is always at least one ring.
            m_circleCount = Mathf.Max(value, 1);
            if (graphic != null)
                graphic.SetVerticesDirty();
        }
    }

    public int firstSample
    {
        get { return m_firstSample; }
        set
        {
            // At least two samples per ring, so the first ring never collapses to a single offset.
            m_firstSample = Mathf.Max(value, 2);
            if (graphic != null)
                graphic.SetVerticesDirty();
        }
    }

    public int sampleIncrement
    {
        get { return m_sampleIncrement; }
        set
        {
            // Each outer ring gets at least one more sample than the ring inside it.
            m_sampleIncrement = Mathf.Max(value, 1);
            if (graphic != null)
                graphic.SetVerticesDirty();
        }
    }

    public override void ModifyVertices(List<UIVertex> verts)
    {
        if (!IsActive())
            return;

        // Sum of an arithmetic series of per-ring sample counts; with the defaults (2 rings, 4
        // first, +2) it gives (8 + 2) * 2 / 2 = 10, that is 4 + 6 copies.
        int unitVerticesCount = (m_firstSample * 2 + m_sampleIncrement * (m_circleCount - 1)) * m_circleCount / 2;

        // prepare the buffer to be as big as required, avoiding re-allocation while the shadow geometry is added
        int vertexCount = verts.Count * (unitVerticesCount + 1);
        if (verts.Capacity < vertexCount)
            verts.Capacity = vertexCount;

        var start = 0;
        var end = verts.Count;
        int currSampleCount;

        currSampleCount = m_firstSample;
        float currRadiusX;
        float currRadiusY;
        currRadiusX = effectDistance.x / circleCount;
        currRadiusY = effectDistance.y / circleCount;

        for (int currCircle = 1; currCircle <= m_circleCount; ++currCircle)
        {
            // Ring k sits at k/circleCount of effectDistance; with effectDistance (4, 2) and 2
            // rings, ring 1 uses radii (2, 1) and ring 2 uses (4, 2).
            currRadiusX = effectDistance.x / circleCount * currCircle;
            currRadiusY = effectDistance.y / circleCount * currCircle;

            float deltaRads = (2.0f * Mathf.PI) / currSampleCount;
            // Odd rings start half a step around, so with 4 samples ring 1 begins at 45 degrees
            // and its points fall between those of ring 2.
            float angleRad = (currCircle % 2) * deltaRads * 0.5f;
            for (int currSample = 0; currSample < currSampleCount; ++currSample)
            {
                // start moves on by the original vertex count after every call, so each sample
                // works on a block of exactly that many vertices.
                var next = start + end;

                ApplyShadow(verts, effectColor, start, next,
                    currRadiusX * Mathf.Cos(angleRad), currRadiusY * Mathf.Sin(angleRad));

                start = next;
                angleRad += deltaRads;
            }

            // The next ring outward gets m_sampleIncrement more samples than this one.
            currSampleCount += m_sampleIncrement;
        }
    }
}

/*
 * Draws a text outline by stamping eight offset copies of the glyph mesh in the effect colour:
 * four diagonal and four along the axes. The Shadow base helper does the copying, and start and
 * end walk the growing list so each pass works only on the vertices the previous pass appended.
 * The untouched glyphs end up last and draw over the outline.
 */
using System.Collections.Generic;

namespace UnityEngine.UI
{
    [AddComponentMenu("UI/ToJ Effects/Better Outline", 0)]
    [RequireComponent(typeof(Text))]
    public class BetterOutline : Shadow
    {
        protected BetterOutline()
        { }

        public override void ModifyMesh(VertexHelper vh)
        {
            if (!IsActive())
                return;

            var verts = new List<UIVertex>();
            vh.GetUIVertexStream(verts);

            int originalCount = verts.Count,
                start = 0,
                end = 0;

            for (int x = -1; x <= 1; ++x)
                for (int y = -1; y <= 1; ++y)
                {
                    // Only the four corners pass. 0.707 is about 1/√2, so with effectDistance
                    // (2,2) each diagonal moves by (1.41,1.41), a length of 2, matching the axis
                    // copies.
                    if (x == 0 || y == 0) continue; //skip
                    // Each pass turns the range just appended into an offset, recoloured copy and
                    // appends fresh vertices after it, so a mesh of n vertices ends with 9n.
                    start = end;
                    end = verts.Count;
                    ApplyShadowZeroAlloc(verts, effectColor, start, verts.Count, x * effectDistance.x * 0.707f, y * effectDistance.y * 0.707f);
                }

            start = end;
            end = verts.Count;
            ApplyShadowZeroAlloc(verts, effectColor, start, verts.Count, -effectDistance.x, 0);

            start = end;
            end = verts.Count;
            ApplyShadowZeroAlloc(verts, effectColor, start, verts.Count, effectDistance.x, 0);

            start = end;
            end = verts.Count;
            ApplyShadowZeroAlloc(verts, effectColor, start, verts.Count, 0, -effectDistance.y);

            start = end;
            end = verts.Count;
            ApplyShadowZeroAlloc(verts, effectColor, start, verts.Count, 0, effectDistance.y);

            // normally we don't want to modify the original verts,
            // but for fancy text we want to make sure invisible
            // half of the effect isn't visible
            if (GetComponent<Text>().material.shader == Shader.Find("Text Effects/Fancy Text"))
            {
                // The first verts.Count − originalCount entries are the outline copies.
                for (int i = 0; i < verts.Count - originalCount; i++)
                {
                    UIVertex vert = verts[i];
                    vert.uv1 = new Vector2(0, 0);
                    verts[i] = vert;
                }
            }

            vh.Clear();
            // The stream is a flat triangle list, so it is written back with the triangle-stream
            // call.
            vh.AddUIVertexTriangleStream(verts);
        }
    }
}

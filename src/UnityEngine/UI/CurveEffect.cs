/*
 * Bends a text mesh along an AnimationCurve. Each vertex is raised by the curve value at its
 * horizontal position across the text's width, multiplied by strength. The mesh is rebuilt
 * whenever the curve or strength changes.
 */
using System.Collections.Generic;

namespace UnityEngine.UI
{
    [AddComponentMenu("UI/ToJ Effects/Curve Effect", 6)]
    [RequireComponent(typeof(Text))]
    public class CurveEffect : BaseMeshEffect
    {
        [SerializeField]
        private AnimationCurve m_Curve = new AnimationCurve(new Keyframe(0, 0, 0, 2), new Keyframe(1, 0, -2, 0));
        /// <summary>
        /// Both setters skip equal values and otherwise mark the vertices dirty so ModifyMesh runs
        /// again.
        /// </summary>
        public AnimationCurve curve { get { return m_Curve; } set { if (m_Curve == value) return; m_Curve = value; if (graphic != null) graphic.SetVerticesDirty(); } }

        [SerializeField]
        private float m_Strength = 1.0f;
        public float strength { get { return m_Strength; } set { if (m_Strength == value) return; m_Strength = value; if (graphic != null) graphic.SetVerticesDirty(); } }

        protected CurveEffect()
        { }

        public override void ModifyMesh(VertexHelper vh)
        {
            if (!IsActive())
                return;

            var verts = new List<UIVertex>();
            vh.GetUIVertexStream(verts);

            if (verts.Count == 0)
                return;
            
            // After the loop, start.position.x is the smallest x and end.position.x the largest.
            UIVertex start = verts[0], end = verts[verts.Count - 1];
            for (int i = 0; i < verts.Count; i++)
            {
                if (verts[i].position.x < start.position.x) start.position.x = verts[i].position.x;
                if (verts[i].position.y > start.position.y) start.position.y = verts[i].position.y;
                if (verts[i].position.x > end.position.x) end.position.x = verts[i].position.x;
                if (verts[i].position.y < end.position.y) end.position.y = verts[i].position.y;
            }

            float width = end.position.x - start.position.x;
            for (int i = 0; i < verts.Count; i++)
            {
                var vert = verts[i];
                // x is normalised to 0..1. With x from 0 to 200, a vertex at 100 samples 0.5 and,
                // with the default curve and strength 2, rises by 1 unit, while the edges do not
                // move.
                vert.position.y += curve.Evaluate((vert.position.x - start.position.x) / width) * strength;
                verts[i] = vert;
            }

            vh.Clear();
            vh.AddUIVertexTriangleStream(verts);
        }
    }
}

// Stand-in for Unity UI (UnityEngine.UI): graphics with their colour, material and alpha fade,
// buttons, sliders, and the mesh-effect base classes working on a vertex stream.
using System.Collections.Generic;
using UnityEngine.Events;

namespace UnityEngine
{
    public class CanvasRenderer
    {
        float alpha = 1f;
        public float GetAlpha() { return alpha; }
        public void SetAlpha(float value) { alpha = value; }
    }
}

namespace UnityEngine.UI
{
    public class Graphic : MonoBehaviour
    {
        public Color color = Color.white;
        public Material material = new Material(Shader.Find("UI/Default"));
        public readonly CanvasRenderer canvasRenderer = new CanvasRenderer();
        float fadeFrom, fadeTo, fadeTime, fadeDuration;
        bool fadeUnscaled, fading;

        /// <summary>
        /// Empty here, while Unity's Graphic marks the mesh for a rebuild that runs the mesh
        /// effects' ModifyMesh; here ModifyMesh runs only when it is called.
        /// </summary>
        public virtual void SetVerticesDirty() { }

        public void CrossFadeAlpha(float alpha, float duration, bool ignoreTimeScale)
        {
            fadeFrom = canvasRenderer.GetAlpha();
            fadeTo = alpha;
            fadeDuration = duration;
            fadeTime = 0;
            fadeUnscaled = ignoreTimeScale;
            fading = duration > 0;
            if (!fading) canvasRenderer.SetAlpha(alpha);
        }

        internal override void EngineUpdate()
        {
            if (!fading) return;
            fadeTime += fadeUnscaled ? Time.unscaledDeltaTime : Time.deltaTime;
            float blend = Mathf.Clamp01(fadeTime / fadeDuration);
            canvasRenderer.SetAlpha(fadeFrom + (fadeTo - fadeFrom) * blend);
            fading = blend < 1f;
        }
    }

    public class Text : Graphic
    {
        public string text = string.Empty;
    }

    public class Image : Graphic
    {
        public Sprite sprite;
    }

    public class Selectable : MonoBehaviour
    {
        public bool interactable = true;
    }

    public class Button : Selectable
    {
        public class ButtonClickedEvent : UnityEvent { }
        public ButtonClickedEvent onClick = new ButtonClickedEvent();
    }

    public class Slider : Selectable
    {
        public class SliderEvent : UnityEvent<float> { }
        public SliderEvent onValueChanged = new SliderEvent();
        float current;

        public float value
        {
            get { return current; }
            set
            {
                // Unity's Slider clamps to minValue and maxValue (0 to 1 by default), but this
                // stub stores any value; like Unity, it fires onValueChanged only on a change.
                if (current == value) return;
                current = value;
                onValueChanged.Invoke(value);
            }
        }
    }

    public struct UIVertex
    {
        public Vector3 position;
        public Color color;
        public Vector2 uv0, uv1;
    }

    public class VertexHelper
    {
        readonly List<UIVertex> stream = new List<UIVertex>();
        public void Clear() { stream.Clear(); }
        public void GetUIVertexStream(List<UIVertex> output) { output.Clear(); output.AddRange(stream); }
        public void AddUIVertexTriangleStream(List<UIVertex> verts) { stream.AddRange(verts); }
    }

    public abstract class BaseMeshEffect : MonoBehaviour
    {
        protected Graphic graphic { get { return GetComponent<Graphic>(); } }
        public virtual bool IsActive() { return isActiveAndEnabled; }
        public abstract void ModifyMesh(VertexHelper vh);
    }

    public class Shadow : BaseMeshEffect
    {
        public Color effectColor = new Color(0, 0, 0, 0.5f);
        public Vector2 effectDistance = new Vector2(1, -1);

        protected Shadow() { }

        /// <summary>
        /// For each vertex in [start, end): a copy of it is appended to the list, and the vertex in
        /// place becomes the shadow, moved by (x, y) and recoloured; so shadows come before the
        /// vertices they were made from.
        /// </summary>
        protected void ApplyShadowZeroAlloc(List<UIVertex> verts, Color color, int start, int end, float x, float y)
        {
            for (int i = start; i < end; i++)
            {
                UIVertex vt = verts[i];
                verts.Add(vt);
                vt.position = new Vector3(vt.position.x + x, vt.position.y + y, vt.position.z);
                // The effect colour replaces the vertex colour as it is, while Unity's Shadow by
                // default also scales its alpha by the vertex alpha.
                vt.color = color;
                verts[i] = vt;
            }
        }

        public override void ModifyMesh(VertexHelper vh)
        {
            if (!IsActive()) return;
            var verts = new List<UIVertex>();
            vh.GetUIVertexStream(verts);
            ApplyShadowZeroAlloc(verts, effectColor, 0, verts.Count, effectDistance.x, effectDistance.y);
            vh.Clear();
            vh.AddUIVertexTriangleStream(verts);
        }
    }
}

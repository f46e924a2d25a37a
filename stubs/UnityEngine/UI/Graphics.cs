// Stand-in for UnityEngine.UI's graphics (engine stand-in): Graphic, Image, RawImage, Text and mesh effects keep their values; nothing is drawn.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using UnityEngine.EventSystems;

namespace UnityEngine
{
    public enum TextAnchor { UpperLeft, UpperCenter, UpperRight, MiddleLeft, MiddleCenter, MiddleRight, LowerLeft, LowerCenter, LowerRight }

    /// <summary>The renderer of a Graphic: its alpha is the one that CrossFadeAlpha moves.</summary>
    public sealed class CanvasRenderer : Component
    {
        public float GetAlpha() { UI.Graphic g = GetComponent<UI.Graphic>(); return g == null ? 1f : g.rendererAlpha; }
    }
}

namespace UnityEngine.UI
{
    public abstract class Graphic : UIBehaviour
    {
        [SerializeField] Color m_Color = Color.white;
        [SerializeField] Material m_Material;
        float fadeFrom = 1f, fadeTo = 1f, fadeStart, fadeDuration;
        bool fadeUnscaled;

        public virtual Color color { get { return m_Color; } set { m_Color = value; } }
        public virtual Material material { get { return m_Material; } set { m_Material = value; } }
        public RectTransform rectTransform { get { return (RectTransform)transform; } }
        public CanvasRenderer canvasRenderer { get { return GetComponent<CanvasRenderer>() ?? gameObject.AddComponent<CanvasRenderer>(); } }
        /// <summary>Its place in its canvas's drawing order (hierarchy order of the canvas's active graphics), -1 when not drawn.</summary>
        public int depth
        {
            get
            {
                Canvas c = isActiveAndEnabled ? GetComponentInParent<Canvas>() : null;
                return c == null ? -1 : Array.IndexOf(c.GetComponentsInChildren<Graphic>().Where(g => g.enabled).ToArray(), this);
            }
        }

        /// <summary>The alpha that the canvas renderer draws with: CrossFadeAlpha moves it over time, color is left as it is.</summary>
        internal float rendererAlpha
        {
            get
            {
                float t = (fadeUnscaled ? Time.unscaledTime : Time.time) - fadeStart;
                return fadeDuration <= 0f ? fadeTo : Mathf.Lerp(fadeFrom, fadeTo, t / fadeDuration);
            }
        }

        public void CrossFadeAlpha(float alpha, float duration, bool ignoreTimeScale)
        {
            fadeFrom = rendererAlpha;
            fadeTo = alpha;
            fadeUnscaled = ignoreTimeScale;
            fadeStart = ignoreTimeScale ? Time.unscaledTime : Time.time;
            fadeDuration = duration;
        }

        /// <summary>Unity rebuilds the mesh here; the stand-in draws nothing, so there is nothing to rebuild.</summary>
        public virtual void SetVerticesDirty() { }
    }

    public abstract class MaskableGraphic : Graphic { }

    public class Image : MaskableGraphic
    {
        [SerializeField] Sprite m_Sprite;
        [SerializeField] float m_FillAmount = 1f;
        Sprite m_OverrideSprite;

        public Sprite sprite { get { return m_Sprite; } set { m_Sprite = value; } }
        public Sprite overrideSprite { get { return m_OverrideSprite ?? m_Sprite; } set { m_OverrideSprite = value; } }
        public float fillAmount { get { return m_FillAmount; } set { m_FillAmount = Mathf.Clamp01(value); } }
        public float preferredWidth { get { return overrideSprite == null ? 0f : overrideSprite.rect.width; } }
        public float preferredHeight { get { return overrideSprite == null ? 0f : overrideSprite.rect.height; } }

        public void SetNativeSize()
        {
            if (overrideSprite == null) return;
            rectTransform.anchorMax = rectTransform.anchorMin;
            rectTransform.sizeDelta = new Vector2(preferredWidth, preferredHeight);
        }
    }

    public class RawImage : MaskableGraphic
    {
        [SerializeField] Texture m_Texture;
        public Texture texture { get { return m_Texture; } set { m_Texture = value; } }
    }

    public class Text : MaskableGraphic
    {
        [SerializeField] string m_Text = "";
        [SerializeField] int m_FontSize = 14;
        [SerializeField] TextAnchor m_Alignment = TextAnchor.UpperLeft;

        public virtual string text { get { return m_Text; } set { m_Text = value ?? ""; } }
        public int fontSize { get { return m_FontSize; } set { m_FontSize = value; } }
        public TextAnchor alignment { get { return m_Alignment; } set { m_Alignment = value; } }
    }

    public struct UIVertex
    {
        public Vector3 position;
    }

    /// <summary>A list of vertices, as triangles; FillMesh keeps them with the mesh for a later VertexHelper(mesh).</summary>
    public class VertexHelper : IDisposable
    {
        static readonly ConditionalWeakTable<Mesh, List<UIVertex>> meshes = new ConditionalWeakTable<Mesh, List<UIVertex>>();
        readonly List<UIVertex> stream = new List<UIVertex>();

        public VertexHelper() { }
        public VertexHelper(Mesh m) { if (meshes.TryGetValue(m, out List<UIVertex> kept)) stream.AddRange(kept); }
        public void GetUIVertexStream(List<UIVertex> output) { output.Clear(); output.AddRange(stream); }
        public void AddUIVertexTriangleStream(List<UIVertex> verts) { stream.AddRange(verts); }
        public void FillMesh(Mesh mesh) { meshes.AddOrUpdate(mesh, new List<UIVertex>(stream)); }
        public void Dispose() { stream.Clear(); }
    }

    public abstract class BaseMeshEffect : UIBehaviour
    {
        public Graphic graphic { get { return GetComponent<Graphic>(); } }
        public virtual void ModifyMesh(Mesh mesh)
        {
            using (var vh = new VertexHelper(mesh)) { ModifyMesh(vh); vh.FillMesh(mesh); }
        }
        public abstract void ModifyMesh(VertexHelper vh);
    }

    /// <summary>Draws an outline around the graphic; the stand-in draws nothing, so the vertices stay as they are.</summary>
    public class Outline : BaseMeshEffect
    {
        public override void ModifyMesh(VertexHelper vh) { }
    }
}

// Stand-in for UnityEngine's renderers, mesh filter and text mesh (engine stand-in): they keep their values; nothing is drawn.
namespace UnityEngine
{
    public class Renderer : Component
    {
        public bool enabled { get; set; } = true;
        Material[] list = new Material[1];
        public Material material { get { return list.Length > 0 ? list[0] : null; } set { if (list.Length == 0) list = new Material[1]; list[0] = value; } }
        public Material sharedMaterial { get { return material; } set { material = value; } }
        /// <summary>A copy of the renderer's materials, as Unity gives; assign it back to change them.</summary>
        public Material[] materials { get { return (Material[])list.Clone(); } set { list = (Material[])value.Clone(); } }
        /// <summary>With no mesh geometry, the bounds are a point at the object.</summary>
        public Bounds bounds { get { return new Bounds(transform.position, Vector3.zero); } }
        public int sortingOrder { get; set; }
        public bool castShadows { get; set; } = true;
        /// <summary>Whether an active camera has the object's position in its view (the stand-in's projection; no bounds).</summary>
        public bool isVisible
        {
            get
            {
                if (!enabled || !gameObject.activeInHierarchy) return false;
                foreach (Camera c in Object.FindObjectsOfType<Camera>())
                {
                    if (!c.enabled) continue;
                    Vector3 v = c.WorldToViewportPoint(transform.position);
                    if (v.z > 0f && v.z < c.farClipPlane && v.x >= 0f && v.x <= 1f && v.y >= 0f && v.y <= 1f) return true;
                }
                return false;
            }
        }
    }

    public class MeshRenderer : Renderer { }

    public class SkinnedMeshRenderer : Renderer
    {
        public Mesh sharedMesh { get; set; }
        /// <summary>Bakes the current pose into mesh: with no animation playing, the pose is the shared mesh.</summary>
        public void BakeMesh(Mesh mesh) { if (sharedMesh != null && mesh != null) mesh.CopyFrom(sharedMesh); }
    }

    public sealed class SpriteRenderer : Renderer { public Sprite sprite { get; set; } }

    public sealed class LineRenderer : Renderer
    {
        Vector3[] positions = new Vector3[0];
        public bool useWorldSpace { get; set; } = true;
        public void SetVertexCount(int count) { System.Array.Resize(ref positions, count); }
        public void SetPosition(int index, Vector3 position) { positions[index] = position; }
    }

    public sealed class TrailRenderer : Renderer { public float time { get; set; } = 5f; }
    public sealed class MeshFilter : Component { public Mesh sharedMesh { get; set; } }
    public sealed class TextMesh : Component { public string text { get; set; } = ""; }
}

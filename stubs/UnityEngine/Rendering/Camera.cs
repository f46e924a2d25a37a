// Stand-in for UnityEngine.Camera and its enums (engine stand-in): Camera.main is the first active camera tagged MainCamera;
// points are projected through a perspective camera on the stand-in's screen; nothing is drawn.
using System.Linq;
using UnityEngine.StandIn;

namespace UnityEngine
{
    public sealed class Camera : Behaviour
    {
        public static Camera main
        {
            get { return Engine.FindObjects(typeof(Camera), false).Cast<Camera>().FirstOrDefault(c => c.enabled && c.CompareTag("MainCamera")); }
        }
        public CameraClearFlags clearFlags { get; set; } = CameraClearFlags.Skybox;
        public Color backgroundColor { get; set; }
        public float fieldOfView { get; set; } = 60f;
        public float farClipPlane { get; set; } = 1000f;
        public int cullingMask { get; set; } = -1;
        public Rect rect { get; set; } = new Rect(0f, 0f, 1f, 1f);

        float HalfHeight(float distance) { return distance * Mathf.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad); }
        float Aspect { get { return Screen.width * rect.width / (Screen.height * rect.height); } }

        public Vector3 WorldToViewportPoint(Vector3 position)
        {
            Vector3 local = Quaternion.Inverse(transform.rotation) * (position - transform.position);
            float h = HalfHeight(local.z == 0f ? 1e-5f : local.z);
            return new Vector3(0.5f + local.x / (2f * h * Aspect), 0.5f + local.y / (2f * h), local.z);
        }
        public Vector3 ViewportToWorldPoint(Vector3 position)
        {
            float h = HalfHeight(position.z);
            var local = new Vector3((position.x - 0.5f) * 2f * h * Aspect, (position.y - 0.5f) * 2f * h, position.z);
            return transform.position + transform.rotation * local;
        }
        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            Vector3 v = WorldToViewportPoint(position);
            return new Vector3((rect.x + v.x * rect.width) * Screen.width, (rect.y + v.y * rect.height) * Screen.height, v.z);
        }
        Vector3 ScreenToViewportPoint(Vector3 position)
        {
            return new Vector3((position.x / Screen.width - rect.x) / rect.width, (position.y / Screen.height - rect.y) / rect.height, position.z);
        }
        public Ray ScreenPointToRay(Vector3 position)
        {
            Vector3 v = ScreenToViewportPoint(position);
            Vector3 far = ViewportToWorldPoint(new Vector3(v.x, v.y, 1f));
            return new Ray(transform.position, far - transform.position);
        }
    }

    public enum CameraClearFlags { Skybox = 1, Color = 2, SolidColor = 2, Depth = 3, Nothing = 4 }
}

namespace UnityEngine
{
    public static class GeometryUtility
    {
        /// <summary>The camera's six frustum planes (left, right, bottom, top, near, far), normals pointing inside.</summary>
        public static Plane[] CalculateFrustumPlanes(Camera camera)
        {
            const float near = 0.3f;
            float far = camera.farClipPlane;
            Vector3 P(float x, float y, float z) { return camera.ViewportToWorldPoint(new Vector3(x, y, z)); }
            Vector3 n00 = P(0, 0, near), n10 = P(1, 0, near), n01 = P(0, 1, near), n11 = P(1, 1, near);
            Vector3 f00 = P(0, 0, far), f10 = P(1, 0, far), f01 = P(0, 1, far), f11 = P(1, 1, far);
            Vector3 inside = P(0.5f, 0.5f, (near + far) * 0.5f);
            var planes = new[]
            {
                new Plane(n00, n01, f01), new Plane(n10, f10, f11), new Plane(n00, f00, f10),
                new Plane(n01, n11, f11), new Plane(n00, n10, n11), new Plane(f00, f01, f11)
            };
            for (int i = 0; i < planes.Length; i++)
                if (planes[i].GetDistanceToPoint(inside) < 0f) planes[i] = new Plane(-planes[i].normal, -planes[i].distance);
            return planes;
        }

        /// <summary>True unless the box lies wholly outside one of the planes.</summary>
        public static bool TestPlanesAABB(Plane[] planes, Bounds bounds)
        {
            foreach (Plane p in planes)
            {
                Vector3 n = p.normal, c = bounds.center, e = bounds.extents;
                var farthest = new Vector3(c.x + (n.x >= 0f ? e.x : -e.x), c.y + (n.y >= 0f ? e.y : -e.y), c.z + (n.z >= 0f ? e.z : -e.z));
                if (p.GetDistanceToPoint(farthest) < 0f) return false;
            }
            return true;
        }
    }
}

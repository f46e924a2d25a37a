// Stand-in for UnityEngine's physics (engine stand-in): bodies and colliders keep their values; no body moves. A raycast hits
// the world boxes (bounds) of the active, enabled colliders on the layers of its mask, the nearest first; a shapeless one is never hit.
namespace UnityEngine
{
    public class Collider : Component
    {
        public bool enabled { get; set; } = true;
        public bool isTrigger { get; set; }
        /// <summary>The world box around the collider (rotation left out); a shapeless one is a point at its object.</summary>
        public virtual Bounds bounds { get { return new Bounds(transform.position, Vector3.zero); } }
    }
    public sealed class BoxCollider : Collider
    {
        public Vector3 center { get; set; }
        public Vector3 size { get; set; } = Vector3.one;
        public override Bounds bounds { get { return new Bounds(transform.TransformPoint(center), Vector3.Scale(size, transform.lossyScale)); } }
    }
    public sealed class MeshCollider : Collider { public Mesh sharedMesh { get; set; } }
    /// <summary>Moves its object by each Move; with no colliders in the stand-in, the only ground is the plane y = 0, where the tracks lie.</summary>
    public sealed class CharacterController : Collider
    {
        public bool isGrounded { get; private set; }
        public void Move(Vector3 motion)
        {
            Vector3 p = transform.position + motion;
            isGrounded = p.y <= 0f;
            if (isGrounded) p.y = 0f;
            transform.position = p;
        }
    }

    public sealed class Rigidbody : Component
    {
        public bool useGravity { get; set; } = true;
        /// <summary>No body is simulated, so a force moves nothing.</summary>
        public void AddForce(Vector3 force) { }
    }

    public struct RaycastHit
    {
        public Vector3 point { get; set; }
        public Vector3 normal { get; set; }
        public float distance { get; set; }
        public Collider collider { get; set; }
        public Transform transform { get { return collider != null ? collider.transform : null; } }
    }

    public static class Physics
    {
        public static bool Raycast(Ray ray, out RaycastHit hitInfo) { return Raycast(ray, out hitInfo, Mathf.Infinity); }
        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance) { return Raycast(ray, out hitInfo, maxDistance, ~(1 << 2)); }
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance) { return Raycast(new Ray(origin, direction), out hitInfo, maxDistance); }
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance, int layerMask) { return Raycast(new Ray(origin, direction), out hitInfo, maxDistance, layerMask); }
        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance, int layerMask)
        {
            hitInfo = default(RaycastHit);
            hitInfo.distance = Mathf.Infinity;
            foreach (Collider c in StandIn.Engine.FindObjects(typeof(Collider), false))
            {
                Bounds b = c.bounds;
                if (!c.enabled || (layerMask & (1 << c.gameObject.layer)) == 0 || b.size == Vector3.zero) continue;
                // the slabs of the box: where the ray is inside all three, from near to far
                float near = 0f, far = maxDistance;
                for (int a = 0; a < 3 && near <= far; a++)
                {
                    float o = ray.origin[a], d = ray.direction[a], lo = b.min[a], hi = b.max[a];
                    if (Mathf.Abs(d) < 1e-6f) { if (o < lo || o > hi) near = far + 1f; continue; }
                    float t1 = (lo - o) / d, t2 = (hi - o) / d;
                    near = Mathf.Max(near, Mathf.Min(t1, t2));
                    far = Mathf.Min(far, Mathf.Max(t1, t2));
                }
                if (near > far || near >= hitInfo.distance) continue;
                hitInfo.distance = near;
                hitInfo.point = ray.GetPoint(near);
                hitInfo.collider = c;
            }
            return hitInfo.collider != null;
        }
        public static Collider[] OverlapSphere(Vector3 position, float radius) { return new Collider[0]; }
        public static Collider[] OverlapSphere(Vector3 position, float radius, int layerMask) { return new Collider[0]; }
    }

    public struct LayerMask
    {
        // Unity's built-in layers, then the user layers that the code names (the project's layer table does not ship).
        static readonly string[] names = { "Default", "TransparentFX", "Ignore Raycast", "", "Water", "UI", "", "", "Ground", "Obstacle", "Enemy", "Item", "ShotSurface" };
        int mask;
        public int value { get { return mask; } set { mask = value; } }
        public static implicit operator int(LayerMask m) { return m.mask; }
        public static implicit operator LayerMask(int i) { return new LayerMask { mask = i }; }
        public static int NameToLayer(string layerName) { return System.Array.IndexOf(names, layerName); }
    }
}

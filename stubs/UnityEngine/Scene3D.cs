// Stand-in for Unity's meshes, renderers, colliders, camera and physics raycasts, and the
// LineRenderer and ParticleSystem state: geometry computed in .NET, nothing is drawn.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    /// <summary>
    /// Falls back to the MeshFilter's mesh on every raycast. In Unity, a MeshCollider with no
    /// sharedMesh is never hit, because it takes the MeshFilter's mesh only when the collider is
    /// added.
    /// </summary>
    public class Material : Object
    {
        readonly Dictionary<string, Vector2> offsets = new Dictionary<string, Vector2>();
        public Color color = Color.white;
        public Material() { }
        public Material(Material source) { name = source.name; color = source.color; foreach (var o in source.offsets) offsets[o.Key] = o.Value; }
        public void SetTextureOffset(string propertyName, Vector2 offset) { offsets[propertyName] = offset; }
        public Vector2 GetTextureOffset(string propertyName) { return offsets.TryGetValue(propertyName, out Vector2 v) ? v : Vector2.zero; }
    }

    public sealed class Mesh : Object
    {
        readonly List<int[]> subs = new List<int[]> { new int[0] };
        public Vector3[] vertices = new Vector3[0];
        public int subMeshCount
        {
            get { return subs.Count; }
            set { while (subs.Count < value) subs.Add(new int[0]); while (subs.Count > value) subs.RemoveAt(subs.Count - 1); }
        }
        public int[] triangles
        {
            get { return subs.SelectMany(s => s).ToArray(); }
            set { subs.Clear(); subs.Add(value); }
        }
        public int[] GetTriangles(int submesh) { return (int[])subs[submesh].Clone(); }
        public void SetTriangles(int[] tris, int submesh) { subMeshCount = System.Math.Max(subMeshCount, submesh + 1); subs[submesh] = (int[])tris.Clone(); }
    }

    public sealed class MeshFilter : Component
    {
        public Mesh sharedMesh;
        public Mesh mesh { get { return sharedMesh; } set { sharedMesh = value; } }
    }

    public class Renderer : Component
    {
        public bool enabled = true;
        public Material[] materials = { new Material() };
        /// <summary>
        /// Gives back the shared first Material itself, so changing its colour reaches every
        /// renderer holding it unless OwnMaterials ran. Unity's getter first swaps in a copy owned
        /// by this renderer.
        /// </summary>
        public Material material { get { return materials[0]; } set { materials[0] = value; } }
        internal void OwnMaterials() { materials = materials.Select(m => m == null ? null : new Material(m)).ToArray(); }
    }

    public class MeshRenderer : Renderer { }

    public sealed class LineRenderer : Renderer
    {
        Vector3[] points = new Vector3[2];
        public float startWidth = 1, endWidth = 1;
        public int positionCount { get { return points.Length; } set { System.Array.Resize(ref points, value); } }
        public void SetPosition(int index, Vector3 position) { points[index] = position; }
        public Vector3 GetPosition(int index) { return points[index]; }
        public void SetWidth(float start, float end) { startWidth = start; endWidth = end; }
    }

    public sealed class ParticleSystem : Component
    {
        public struct Particle { public float rotation; }
        public readonly List<Particle> emitted = new List<Particle>();
        public float startRotation { get; set; }
        public int particleCount { get { return emitted.Count; } }
        public void Emit(int count) { for (int i = 0; i < count; i++) emitted.Add(new Particle { rotation = startRotation }); }
    }

    public class Collider : Component
    {
        public bool enabled = true;
        internal virtual bool Hit(Ray ray, out RaycastHit hit) { hit = default(RaycastHit); return false; }
    }

    public sealed class MeshCollider : Collider
    {
        public Mesh sharedMesh;
        internal override bool Hit(Ray ray, out RaycastHit hit)
        {
            hit = default(RaycastHit);
            // Falls back to the MeshFilter's mesh on every raycast. In Unity, a MeshCollider with
            // no sharedMesh is never hit, because it takes the MeshFilter's mesh only when the
            // collider is added.
            Mesh m = sharedMesh ?? GetComponent<MeshFilter>()?.sharedMesh;
            if (!m) return false;
            Vector3[] v = m.vertices.Select(p => transform.TransformPoint(p)).ToArray();
            int[] t = m.triangles;
            float best = float.MaxValue;
            for (int i = 0; i + 2 < t.Length; i += 3)
                if (Triangle(ray, v[t[i]], v[t[i + 1]], v[t[i + 2]], out float d) && d < best)
                {
                    best = d;
                    hit = new RaycastHit { collider = this, point = ray.GetPoint(d), distance = d, triangleIndex = i / 3 };
                }
            return best < float.MaxValue;
        }

        static bool Triangle(Ray r, Vector3 a, Vector3 b, Vector3 c, out float d)
        {
            d = 0;
            Vector3 e1 = b - a, e2 = c - a, p = Vector3.Cross(r.direction, e2);
            float det = Vector3.Dot(e1, p);
            // Rejects only triangles parallel to the ray, so a face is hit from either side.
            // Unity's raycasts by default pass through the back faces of a mesh collider.
            if (System.Math.Abs(det) < 1e-9f) return false;
            Vector3 s = r.origin - a;
            float u = Vector3.Dot(s, p) / det;
            if (u < 0 || u > 1) return false;
            Vector3 q = Vector3.Cross(s, e1);
            float w = Vector3.Dot(r.direction, q) / det;
            if (w < 0 || u + w > 1) return false;
            d = Vector3.Dot(e2, q) / det;
            return d >= 0;
        }
    }

    public sealed class BoxCollider : Collider
    {
        public Vector3 center = Vector3.zero;
        public Vector3 size = Vector3.one;
        /// <summary>As when added in Unity: the box around the object's mesh, if it has one.</summary>
        internal void Fit()
        {
            Mesh m = GetComponent<MeshFilter>()?.sharedMesh;
            if (!m || m.vertices.Length == 0) return;
            Vector3 min = m.vertices[0], max = min;
            foreach (Vector3 v in m.vertices) { min = Vector3.Min(min, v); max = Vector3.Max(max, v); }
            center = (min + max) * 0.5f;
            size = max - min;
        }
        internal override bool Hit(Ray ray, out RaycastHit hit)
        {
            hit = default(RaycastHit);
            Vector3 o = transform.InverseTransformPoint(ray.origin);
            Vector3 dir = transform.InverseTransformPoint(ray.origin + ray.direction) - o;
            float near = 0, far = float.MaxValue;
            for (int i = 0; i < 3; i++)
            {
                float min = center[i] - size[i] / 2, max = center[i] + size[i] / 2;
                if (System.Math.Abs(dir[i]) < 1e-9f) { if (o[i] < min || o[i] > max) return false; continue; }
                float a = (min - o[i]) / dir[i], b = (max - o[i]) / dir[i];
                near = System.Math.Max(near, System.Math.Min(a, b));
                far = System.Math.Min(far, System.Math.Max(a, b));
            }
            if (near > far) return false;
            Vector3 p = transform.TransformPoint(o + dir * near);
            hit = new RaycastHit { collider = this, point = p, distance = Vector3.Distance(ray.origin, p), triangleIndex = -1 };
            return true;
        }
    }

    public struct RaycastHit
    {
        public Collider collider { get; internal set; }
        public Transform transform { get { return collider ? collider.transform : null; } }
        public Vector3 point { get; internal set; }
        public float distance { get; internal set; }
        public int triangleIndex { get; internal set; }
    }

    public static class Physics
    {
        /// <summary>
        /// Only MeshCollider and BoxCollider can be hit here, since the base Collider.Hit returns
        /// false, and no distance limit applies. Unity's Raycast tests every collider shape.
        /// </summary>
        public static bool Raycast(Ray ray, out RaycastHit hitInfo)
        {
            hitInfo = default(RaycastHit);
            bool any = false;
            foreach (GameObject g in Host.Live())
                if (g.activeInHierarchy)
                    foreach (Collider c in g.components.OfType<Collider>())
                        if (c.enabled && c.Hit(ray, out RaycastHit h) && (!any || h.distance < hitInfo.distance)) { hitInfo = h; any = true; }
            return any;
        }
    }

    public sealed class Camera : Behaviour
    {
        public float fieldOfView = 60, nearClipPlane = 0.3f, farClipPlane = 1000;
        public Rect rect = new Rect(0, 0, 1, 1);

        public static Camera main
        {
            get
            {
                return Host.Live().Where(g => g.tag == "MainCamera" && g.activeInHierarchy)
                    .Select(g => g.GetComponent<Camera>()).FirstOrDefault(c => c && c.enabled);
            }
        }

        Vector3 Local(Vector3 p, float depth)
        {
            float px = rect.x * Screen.width, py = rect.y * Screen.height, pw = rect.width * Screen.width, ph = rect.height * Screen.height;
            float tan = Mathf.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad);
            float x = ((p.x - px) / pw * 2 - 1) * tan * pw / ph, y = ((p.y - py) / ph * 2 - 1) * tan;
            return new Vector3(x * depth, y * depth, depth);
        }
        public Ray ScreenPointToRay(Vector3 position)
        {
            Vector3 d = transform.rotation * Local(position, 1);
            return new Ray(transform.position + d * nearClipPlane, d);
        }
        public Vector3 ScreenToWorldPoint(Vector3 position) { return transform.position + transform.rotation * Local(position, position.z); }
        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            Vector3 l = Quaternion.Inverse(transform.rotation) * (position - transform.position);
            float tan = Mathf.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad);
            float pw = rect.width * Screen.width, ph = rect.height * Screen.height;
            float x = l.x / l.z / (tan * pw / ph), y = l.y / l.z / tan;
            return new Vector3(rect.x * Screen.width + (x + 1) / 2 * pw, rect.y * Screen.height + (y + 1) / 2 * ph, l.z);
        }
    }
}

// Stand-in for the Unity engine's UnityEngine.Physics raycasts and Camera: nothing is rendered, so
// a ray hits what the console player's pointer is over (the object or an ancestor carrying a
// Collider on a layer of the mask), else a box collider behind the pointer (its box, seen along z,
// holds the pointer's point). Cameras keep their values; screen and world points are the same.
namespace UnityEngine
{
    public enum DepthTextureMode { None = 0, Depth = 1 }

    public struct Ray
    {
        public Vector3 origin;
        public Vector3 direction;

        public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction; }
    }

    public struct RaycastHit
    {
        public Collider collider { get; internal set; }
        public Vector3 point { get; internal set; }
        public Transform transform { get { return collider == null ? null : collider.transform; } }
    }

    public static class Physics
    {
        public static bool Raycast(Ray ray, out RaycastHit hitInfo) { return Raycast(ray, out hitInfo, float.PositiveInfinity, -1); }

        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance, int layerMask)
        {
            hitInfo = default(RaycastHit);
            foreach (GameObject go in Input.under)
                for (Transform t = go == null ? null : go.transform; t != null; t = t.parent)
                {
                    Collider c = t.gameObject.activeInHierarchy ? (Collider)t.gameObject.Existing(typeof(Collider)) : null;
                    if (c == null || !c.enabled || (layerMask & (1 << t.gameObject.layer)) == 0) continue;
                    hitInfo = new RaycastHit { collider = c, point = t.position };
                    return true;
                }
            if (Input.under.Count == 0) return false;
            Vector3 p = Input.mousePosition;
            foreach (BoxCollider b in Engine.FindAll<BoxCollider>(false))
            {
                Vector3 c = b.transform.position, scale = b.transform.lossyScale, size = new Vector3(b.size.x * scale.x, b.size.y * scale.y, 0f);
                if (!b.enabled || (layerMask & (1 << b.gameObject.layer)) == 0 || Mathf.Abs(p.x - c.x) > size.x / 2 || Mathf.Abs(p.y - c.y) > size.y / 2) continue;
                hitInfo = new RaycastHit { collider = b, point = p };
                return true;
            }
            return false;
        }
    }

    public class Camera : Behaviour
    {
        public static Camera main
        {
            get
            {
                foreach (Camera c in Engine.FindAll<Camera>(false)) if (c.enabled && c.tag == "MainCamera") return c;
                return null;
            }
        }

        public Rect rect = new Rect(0f, 0f, 1f, 1f);
        public Rect pixelRect = new Rect(0f, 0f, Screen.width, Screen.height);
        public DepthTextureMode depthTextureMode;
        public int pixelWidth { get { return Screen.width; } }
        public int pixelHeight { get { return Screen.height; } }

        public Vector3 WorldToScreenPoint(Vector3 position) { return position; }
        public Vector3 ScreenToWorldPoint(Vector3 position) { return position; }
        public Ray ScreenPointToRay(Vector3 position) { return new Ray(position, Vector3.forward); }
    }
}

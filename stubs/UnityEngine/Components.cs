// Stand-in for the Unity engine: built-in components (Camera, colliders, renderers, Animation).
// They hold their state; nothing is drawn. Plain code that lets the game's code run on Mono; not a rebuilt engine.

namespace UnityEngine
{
    // A camera maps screen points to world points linearly (orthographic view of the screen, 1334x750).
    public class Camera : Behaviour
    {
        public bool orthographic = true;
        public float orthographicSize = 1f;
        public float depth;
        public Rect rect = new Rect(0, 0, 1, 1);

        public static Camera main
        {
            get
            {
                foreach (var go in EngineLoop.objects)
                {
                    if (go.destroyed || go.tag != "MainCamera" || !go.activeInHierarchy) continue;
                    var cam = go.GetComponent<Camera>();
                    if (cam != null && cam.enabled) return cam;
                }
                var made = new GameObject("Main Camera", false) { tag = "MainCamera" };
                return made.AddComponent<Camera>();
            }
        }
        public int pixelWidth { get { return Mathf.RoundToInt(Screen.width * rect.width); } }
        public int pixelHeight { get { return Mathf.RoundToInt(Screen.height * rect.height); } }

        float UnitsPerPixel { get { return 2f * orthographicSize / pixelHeight; } }
        public Vector3 ScreenToWorldPoint(Vector3 p)
        {
            Vector3 c = transform.position;
            float u = UnitsPerPixel;
            return new Vector3(c.x + (p.x - pixelWidth / 2f) * u, c.y + (p.y - pixelHeight / 2f) * u, c.z + p.z);
        }
        public Vector3 WorldToScreenPoint(Vector3 w)
        {
            Vector3 c = transform.position;
            float u = UnitsPerPixel;
            return new Vector3((w.x - c.x) / u + pixelWidth / 2f, (w.y - c.y) / u + pixelHeight / 2f, w.z - c.z);
        }
        public Vector3 ViewportToWorldPoint(Vector3 v) { return ScreenToWorldPoint(new Vector3(v.x * pixelWidth, v.y * pixelHeight, v.z)); }
    }

    public class Collider : Component
    {
        public bool enabled { get; set; } = true;
    }

    public class BoxCollider : Collider { }

    public class Renderer : Component { }

    public class MeshRenderer : Renderer { }

    public class Animation : Behaviour { }
}

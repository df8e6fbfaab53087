// Stand-in for the Unity engine: built-in components (Camera, colliders, renderers, Animation).
// They hold their state; nothing is drawn. Plain code that lets the game's code run on Mono; not a rebuilt engine.

namespace UnityEngine
{
    public enum CameraClearFlags { Skybox = 1, SolidColor = 2, Depth = 3, Nothing = 4 }

    // A camera maps screen points to world points linearly (orthographic view of the screen, 1334x750).
    public class Camera : Behaviour
    {
        public bool orthographic = true;
        public float orthographicSize = 1f;
        public float fieldOfView = 60f;
        public float depth;
        public int cullingMask = -1;
        public float nearClipPlane = 0.3f, farClipPlane = 1000f;
        public Rect rect = new Rect(0, 0, 1, 1);
        public RenderTexture targetTexture;
        public CameraClearFlags clearFlags = CameraClearFlags.Skybox;
        public Color backgroundColor = Color.black;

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
        public static Camera current { get { return main; } }
        public static Camera[] allCameras
        {
            get { return System.Array.ConvertAll(FindObjectsOfType(typeof(Camera)), o => (Camera)o); }
        }
        public float aspect { get { return (float)pixelWidth / pixelHeight; } }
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
        public Vector3 WorldToViewportPoint(Vector3 w) { var s = WorldToScreenPoint(w); return new Vector3(s.x / pixelWidth, s.y / pixelHeight, s.z); }
        public Vector3 ScreenToViewportPoint(Vector3 p) { return new Vector3(p.x / pixelWidth, p.y / pixelHeight, p.z); }
        public Vector3 ViewportToScreenPoint(Vector3 v) { return new Vector3(v.x * pixelWidth, v.y * pixelHeight, v.z); }
        public void Render() { }
    }

    public class Collider : Component
    {
        public bool enabled { get; set; } = true;
        public bool isTrigger;
    }

    public class BoxCollider : Collider
    {
        public Vector3 center;
        public Vector3 size = Vector3.one;
    }

    public class Renderer : Component
    {
        public bool enabled { get; set; } = true;
        public Material material;
        public int sortingOrder;
        public string sortingLayerName = "Default";
        public Material sharedMaterial { get { return material; } set { material = value; } }
    }

    public class MeshRenderer : Renderer { }

    // No art ships, so a clip has no length: it ends as soon as it starts.
    public class Animation : Behaviour
    {
        public bool playAutomatically = true;
        public bool isPlaying { get { return false; } }
        public bool Play() { return true; }
        public bool Play(string name) { return true; }
        public void Stop() { }
    }
}

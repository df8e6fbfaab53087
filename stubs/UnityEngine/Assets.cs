// Stand-in for the Unity engine: asset types. No art ships: textures, sprites, materials, sounds and fonts are
// plain holders of a name and a size. Plain code that lets the game's code run on Mono; not a rebuilt engine.
using System.Text;

namespace UnityEngine
{
    public class TextAsset : Object
    {
        readonly byte[] data;
        public TextAsset() : this("") { }
        public TextAsset(string text) { data = Encoding.UTF8.GetBytes(text); }
        internal TextAsset(byte[] bytes) { data = bytes; }
        public string text { get { return Encoding.UTF8.GetString(data).TrimStart('\uFEFF'); } }
        public byte[] bytes { get { return data; } }
        public override string ToString() { return text; }
    }

    public class Shader : Object
    {
        public static Shader Find(string name) { return new Shader { name = name }; }
    }

    public class Material : Object
    {
        public Shader shader { get; set; }
        public Color color { get; set; } = Color.white;
        public Texture mainTexture { get; set; }
        internal Material() { }
        public Material(Shader shader) { this.shader = shader; }
        public Material(Material source) { shader = source.shader; color = source.color; mainTexture = source.mainTexture; name = source.name; }
    }

    public enum TextureFormat { Alpha8 = 1, RGB24 = 3, RGBA32 = 4, ARGB32 = 5 }
    public enum RenderTextureFormat { ARGB32 = 0, Depth = 1, Default = 7 }
    public enum FilterMode { Point, Bilinear, Trilinear }
    public enum TextureWrapMode { Repeat, Clamp }

    public class Texture : Object
    {
        public virtual int width { get; set; }
        public virtual int height { get; set; }
        public FilterMode filterMode { get; set; }
        public TextureWrapMode wrapMode { get; set; }
    }

    public class Texture2D : Texture
    {
        internal Texture2D() { }
        public Texture2D(int width, int height) { this.width = width; this.height = height; }
        public Texture2D(int width, int height, TextureFormat format, bool mipmap) : this(width, height) { }
        public void ReadPixels(Rect source, int destX, int destY) { }
        public void ReadPixels(Rect source, int destX, int destY, bool recalculateMipMaps) { }
        public void Apply() { }
        // A tiny PNG signature plus the size: enough for a screenshot path to write a file.
        public byte[] EncodeToPNG() { return new byte[] { 137, 80, 78, 71, 13, 10, 26, 10, (byte)(width >> 8), (byte)width, (byte)(height >> 8), (byte)height }; }
    }

    public class RenderTexture : Texture
    {
        internal RenderTexture() { }
        public RenderTexture(int width, int height, int depth) { this.width = width; this.height = height; }
        public RenderTexture(int width, int height, int depth, RenderTextureFormat format) : this(width, height, depth) { }
        public static RenderTexture active { get; set; }
        public bool Create() { return true; }
        public void Release() { }
    }

    public class Sprite : Object { }

    public class AudioClip : Object
    {
        public float length { get; internal set; }
    }

    public class Font : Object { }
}

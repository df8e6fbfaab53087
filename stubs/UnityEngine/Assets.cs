// Stand-in for the Unity engine: asset types. No art ships: textures and materials are
// plain holders of a name and a size. Plain code that lets the game's code run on Mono; not a rebuilt engine.
using System.Text;

namespace UnityEngine
{
    public class TextAsset : Object
    {
        readonly byte[] data;
        public TextAsset() : this(new byte[0]) { }
        internal TextAsset(byte[] bytes) { data = bytes; }
        public string text { get { return Encoding.UTF8.GetString(data).TrimStart('\uFEFF'); } }
        public byte[] bytes { get { return data; } }
        public override string ToString() { return text; }
    }

    public class Material : Object
    {
        internal Material() { }
    }

    public enum TextureFormat { RGB24 = 3 }

    public class Texture : Object
    {
        public virtual int width { get; set; }
        public virtual int height { get; set; }
    }

    public class Texture2D : Texture
    {
        internal Texture2D() { }
        public Texture2D(int width, int height) { this.width = width; this.height = height; }
        public Texture2D(int width, int height, TextureFormat format, bool mipmap) : this(width, height) { }
        public void ReadPixels(Rect source, int destX, int destY) { }
        public void Apply() { }
    }

    public class RenderTexture : Texture
    {
        internal RenderTexture() { }
    }

    // The renderer: nothing is drawn, so a copy from one render texture to another does nothing.
    public static class Graphics
    {
        public static void Blit(Texture source, RenderTexture dest) { }
    }

}

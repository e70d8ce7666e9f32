// Stand-in for the Unity engine's asset types (textures, sprites, materials, shaders, fonts,
// meshes, audio and animation controllers): they keep the values set on them and draw nothing.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Texture : Object
    {
        public int width { get; set; }
        public int height { get; set; }
    }

    public class Texture2D : Texture
    {
    }

    public class Sprite : Object
    {
        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot) { return new Sprite { name = texture.name }; }
    }

    public class Shader : Object
    {
        /// <summary>
        /// Any name gives a new shader in this stub, while Unity gives null when no shader has that
        /// name.
        /// </summary>
        public static Shader Find(string name) { return new Shader { name = name }; }
    }

    public class Material : Object
    {
        readonly Dictionary<string, float> mFloats = new Dictionary<string, float>();

        public Color color = Color.white;
        public Texture mainTexture;
        public Shader shader;

        /// <summary>
        /// HasProperty is true for every name in this stub, while Unity checks whether the
        /// material's shader has that property.
        /// </summary>
        public bool HasProperty(string name) { return true; }
        public void SetFloat(string name, float value) { mFloats[name] = value; }

        public float GetFloat(string name)
        {
            float v;
            return mFloats.TryGetValue(name, out v) ? v : 0f;
        }
    }

    public class Font : Object
    {
        public static Font CreateDynamicFontFromOSFont(string fontname, int size) { return new Font { name = fontname }; }
    }

    public class Mesh : Object
    {
    }

    public class AudioClip : Object
    {
    }

    public class RuntimeAnimatorController : Object
    {
    }

    public static class RenderSettings
    {
        public static Material skybox { get; set; }
    }
}

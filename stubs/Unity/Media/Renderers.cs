// Stand-in for the Unity engine's renderers, mesh filter, TextMesh, GUITexture and Light: they keep
// the values set on them and draw nothing. A renderer's bounds sit on its transform.
namespace UnityEngine
{
    public class Renderer : Component
    {
        Material[] mMaterials;

        public bool enabled = true;

        public Material material
        {
            get { return materials[0]; }
            set { materials[0] = value; }
        }

        public Material[] materials
        {
            get { return mMaterials ?? (mMaterials = new[] { new Material(), new Material() }); }
            set { mMaterials = value; }
        }

        public Bounds bounds { get { return new Bounds(transform.position, transform.lossyScale); } }
    }

    public class MeshRenderer : Renderer
    {
    }

    public class SkinnedMeshRenderer : Renderer
    {
    }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite;
        public Color color = Color.white;
    }

    public class ParticleSystemRenderer : Renderer
    {
        public float maxParticleSize = 0.5f;
    }

    public class MeshFilter : Component
    {
        public Mesh mesh;
    }

    public class TextMesh : Component
    {
        public string text = "";
    }

    public class GUITexture : Behaviour
    {
        public Rect GetScreenRect() { return new Rect(); }
    }

    public class Light : Behaviour
    {
        public float intensity = 1f;
    }
}

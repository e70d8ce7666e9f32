// Stand-in for the Unity engine's UnityEngine.WWW: the asset bundle of a download. A built
// engine bundle can't be read here, so there is none.
namespace UnityEngine
{
    public partial class WWW
    {
        public AssetBundle assetBundle { get { return null; } }
    }
}

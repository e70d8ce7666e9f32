// Stand-in for the Unity engine's UnityEngine.LayerMask: the built-in layers keep their numbers;
// each other layer name gets the next free user layer (8 on) the first time it is asked for.
using System.Collections.Generic;

namespace UnityEngine
{
    public struct LayerMask
    {
        static readonly List<string> sLayers = new List<string> { "Default", "TransparentFX", "Ignore Raycast", "", "Water", "UI", "", "" };

        public int value;

        public static int NameToLayer(string layerName)
        {
            int i = sLayers.IndexOf(layerName);
            if (i >= 0) return i;
            sLayers.Add(layerName);
            return sLayers.Count - 1;
        }

        public static LayerMask GetMask(params string[] layerNames)
        {
            int mask = 0;
            foreach (string n in layerNames) mask |= 1 << NameToLayer(n);
            return new LayerMask { value = mask };
        }

        public static implicit operator int(LayerMask mask) { return mask.value; }
    }
}

// Stand-in for Unity's Standard Assets image effect UnityStandardAssets.ImageEffects.Blur: a
// camera effect that is only switched on and off; nothing is drawn.
using UnityEngine;

namespace UnityStandardAssets.ImageEffects
{
    public class Blur : MonoBehaviour
    {
    }
}

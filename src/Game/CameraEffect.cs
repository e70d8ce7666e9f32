/*
 * Holds a static reference to a camera and attaches named effects to it.
 */
using UnityEngine;

namespace Game
{
public class CameraEffect : MonoBehaviour
{
    //单例
    public static CameraEffect mInstance;

    void Awake()
    {
        // The last instance to run Awake becomes mInstance.
        mInstance = this;
    }

    public void PlayEffect(string EffectName)
    {
        // Zeroing the local position after parenting places the effect at the camera's origin.
        GameObject obj = PrestrainEffect.mInstance.OriginalEffects(EffectName);
        obj.transform.SetParent(transform);
        obj.transform.localPosition = new Vector3(0f, 0f, 0f);
    }
}
}

// Stand-in for the Unity engine's UnityEngine.Mathf: the overloads that read the frame clock.
namespace UnityEngine
{
    public static partial class Mathf
    {
        public static float SmoothDamp(float current, float target, ref float currentVelocity, float smoothTime)
        {
            return SmoothDamp(current, target, ref currentVelocity, smoothTime, float.PositiveInfinity, Time.deltaTime);
        }
    }
}

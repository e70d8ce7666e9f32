using UnityEngine;

namespace DevelopEngine
{
    /// <summary>
    /// Screen singleton: Instance finds the scene's component on first use (inactive objects
    /// included) and is null while none exists.
    /// </summary>
    public class MonoSingleton<T> : MonoBehaviour where T : MonoBehaviour
    {
        private static T mInstance;

        public static T Instance
        {
            get
            {
                if (mInstance == null)
                {
                    mInstance = Find();
                }
                return mInstance;
            }
        }

        public static void CreateInstance()
        {
            if (Instance == null)
            {
                mInstance = new GameObject(typeof(T).Name).AddComponent<T>();
            }
        }

        private static T Find()
        {
            foreach (Object obj in Resources.FindObjectsOfTypeAll(typeof(T)))
            {
                return (T)obj;
            }
            return null;
        }
    }
}

/*
 * Static helpers that load assets from a Resources folder by name, putting subPath and a slash in
 * front of the name when subPath is not empty.
 */
using UnityEngine;

public class H
{
    public static Object GetResource(string resourceName, string subPath = "")
    {
        string tempPath = resourceName;
        // For example, name "Icon" with subPath "UI" loads "UI/Icon".
        if (subPath != string.Empty)
        {
            tempPath = subPath + "/" + tempPath;
        }

        Object obj = Resources.Load(tempPath);
        if (obj != null)
        {
            return obj;
        }
        else
        {
            return null;
        }
    }

    public static Sprite GetResourceSprite(string resourceName, string subPath = "")
    {
        string tempPath = resourceName;
        if (subPath != string.Empty)
        {
            tempPath = subPath + "/" + tempPath;
        }

        Sprite spr = Resources.Load<Sprite>(tempPath);
        if (spr != null)
        {
            return spr;
        }
        else
        {
            // Unlike GetResource, a missing sprite is logged as an error before null is returned.
            Debug.LogError("Didn't find Sprite resource at:" + tempPath);
            return null;
        }
    }
}

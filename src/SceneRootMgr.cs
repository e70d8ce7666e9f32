/*
 * Hides the assigned scene object by deactivating it.
 */
using UnityEngine;

public class SceneRootMgr : MonoBehaviour
{
    public GameObject HideSceneObj;

    public void HideScene()
    {
        HideSceneObj.SetActive(false);
    }
}

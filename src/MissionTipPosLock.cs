/*
 * Pins this object to local position (237, 156, 0) every frame, overriding other movement.
 */
using UnityEngine;

public class MissionTipPosLock : MonoBehaviour
{

    void Update()
    {
        transform.localPosition = new Vector3(237, 156, 0);
    }
}

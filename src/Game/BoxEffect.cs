/*
 * Spawns a copy of the effect prefab at effectpos and attaches it to box.
 */
using UnityEngine;

namespace Game
{
public class BoxEffect : MonoBehaviour
{
    public GameObject effect;
    public Transform box;
    public Transform effectpos;
    void Awake()
    {
        
    }

    public void OpenTheBox()     //播放光效
    {                                                        //实例化光效，并且设置父子关系
        GameObject tempef = Instantiate(effect,effectpos.position, Quaternion.identity) as GameObject;
        tempef.transform.SetParent(box);
        // Zeroing the local rotation lines the effect up with the box's own axes.
        tempef.transform.localEulerAngles = new Vector3(0,0,0);
    }

}
}

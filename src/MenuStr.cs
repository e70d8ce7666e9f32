/*
 * Sets the pause menu's title and two button labels from StrMgr entries when the object wakes.
 */
using UnityEngine;
using UnityEngine.UI;


public class MenuStr : MonoBehaviour {

    public GameObject menutitle;
    public GameObject renshu;
    public GameObject goon;

    void Awake()
    {
        menutitle.GetComponent<Text>().text = StrMgr.Get(607);
        renshu.GetComponent<Text>().text = StrMgr.Get(264);
        goon.GetComponent<Text>().text = StrMgr.Get(265);
    }
}

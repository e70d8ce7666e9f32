/*
 * On every enable, shows one of two button sets on the main login panel according to the
 * configured version type. The IOS, TapTap, Banshu and Google types get the no-SDK buttons, and
 * every other type gets the SDK buttons.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class LoginMainItems : MonoBehaviour {
    public Text curServerName;
    public Text curVersion;

    public List<GameObject> mButtons_SDk;
    public List<GameObject> mButtons_NoSDK;

    void OnEnable()
    {
        if (StaticDataMgr.mInstance.eversionType == mEversionType.IOS || StaticDataMgr.mInstance.eversionType == mEversionType.TapTap || StaticDataMgr.mInstance.eversionType == mEversionType.Banshu || StaticDataMgr.mInstance.eversionType == mEversionType.Google)
        {
            foreach (var item in mButtons_SDk)
            {
                item.SetActive(false);
            }
            foreach (var item in mButtons_NoSDK)
            {
                item.SetActive(true);
            }
        }
        else
        {
            foreach (var item in mButtons_SDk)
            {
                item.SetActive(true);                
            }
            foreach (var item in mButtons_NoSDK)
            {
                item.SetActive(false);
            }
            // In English, the first SDK button's first child Text gets string 1386. This needs
            // mButtons_SDk to have at least one entry whose first child carries a Text.
            if (StrMgr.language == ELanType.ELT_EN)
            {
                mButtons_SDk[0].transform.GetChild(0).GetComponent<Text>().text = StrMgr.Get(1386);
            }
        }
    }
}

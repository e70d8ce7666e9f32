using DevelopEngine;
using UnityEngine;

/// <summary>
/// The bar's collapsible settings list; ClickAllSettings opens or closes it.
/// </summary>
public class UIMenuList : MonoSingleton<UIMenuList>
{
    public GameObject mAllSettings;
    [HideInInspector]
    public bool allSetIsOpen;

    public void ClickSound()
    {
        MenuMgr.instance.SwitchToSubUIByID(UIID.Sound);
    }

    public void ClickAllSettings()
    {
        allSetIsOpen = !allSetIsOpen;
        mAllSettings.SetActive(allSetIsOpen);
    }

    public void ClickReward()
    {
        MenuMgr.instance.SwitchToSubUIByID(UIID.Reward);
    }
}

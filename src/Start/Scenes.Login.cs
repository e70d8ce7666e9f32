using UnityEngine;

namespace CardGame.Start
{
    public static partial class Scenes
    {
        // The login screen's lists as the scene held them.
        static partial void WireLogin(MenuMgr menu)
        {
            UILogIn login = menu.systemUIs[(int)UIID.LOGIN].GetComponent<UILogIn>();
            Items(login, "mList_Logo", 1);
            Items(login.scene_Main, "mButtons_SDk", 1);
            Items(login.scene_Main, "mButtons_NoSDK", 1);
        }
    }
}

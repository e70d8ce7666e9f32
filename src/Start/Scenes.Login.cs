/*
 * Binds the login screen's panels, the create-player windows, the Bar camera and the surviving
 * disconnect tip to their handlers. Nearly every button goes through Tap, which finds a named
 * object under a panel, takes its Button and adds the handler. Prefab fields held by the scene are
 * destroyed and pointed at assets from Resources. The secondary panels and windows are switched
 * off, and the static wiredTip stops the disconnect tip from getting a second listener when this
 * runs again.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace CardGame.Start
{
    public static partial class Scenes
    {
        /// <summary>
        /// The login and create-player screens as the scene held them: their lists, the prefabs
        /// they copy rows from, and each panel's buttons wired to the screen's handlers.
        /// </summary>
        static partial void WireLogin(MenuMgr menu)
        {
            // systemUIs is indexed by the UIID value cast to int, so the enum's order has to match
            // the array's; the same lookup recurs for CREATEPLAYER and BAR.
            UILogIn login = menu.systemUIs[(int)UIID.LOGIN].GetComponent<UILogIn>();
            Items(login, "mList_Logo", 4);
            LoginMainItems main = login.scene_Main;
            // The SDK set holds one account-login button and the non-SDK set holds guest and
            // account login; both account buttons call ClickAccountLogin.
            main.mButtons_SDk = new List<GameObject> { Tap(main, "BtnSdkLogin", login.ClickAccountLogin).gameObject };
            main.mButtons_NoSDK = new List<GameObject>
            {
                Tap(main, "BtnGuest", login.ClickGuestLogin).gameObject,
                Tap(main, "BtnAccount", login.ClickAccountLogin).gameObject,
            };
            Tap(main, "BtnServer", login.SelectServer);

            LoginServerListItems list = login.scene_ServerList;
            // Destroy is deferred to the end of the frame, and the field already points at the
            // ServerRow asset by then, so nothing reads the removed scene copy.
            Object.Destroy(list.serverObjPrefab);
            list.serverObjPrefab = Resources.Load<GameObject>("ServerRow");
            Tap(list, "BtnBack", login.ClickBack);

            LoginAccountMangeItems account = login.scene_AccountMange;
            Tap(account, "BtnLogin", login.LoginAccount);
            Tap(account, "BtnSavePW", login.ClickSavePW);
            Tap(account, "BtnRegister", login.ClickCreateAccount);
            Tap(account, "BtnChangePassword", login.ClickChangePassword);
            Tap(account, "BtnVerifyID", login.ClickGotoBindID);
            Tap(account, "BtnBack", login.ClickBack);
            Tap(login.scene_CreateAccount, "BtnConfirm", login.ClickCreateAccountInCA);
            Tap(login.scene_CreateAccount, "BtnBack", login.ClickBack);
            Tap(login.scene_ChangePassword, "BtnConfirm", login.ClickChangePasswordInCP);
            Tap(login.scene_ChangePassword, "BtnBack", login.ClickBack);
            Tap(login.scene_VerifyID, "BtnConfirm", login.ClickVerifyButton);
            Tap(login.scene_VerifyID, "BtnBack", login.ClickBack);
            Tap(login.scene_Notice, "BtnClose", login.ClickBack);
            // Only these six panels are hidden; scene_Main is not in the array, so it keeps the
            // active state the scene gave it.
            foreach (Component panel in new Component[] { login.scene_ServerList, login.scene_Notice, login.scene_AccountMange,
                login.scene_CreateAccount, login.scene_ChangePassword, login.scene_VerifyID })
            {
                panel.gameObject.SetActive(false);
            }

            UICreatePlayer create = menu.systemUIs[(int)UIID.CREATEPLAYER].GetComponent<UICreatePlayer>();
            Object.Destroy(create.prefab_Hero);
            create.prefab_Hero = Resources.Load<GameObject>("HeroItem");
            HeroItems hero = create.prefab_Hero.GetComponent<HeroItems>();
            // The icons go into a fresh array on the loaded HeroItem asset, from
            // HeroItem/littleIcon0 to HeroItem/littleIcon2; a missing sprite leaves a null slot,
            // since Resources.Load returns null.
            hero.sprite_littleIcon = new Sprite[3];
            for (int i = 0; i < 3; i++)
            {
                hero.sprite_littleIcon[i] = Resources.Load<Sprite>("HeroItem/littleIcon" + i);
            }
            // Each window's text sits at the child the code reads, before its buttons.
            create.window_ChooseHeroConfirm.transform.GetChild(1).gameObject.AddComponent<Text>();
            create.window_ChooseHeroConfirm.SetActive(false);
            Tap(create.window_ChooseHeroConfirm.transform, "BtnConfirm", create.ClickConfirm);
            Tap(create.window_ChooseHeroConfirm.transform, "BtnCancel", create.ClickCancel);
            create.window_ChooseName.transform.GetChild(1).GetChild(0).gameObject.AddComponent<Text>();
            create.window_ChooseName.SetActive(false);
            Tap(create.window_ChooseName.transform, "BtnRandomName", create.ClickRandomName);
            Tap(create.window_ChooseName.transform, "BtnConfirm", create.ClickNameConfirm);

            // The Bar camera and its controller: login ends by entering its Normal state, whose
            // clip from Login tells the camera's FirstGoToMap that the map is reached.
            BarUI.Bar bar = menu.systemUIs[(int)UIID.BAR].GetComponent<BarUI.Bar>();
            GameObject camera = bar.selfCamera;
            camera.GetComponent<Animator>().AddBehaviour<BarUI.BarNormalStateListener>("Normal", "ToNormal");
            camera.GetComponent<Animator>().AddEvent("Login", "Normal", "GoToMap");
            camera.AddComponent<FirstGoToMap>();

            // The disconnect tip's button (the tip lives on from the Start scene).
            Game.GameTip tip = MsgReceive.instance.Gametip.GetComponent<Game.GameTip>();
            // The tip and this static field both outlive scene loads, so comparing against the
            // last wired instance adds BtnCallBack once per tip; a new tip instance is wired and
            // hidden again.
            if (tip != wiredTip)
            {
                tip.mButton_Confirm.GetComponent<Button>().onClick.AddListener(tip.BtnCallBack);
                wiredTip = tip;
                tip.gameObject.SetActive(false);
            }
        }

        static Game.GameTip wiredTip;

        /// <summary>
        /// A name with no Button under the panel makes GetComponent return null and the listener
        /// line throw; the button is returned so callers such as the SDK lists can keep its
        /// GameObject.
        /// </summary>
        static Button Tap(Component panel, string name, UnityAction click)
        {
            Button button = Prefab(name, panel.transform).GetComponent<Button>();
            button.onClick.AddListener(click);
            return button;
        }
    }
}

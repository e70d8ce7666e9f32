/*
 * Wires the Bar's settings drop-down, its quit confirm and level-up tip, the SetMenu and sound
 * screens, the menu list's sound entry, the debug HomePage and GM tool, the anti-addiction tip and
 * icon, and the back key's quit tip. Most buttons go through Tap, and the Bar and SetMenu share
 * the Quit helper that builds each confirm box and hides it. Two objects are found by name with
 * GameObject.Find, so they must be active when this runs. The static quitTip keeps the surviving
 * quit tip from being wired twice.
 */
using UnityEngine;
using UnityEngine.UI;

namespace CardGame.Start
{
    public static partial class Scenes
    {
        /// <summary>
        /// The settings as the scene held them: the Bar's own drop-down panel and its desk that
        /// opens the SetMenu panel, the account level-up tip, SetMenu's controls, the menu list's sound button and UISound's controls, the GM tool's
        /// and HomePage's buttons, the anti-addiction tip and
        /// state icons, the quit tip's buttons.
        /// </summary>
        static partial void WireSettings(MenuMgr menu)
        {
            BarUI.Bar bar = menu.systemUIs[(int)UIID.BAR].GetComponent<BarUI.Bar>();
            // The drop-down toggle and the setting button are already Buttons in the scene, so
            // they take listeners directly instead of going through Tap.
            bar.button_AllSettings.GetComponent<Button>().onClick.AddListener(bar.ClickAllSettings);
            AllSettingsButtons all = bar.allSettings;
            all.button_Setting.GetComponent<Button>().onClick.AddListener(bar.CLickSet);
            Tap(all.group_LR.transform, "BtnVolume", bar.ClickVolumeBtn);
            Tap(all.group_LR.transform, "BtnMusicEffect", bar.ClickMusicEffectBtn);
            Tap(all.group_LR.transform, "BtnQuit", bar.ClickQuitGameBtn);
            // The Slider's float value goes straight to VolumeChanged, and the slider then starts
            // hidden.
            all.mVolumeBar.GetComponent<Slider>().onValueChanged.AddListener(bar.VolumeChanged);
            all.mVolumeBar.gameObject.SetActive(false);
            Quit(all.quitConfirm, bar.ClickQuitGameConfirm, bar.ClickQuaitGameCancel);
            AccountUpradeTip up = bar.mAccountUpgradeTip.GetComponent<AccountUpradeTip>();
            Tap(up, "BtnClose", up.ClickCloseBtn);
            up.gameObject.SetActive(false);
            bar.canvasBg.SetActive(false);
            // The desk gets a BoxCollider, which Unity needs before physics rays and mouse events
            // can hit it, plus the ClickBarDesk handler.
            GameObject barDesk = Prefab("BarDesk", bar.transform);
            barDesk.AddComponent<BoxCollider>();
            barDesk.AddComponent<BarUI.ClickBarDesk>();

            SetMenuUI.SetMenu set = menu.systemUIs[(int)UIID.SETMENU].GetComponent<SetMenuUI.SetMenu>();
            // The volume slider is looked up under Bars, which is itself looked up under the
            // SetMenu root.
            Prefab("VolumeBar", Prefab("Bars", set.uiRoot.transform).transform).GetComponent<Slider>().onValueChanged.AddListener(set.VolumeChanged);
            Tap(set.uiRoot.transform, "BtnVolume", set.ClickVolumeBtn);
            Tap(set.uiRoot.transform, "BtnMusicEffect", set.ClickMusicEffectBtn);
            Tap(set.uiRoot.transform, "BtnQuit", set.ClickQuitGameBtn);
            Quit(set.quitConfirm, set.ClickQuitGameConfirm, set.ClickQuaitGameCancel);

            // GameObject.Find returns only active objects, so UIMenuList must be active here or
            // the GetComponent call throws on null.
            UIMenuList list = GameObject.Find("UIMenuList").GetComponent<UIMenuList>();
            list.GetComponent<Button>().onClick.AddListener(list.ClickAllSettings);
            list.mAllSettings.SetActive(false);
            Tap(list.mAllSettings.transform, "BtnSound", list.ClickSound);
            UISound sound = menu.systemUIs[(int)UIID.Sound].GetComponent<UISound>();
            sound.mSoundValue.onValueChanged.AddListener(sound.ClickSoundValueChange);
            Items(sound, "mObj_SoundEffect", 2);
            // Slot 0 of the two effect objects turns effects off and slot 1 turns them on, so
            // their order decides which button does which.
            sound.mObj_SoundEffect[0].GetComponent<Button>().onClick.AddListener(sound.ClickEffectOff);
            sound.mObj_SoundEffect[1].GetComponent<Button>().onClick.AddListener(sound.ClickEffectOn);
            Tap(sound, "BtnBack", sound.ClickBack);

            // The GM tool, reached in the editor from the Bar through the debug HomePage screen.
            HomePageUI.HomePage home = menu.systemUIs[(int)UIID.HOMEPAGE].GetComponent<HomePageUI.HomePage>();
            // DebugListUrl is used when it is not null; otherwise Test/ServerList.txt is appended
            // to ServerUrl.
            home.mServerListUrl = Program.DebugListUrl ?? Program.ServerUrl + "Test/ServerList.txt";
            // Only when StaticDataMgr reports debug does the Bar get its HomePage button; the
            // lambda captures menu and switches to HOMEPAGE.
            if (StaticDataMgr.mInstance.isDebug)
            {
                Tap(bar, "BtnHomePage", () => menu.SwitchUIByID(UIID.HOMEPAGE));
            }
            Tap(home, "BtnGMTool", home.ClickGMTool);
            Tap(home, "BtnTest", home.test);
            Tap(home, "BtnBar", home.ClickBar);
            GMTool gm = menu.systemUIs[(int)UIID.GMTOOL].GetComponent<GMTool>();
            Tap(gm, "BtnSure", gm.ClickSure);
            Tap(gm, "BtnBack", gm.ClickBack);

            UIAnti tip = GameObject.Find("UIAnti").GetComponent<UIAnti>();
            // The info is moved under the tip so it hides and shows with it.
            tip.mAntiInfo.transform.SetParent(tip.mAntiTip.transform);
            Tap(tip.mAntiTip.transform, "BtnAntiConfirm", tip.ClickConfirm);
            tip.mAntiTip.SetActive(false);
            // The state icon refreshes itself when enabled, so it is enabled once its sprites are set.
            GameObject icon = Prefab("CheckAnti");
            // A component added to an inactive object gets no Awake or OnEnable until activation,
            // which comes only after the sprites are set and the icon's tip is hidden.
            icon.SetActive(false);
            CheckAnti anti = icon.AddComponent<CheckAnti>();
            // Index 0 is AntiHalf and index 1 is AntiZero.
            anti.mSprite_AntiState = new System.Collections.Generic.List<Sprite> { Resources.Load<Sprite>("AntiHalf"), Resources.Load<Sprite>("AntiZero") };
            anti.mAntiTip.SetActive(false);
            icon.AddComponent<BoxCollider>();
            icon.SetActive(true);

            // The quit tip of the back key (the tip lives on from the Start scene).
            Game.GameTip quit = MsgReceive.instance.Gametip.GetComponent<Game.GameTip>();
            // Like wiredTip in the login wiring, this static guard adds the quit listeners once
            // per surviving tip instance; the two guards track the same tip separately.
            if (quit != quitTip)
            {
                quit.mButton_QuitGame.GetComponent<Button>().onClick.AddListener(quit.BtnCallBack);
                // The cancel button is looked up under the quit button's own transform.
                Tap(quit.mButton_QuitGame.transform, "BtnCancel", quit.BtnCancel);
                quit.gameObject.SetActive(false);
                quitTip = quit;
            }
        }

        static Game.GameTip quitTip;

        /// <summary>
        /// Adds a Text at the box's first child, wires confirm and cancel to the given actions and
        /// hides the box; the Bar and SetMenu confirm boxes both go through it.
        /// </summary>
        static void Quit(GameObject confirm, UnityEngine.Events.UnityAction yes, UnityEngine.Events.UnityAction no)
        {
            confirm.transform.GetChild(0).gameObject.AddComponent<Text>();
            Tap(confirm.transform, "BtnConfirm", yes);
            Tap(confirm.transform, "BtnCancel", no);
            confirm.SetActive(false);
        }
    }
}

/*
 * Modal tip dialog that keeps itself in a static instance. ShowTip picks a StrMgr message for the
 * tip type and stores the type and an optional account ID. It shows a confirm button, or a quit
 * button for QuitGame, and stops play in the Game scene. BtnCallBack acts on the stored type: it
 * returns to the Menu scene, ends an instant PvP match for the stored account, or quits the
 * application. BtnCallBack and BtnCancel both hide the dialog and reset the stored state.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Game
{
	public class GameTip :MonoBehaviour {

        public static GameTip instance;
        public GameObject tiptext;

        private ETipType tiptype = ETipType.Null;
        private string tipstr = string.Empty;
        long mAccountID;

        public GameObject mButton_QuitGame;

        public GameObject mButton_Confirm;

        public GameObject TipPlane;

        public bool isFirst=true;

        void Awake()
        {
            instance = this;
        }

        /// <summary>
        /// Only UnLockStan, LockShop, TimeOut, QuitGame and LowVersion switch this object on here.
        /// Disconnet, GiveUp and OffLine set the text but need the object to be active already.
        /// </summary>
        public void ShowTip(ETipType type, long mID = 0)
        {


            if (TipPlane != null)
            {
                TipPlane.SetActive(true);
            }

            if (GSceneMgr.instance.mCurSceneName == "Game")
            {
                GameLogic.mInstance.isConPlay = false;
            }

            // In the Menu scene during the login bar state, the dialog and plane are hidden first.
            // Types that switch the object on below make it visible again, but the plane stays
            // hidden.
            if (GSceneMgr.instance.mCurSceneName == "Menu")
            {
                if (BarUI.Bar.instance.mCurState == BarUI.BarState.LOGIN)
                {
                    this.gameObject.SetActive(false);
                    if (TipPlane != null)
                    {
                        TipPlane.SetActive(false);
                    }
                }
            }




            tiptype = type;

            mButton_QuitGame.SetActive(false);
            mButton_Confirm.SetActive(true);


            switch (tiptype)
            {
                case ETipType.Disconnet:
                    tipstr = StrMgr.Get(976);
                    break;

                case ETipType.GiveUp:
                    tipstr = StrMgr.Get(978);
                    break;

                case ETipType.OffLine:
                    tipstr = StrMgr.Get(977);
                    break;

                case ETipType.UnLockStan:
                    tipstr = StrMgr.Get(1002); ;
                    this.gameObject.SetActive(true);
                    break;

                case ETipType.LockShop:

                    tipstr = StrMgr.Get(1003);
                    this.gameObject.SetActive(true);
                    break;

                case ETipType.TimeOut:
                    tipstr = StrMgr.Get(1004);
                    this.gameObject.SetActive(true);
                    break;

                case ETipType.QuitGame:

                    tipstr = StrMgr.Get(1001);

                    this.gameObject.SetActive(true);

                    mButton_Confirm.SetActive(false);
                    mButton_QuitGame.SetActive(true);

                    break;
                case ETipType.LowVersion:

                    tipstr = StrMgr.Get(1045);

                    this.gameObject.SetActive(true);

                    break;
            }

            // A type with no case leaves tipstr at its previous value, which is empty after any
            // button press.
            mAccountID = mID;
            tiptext.GetComponent<Text>().text = tipstr;
        }

        public void BtnCallBack()
        {
            if (TipPlane != null)
            {
                TipPlane.SetActive(false);
            }
            switch (tiptype)
            {
                // Disconnet and TimeOut both go to Menu and set the previous scene name to
                // "Start". Only Disconnet also sets the network hook to null.
                case ETipType.Disconnet:
                    GSceneMgr.instance.GoToNextScene("Menu", UIID.EMPTY, UIID.EMPTY, true);

                    GSceneMgr.instance.mPreSceneName = "Start";

                    ServerDataHandler.instance.SetHookInNet(null);

                    break;

                case ETipType.TimeOut:
                    GSceneMgr.instance.GoToNextScene("Menu", UIID.EMPTY, UIID.EMPTY, true);
                    GSceneMgr.instance.mPreSceneName = "Start";
                    break;

                // GiveUp and OffLine end the instant PvP match for the account ID passed to
                // ShowTip.
                case ETipType.GiveUp:
                    GameLogic.mInstance.InstantPvPGameEnd(mAccountID);

                    break;

                case ETipType.OffLine:

                    GameLogic.mInstance.InstantPvPGameEnd(mAccountID);
                    break;

                case ETipType.QuitGame:
                    Application.Quit();
                    break;
            }

            // Runs for every type, including after Application.Quit is requested.
            this.gameObject.SetActive(false);
            tiptype = ETipType.Null;
            tipstr = string.Empty;
            mAccountID = 0;
        }


        /// <summary>
        /// Closes the dialog without running any type's action.
        /// </summary>
        public void BtnCancel()
        {

            if (TipPlane != null)
            {
                TipPlane.SetActive(false);
            }
            this.gameObject.SetActive(false);
            tiptype = ETipType.Null;
            tipstr = string.Empty;
            mAccountID = 0;
        }
    }
    
}

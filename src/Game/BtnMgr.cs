/*
 * Handles the in-game menu and navigation buttons, and keeps itself in a static instance. Opening
 * the pause menu, from Escape in Update or from MenuBtn, turns off hand-card touch, shows the menu
 * layer and a blocking cube, and loads the sound settings from CryptoPrefs. Closing the menu turns
 * touch back on only when the local player is in the place-card stage. The istrue flag must stay
 * in step with the menu layer's visibility. The other callbacks change scene, send surrender,
 * payment or end-of-game requests, or store the volume and the sound-effect switch.
 */
using UnityEngine;
using Game;

namespace Game
{
    public class BtnMgr : MonoBehaviour
    {
        public static BtnMgr mInstance;
        public UnityEngine.GameObject MenuLayer;
        public UnityEngine.GameObject KeepOutCube;
        public UnityEngine.GameObject WinBtn;
        public UnityEngine.GameObject FailBtn;
        /// <summary>
        /// True while the pause menu is closed. MenuBtn, the Escape handler and ContinueGame change
        /// it together with MenuLayer and KeepOutCube.
        /// </summary>
        public bool istrue = true;
        public bool isresult = false;
        public UnityEngine.GameObject CostBg;
        public UnityEngine.GameObject overText;

        public UnityEngine.GameObject GameAudioOn;
        public UnityEngine.GameObject GameAudioOff;
        public UnityEngine.GameObject Gamebgm;
        /// <summary>
        /// Keys used with CryptoPrefs. When nothing is stored, the volume reads as 0 and the effect
        /// switch as false.
        /// </summary>
        const string GameBgmKey = "AudioVol";
        const string GameAudioKey = "MusicEffectIsOn";

        /// <summary>
        /// While false, Escape in the Result state runs BackBtnCallback. Awake resets it to false.
        /// </summary>
        public bool isCanBack = false;


        public void InitMenuBtn()
        {
            // Both icons are switched on first, so that exactly one stays visible once the stored
            // switch hides the other.
            GameAudioOn.SetActive(true);
            GameAudioOff.SetActive(true);
            if (CryptoPrefs.GetBool(GameAudioKey, false))
            {
                GameAudioOff.SetActive(false);
            }
            else
            {
                GameAudioOn.SetActive(false);
            }


            float vol = CryptoPrefs.GetFloat(GameBgmKey, 0);
            Gamebgm.GetComponent<UnityEngine.UI.Slider>().value = vol;
        }



        private void Awake()
        {
            mInstance = this;

            this.isCanBack = false;
        }


        /// <summary>
        /// Flips the stored sound-effect switch and swaps the visible icon to match the new value.
        /// </summary>
        public void ChangeGameVoice()
        {
            if (CryptoPrefs.GetBool(GameAudioKey, false))
            {
                CryptoPrefs.SetBool(GameAudioKey, false);
                GameAudioOff.SetActive(true);
                GameAudioOn.SetActive(false);
            }
            else
            {
                CryptoPrefs.SetBool(GameAudioKey, true);
                GameAudioOff.SetActive(false);
                GameAudioOn.SetActive(true);
            }
        }

        /// <summary>
        /// The argument d is only logged; the volume is read back from the slider. Nothing is
        /// applied or stored when BgmCtrl returns no audio source.
        /// </summary>
        public void VolumeChanged(float d)
        {
            Debug.Log(d);
            if (BgmCtrl.instance.GetBmgAS() != null)
            {
                BgmCtrl.instance.GetBmgAS().volume = Gamebgm.GetComponent<UnityEngine.UI.Slider>().value;
                CryptoPrefs.SetFloat(GameBgmKey, Gamebgm.GetComponent<UnityEngine.UI.Slider>().value);
            }
        }

        private void Update()
        {


            // Escape is ignored while StageID is 0 or 1.
            if (GameLogic.mInstance.StageID != 0 && GameLogic.mInstance.StageID != 1)
            {
                // Both sides of the condition come down to Escape being pressed, so this runs on
                // any platform.
                if ((Application.platform == RuntimePlatform.Android && Input.GetKeyDown(KeyCode.Escape)) || Input.GetKeyDown(KeyCode.Escape))
                {
                    switch (GameLogic.mInstance.GetCurState())
                    {
                        case EGameState.Game:
                            // The menu toggles only while GameLogic's isConPlay is set. Surrender,
                            // Win, Fail and GameTip.ShowTip in the Game scene clear that flag.
                            if (GameLogic.mInstance.isConPlay)
                            {
                                if (istrue)
                                {
                                    CloseTouch();
                                    istrue = false;
                                    MenuLayer.SetActive(true);
                                    KeepOutCube.SetActive(true);
                                    InitMenuBtn();
                                }
                                else
                                {
                                    OpenTouch();
                                    istrue = true;
                                    MenuLayer.SetActive(false);
                                    KeepOutCube.SetActive(false);
                                }

                            }
                            break;

                        case EGameState.Result:

                            if (!isCanBack)
                            {
                                BackBtnCallback();
                            }

                            break;
                    }
                }
            }
        }

        /*
		 * Btn事件
		*/
        public void SkillBtnCallBack()
        {
            VoiceMgr.mInstance.Btn();
            GSceneMgr.instance.GoToNextScene("Menu", UIID.BAR, UIID.SKILL, true);
        }

        public void EliteBtnCallBack()
        {
            VoiceMgr.mInstance.Btn();
            GSceneMgr.instance.GoToNextScene("Menu", UIID.BAR, UIID.Elite, true);
        }

        public void SoliderBtnCallback()
        {
            VoiceMgr.mInstance.Btn();
            GSceneMgr.instance.GoToNextScene("Menu", UIID.BAR, UIID.HERO, true);
        }

        /// <summary>
        /// PvE returns to a chapter scene, and both PvP types return to the PVP menu; any other
        /// game type does nothing.
        /// </summary>
        public void BackBtnCallback()
        {
            if (GameLogic.mInstance.gametype == EGameType.GameType_Pve)
            {
                int chapterID = 1;

                // StageIDs above OnlineReward.goldenCount use StageID minus that count as the
                // chapter. Otherwise there are ten stages per chapter: stage 23 gives 23/10 + 1 =
                // 3, and stage 20 gives 3 if StageMgr marks it Pass, or 2 if not.
                if (GameLogic.mInstance.StageID > OnlineReward.goldenCount)
                {
                    chapterID = GameLogic.mInstance.StageID - OnlineReward.goldenCount;
                }
                else
                    if (GameLogic.mInstance.StageID == 0)
                {
                    chapterID = 1;
                }
                else
                        if (GameLogic.mInstance.StageID % 10 == 0)
                {

                    if (StageMgr.GetInstance().allStageInfo[GameLogic.mInstance.StageID] == GlobalDefine.EStageState.Pass)
                    {
                        chapterID = GameLogic.mInstance.StageID / 10 + 1;
                    }
                    else
                    {
                        chapterID = GameLogic.mInstance.StageID / 10;
                    }
                }
                else
                {

                    chapterID = GameLogic.mInstance.StageID / 10 + 1;
                }

                 

                VoiceMgr.mInstance.Btn();

                // A computed chapter 6 becomes 5, so a passed stage 50 and stages 51-59 load
                // "Chapter5" when they are not above goldenCount.
                if (chapterID == 6)
                {
                    chapterID = 5;
                }
                string curSceneName = "Chapter" + chapterID;

                GSceneMgr.instance.GoToNextScene(curSceneName, UIID.EMPTY, UIID.EMPTY, true);
            }
            else
            {
                if (GameLogic.mInstance.gametype == EGameType.GameType_Pvp)
                {
                    GSceneMgr.instance.GoToNextScene("Menu", UIID.BAR, UIID.PVP, true);
                }
                else if (GameLogic.mInstance.gametype == EGameType.GameType_InstantPvP)
                {
                    GSceneMgr.instance.GoToNextScene("Menu", UIID.BAR, UIID.PVP, true);
                }
            }
        }

        /// <summary>
        /// Same toggle as the Escape path, but it works in any game state.
        /// </summary>
        public void MenuBtn()
        {
            if (istrue)
            {
                this.CloseTouch();
                istrue = false;
                this.MenuLayer.SetActive(true);
                KeepOutCube.SetActive(true);
                InitMenuBtn();
            }
            else
            {
                this.OpenTouch();
                istrue = true;
                this.MenuLayer.SetActive(false);
                KeepOutCube.SetActive(false);
            }
        }
        public void ContinueGame()
        {
            this.OpenTouch();
            istrue = true;
            this.MenuLayer.SetActive(false);
            KeepOutCube.SetActive(false);
        }
        /// <summary>
        /// Hides the menu without restoring touch or istrue. Instant PvP sends a give-up request;
        /// other modes report the local hero card's serverID as dead. PvE also records a failed
        /// stage in GameStatistics.
        /// </summary>
        public void Surrender()
        {
            this.CloseTouch();
            this.MenuLayer.SetActive(false);
            GameLogic.mInstance.isConPlay = false;

            if (GameLogic.mInstance.gametype == EGameType.GameType_InstantPvP)
            {
                ClientNetMsg.MsgGiveUpRequest msg = new ClientNetMsg.MsgGiveUpRequest();

                ServerDataHandler.instance.SendMsg(msg, false, true, true);
            }
            else
            {
                GameLogic.mInstance.netInterface.ClientPlayerDie(GameLogic.mInstance.localPlayerinfo.HeroCard.GetComponent<GameCardBase>().serverID);
            }

            if (GameLogic.mInstance.gametype == EGameType.GameType_Pve)
            {
                GameStatistics.mInstance.GameStage(PveState.PveFail, GameLogic.mInstance.StageID);
            }
        }

        /// <summary>
        /// Hides both debug result buttons, stops play and reports the enemy hero as dead; Fail
        /// does the same for the local hero.
        /// </summary>
        public void Win()
        {
            WinBtn.SetActive(false);
            FailBtn.SetActive(false);
            GameLogic.mInstance.isConPlay = false;
            GameLogic.mInstance.netInterface.ClientPlayerDie(GameLogic.mInstance.enemyPlayerinfo.HeroCard.GetComponent<GameCardBase>().serverID);
        }

        public void Fail()
        {
            WinBtn.SetActive(false);
            FailBtn.SetActive(false);
            GameLogic.mInstance.isConPlay = false;
            GameLogic.mInstance.netInterface.ClientPlayerDie(GameLogic.mInstance.localPlayerinfo.HeroCard.GetComponent<GameCardBase>().serverID);
        }

        /// <summary>
        /// Sends a payment request with pay ID 2, marked as over, for the Local platform type.
        /// CancelToBuy only hides CostBg.
        /// </summary>
        public void DetermineToBuy()
        {
            ClientNetMsg.MsgPaymentRequest msg = new ClientNetMsg.MsgPaymentRequest();
            msg.mPayID = 2;
            msg.mIsOver = true;
            msg.mPlatformType = GlobalDefine.EPlatformType.Local;

            ServerDataHandler.instance.SendMsg(msg, true, true, true);
        }

        public void CancelToBuy()
        {
            CostBg.SetActive(false);
        }

        /// <summary>
        /// Touch comes back only during the PlaceCard stage when StagePlaceCard's source account is
        /// the local player. In any other case it stays off.
        /// </summary>
        public void OpenTouch()
        {

            if (GS_Game.mInstance.stages.mCurStage == EGameStage.PlaceCard && StagePlaceCard.mInstance.SrcAccountID == GameLogic.mInstance.localPlayerinfo.mAccountID)
            {
                HandCardTouchMgr.mInstance.isCanBeTouch = true;
                HandCardTouchMgr.mInstance.istouch = true;
            }
        }
        /// <summary>
        /// Clears both touch flags on HandCardTouchMgr, whatever the stage.
        /// </summary>
        public void CloseTouch()
        {
            HandCardTouchMgr.mInstance.isCanBeTouch = false;
            HandCardTouchMgr.mInstance.istouch = false;
        }

    }
}

/*
 * Runs a menu bar made of tab buttons, coin and diamond counters, a slide-in and slide-out
 * animation and red-dot markers. OnRestart picks a tab, maps it to a UIID, fills the counters from
 * the local player's account and slides the bar in; tab clicks go through TabSwitch, which hands
 * the change to MenuMgr. The counters also follow the FreshCoinText and FreshDiamondText events,
 * but only while the component is enabled. ExitAnim slides the bar out and, once the tween ends,
 * asks MenuMgr to close the top menu.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System.Collections.Generic;
using LitJson;
using GlobalDefine;
using ClientNetMsg.DataDef;

namespace TopMenuUI
{
    public class TopMenu : MonoBehaviour, IUIBase
    {
        public static TopMenu instance;
        public GameObject[] tabBtns;
        /// <summary>
        /// The values double as indexes into tabBtns, so the array order must match these numbers.
        /// </summary>
        public enum TabBtnType
        {
            HERO = 0,
            FOLLOWERS = 1,
            SKILL = 2,
            DRUG = 3,
            PET = 4,
        }

        public TabBtnType mCurType;
        public UIID curUIID;
        public GameObject mTopMenuNode;
        public GameObject mTopMenuInP;
        public GameObject mTopMenuOutP;
        public Text coinText;
        public Text diamondText;
        public Transform mChoseHeroInP;
        public Transform mChoseHeroOutP;
        public GameObject redTip_Minions;
        public GameObject redTip_Elite;
        public GameObject redTip_Skill;
        public GameObject redtip_Drug;

        private void Awake()
        {
            instance = this;
        }

        /// <summary>
        /// Handlers registered here are removed in OnDisable, so the counters follow events only
        /// while the bar is enabled; the red dots are recomputed on every enable.
        /// </summary>
        void OnEnable()
        {
            EventMgr.AddEventHandler("FreshCoinText", new EventCallBack(FreshCoinText));
            EventMgr.AddEventHandler("FreshDiamondText", new EventCallBack(FreshDiamondText));

            FreshRedTip();
        }

        void OnDisable()
        {
            EventMgr.RemoveEventHandler("FreshCoinText", new EventCallBack(FreshCoinText));
            EventMgr.RemoveEventHandler("FreshDiamondText", new EventCallBack(FreshDiamondText));
        }

        // Use this for initialization
        void Start()
        {
        }

        /// <summary>
        /// 重启界面回调
        /// </summary>
        /// <param name="tabIndex">切换到的选项卡索引</param>
        /// <param name="fromUI">进入该界面的来源界面枚举</param>
        /// <param name="fromTabIndex">从来源界面的选项卡索引</param>
        public void OnRestart(int tabIndex = 0, UIID fromUI = UIID.EMPTY, int fromTabIndex = 0)
        {
            // All tabs are re-enabled first so that only the tab chosen below ends up
            // non-interactable.
            foreach (GameObject btmBtn in tabBtns)
			{
                btmBtn.GetComponent<Button>().interactable = true;
			}
            // tabIndex is cast straight to the enum and also indexes tabBtns, so it must fit both;
            // PET and any unlisted value leave curUIID unchanged.
            mCurType = (TabBtnType)tabIndex;
            switch (mCurType)
            {
                case TabBtnType.HERO:
                    {
                        curUIID = UIID.HERO;
                        break;
                    }
                case TabBtnType.FOLLOWERS:
                    {
                        curUIID = UIID.Elite;
                        break;
                    }
                case TabBtnType.SKILL:
                    {
                        curUIID = UIID.SKILL;
                        break;
                    }
                case TabBtnType.DRUG:
                    {
                        curUIID = UIID.DRUG;
                        break;
                    }
            }
            
            InitInfo();
            tabBtns[tabIndex].GetComponent<Button>().interactable = false;
            StartCoroutine(EnterAnim());
        }

        public GameObject GetCanvasObj()
        {
            return null;
        }

        public void InitInfo()
        {
            FreshCoinText(PlayerMgr.GetInstance().mLocalPlayer.GetAccount().mMoney.ToString());
            FreshDiamondText(PlayerMgr.GetInstance().mLocalPlayer.GetAccount().mDollar.ToString());
        }

        IEnumerator EnterAnim()
        {
            // Waits one frame, then snaps the node to mTopMenuOutP and tweens it to mTopMenuInP
            // over 0.33 seconds.
            yield return null;
            mTopMenuNode.transform.position = mTopMenuOutP.transform.position;
            iTween.MoveTo(mTopMenuNode, mTopMenuInP.transform.position, 0.33f);
        }

        /// <summary>
        /// The hashtable tween carries the completion callback: when its 0.33-second move to
        /// mTopMenuOutP ends, iTween calls EndNotifyMenuMgr on this object, which closes the top
        /// menu through MenuMgr.
        /// </summary>
        public void ExitAnim()
        {
            iTween.MoveTo(mTopMenuNode, mTopMenuOutP.transform.position, 0.33f);
            Hashtable ht = new Hashtable();
            ht.Add("position", mTopMenuOutP.transform.position);
            ht.Add("time", 0.33f);
            ht.Add("oncompletetarget", gameObject);
            // The method is found by its name as a string, so renaming EndNotifyMenuMgr breaks
            // this callback without a compile error.
            ht.Add("oncomplete", "EndNotifyMenuMgr");
            iTween.MoveTo(mTopMenuNode, ht);
        }

        void Update()
        {

        }

        /// <summary>
        /// Each tab click plays the switch sound and sets curUIID; TabSwitch then swaps the button
        /// states and asks MenuMgr to change the sub-UI.
        /// </summary>
        public void ClickHeroMenu()
        {
            BgmCtrl.instance.effectCtrl.PlayEffect("switchTab", false);
            curUIID = UIID.HERO;
            TabSwitch(TabBtnType.HERO);
        }

        public void ClickFollower()
        {
            BgmCtrl.instance.effectCtrl.PlayEffect("switchTab", false);
            curUIID = UIID.Elite;
            TabSwitch(TabBtnType.FOLLOWERS);
        }

        public void ClickPetMenu()
        {
        }

        public void ClickSkillMenu()
        {
            BgmCtrl.instance.effectCtrl.PlayEffect("switchTab", false);
            curUIID = UIID.SKILL;
            TabSwitch(TabBtnType.SKILL);
        }

        public void ClickDrugMenu()
        {
            BgmCtrl.instance.effectCtrl.PlayEffect("switchTab", false);
            curUIID = UIID.DRUG;
            TabSwitch(TabBtnType.DRUG);
        }

        private void TabSwitch(TabBtnType goToType)
        {
            // The old tab is re-enabled before mCurType moves on; doing these steps in the other
            // order would leave the previous button locked.
            tabBtns[(int)mCurType].GetComponent<Button>().interactable = true;
            mCurType = goToType;
            tabBtns[(int)mCurType].GetComponent<Button>().interactable = false;
            // The target UIID is found by the enum's name, e.g. SKILL parses to UIID.SKILL;
            // FOLLOWERS parses the name FOLLOWERS, which UIID must define or Enum.Parse throws an
            // ArgumentException.
            MenuMgr.instance.QuitCurSubUI(UIQuitType.Q_AREA, (UIID)System.Enum.Parse(typeof(UIID), goToType.ToString()));
        }

        /// <summary>
        /// Does the same button swap as TabSwitch but does not call MenuMgr.
        /// </summary>
        public void SwitchMenuBtn(TabBtnType goToType)
        {
            tabBtns[(int)mCurType].GetComponent<Button>().interactable = true;
            mCurType = goToType;
            tabBtns[(int)mCurType].GetComponent<Button>().interactable = false;
        }

        /// <summary>
        /// Unlike tab clicks, leaving quits with Q_MAIN and plays ExitAnim, whose callback later
        /// closes the top menu.
        /// </summary>
        public void ClickBack()
        {
            curUIID = UIID.BAR;
            BarUI.Bar.instance.SetCurState("Normal");
            ExitAnim();
            MenuMgr.instance.QuitCurSubUI(UIQuitType.Q_MAIN);
        }

        public void EndNotifyMenuMgr()
        {
            MenuMgr.instance.CloseTopMenu();
        }

        public void ClickAddCoin()
        {
            // Closes the top menu at once rather than through ExitAnim, then opens MARKET with 1
            // and the current curUIID; ClickAddDiamond passes 0 instead.
            MenuMgr.instance.CloseTopMenu();
            MenuMgr.instance.SwitchToSubUIByID(UIID.MARKET, 1, curUIID);
        }

        public void ClickAddDiamond()
        {
            MenuMgr.instance.CloseTopMenu();
            MenuMgr.instance.SwitchToSubUIByID(UIID.MARKET, 0, curUIID);
        }

        /// <summary>
        /// Takes an object so it can serve as an EventCallBack; InitInfo passes strings, and any
        /// argument is shown through ToString.
        /// </summary>
        public void FreshCoinText(object coinNum)
        {
            coinText.text = coinNum.ToString();
        }

        public void FreshDiamondText(object diamondNum)
        {
            diamondText.text = diamondNum.ToString();
        }

        public void OnQuit()
        {
            ExitAnim();
            BarUI.Bar.instance.TriggerSelfCarema("ToNormal");
        }

        #region redTip
        //所有协议都需要改变红点状态
        public Dictionary<long, CDItemCard> cardList = new Dictionary<long, CDItemCard>();
        public Dictionary<long, CDItemCard> eliteList = new Dictionary<long, CDItemCard>();
        public Dictionary<long, CDItemSkill> skillList = new Dictionary<long, CDItemSkill>();
        public Dictionary<long, CDItemPotion> potionList = new Dictionary<long, CDItemPotion>();
        /// <summary>
        /// These working lists are rebuilt by each refresh method and cleared first, so an earlier
        /// run leaves no stale entries.
        /// </summary>
        public List<CDItemCard> cardList_Follow = new List<CDItemCard>();
        public List<CDItemCard> cardList_Elite = new List<CDItemCard>();
        public List<CDItemSkill> cardList_Skill = new List<CDItemSkill>();
        public List<CDItemPotion> cardList_Potion = new List<CDItemPotion>();
        //刷新红点
        public void FreshRedTip()
        {
            // Each refresh reads live account, hero and config data, so the dots only stay correct
            // if this is called after that data changes.
            FreshMinionRedTip();
            FreshEliteRedTip();
            FreshSkillRedTip();
        }
        //刷新随从红点
        public void FreshMinionRedTip()
        {
            // cardList takes the ItemMgr dictionary itself; if an ID in the hero's mCardList is
            // missing from it, the lookup below throws a KeyNotFoundException.
            cardList = ItemMgr.GetInstance().cdItemCards;
            long[] curHeroCardList = HeroMgr.GetInstance().GetCurHero().mCardList;
            int needRedTipCount = 0;
            cardList_Follow.Clear();
            foreach (long itemID in curHeroCardList)
            {
                cardList_Follow.Add(cardList[itemID]);
            }
            for (int j = 0; j < cardList_Follow.Count; j++)
            {
                CardConfigData configData = StaticDataMgr.mInstance.cardConfigDataMa[cardList_Follow[j].mProtoID];
                int curCard = cardList_Follow[j].mMaterialCardCount;
                int upBaseCnt = configData.UpgradeBaseCnt;
                // A card counts when the player can pay UpgradeCoinCnt, holds at least
                // UpgradeBaseCnt material cards, is below its highest quality, and the hero's
                // quality is at least the card's. E.g. money 500 against a cost of 300, materials
                // 10 against 8, quality 1 below 3 and hero quality 2: the dot shows.
                if (PlayerMgr.GetInstance().mLocalPlayer.GetAccount().mMoney >= configData.UpgradeCoinCnt && curCard >= upBaseCnt && (short)configData.mQuality < (short)configData.mHighestQuality && (ushort)HeroMgr.GetInstance().GetCurHero().mQuality >= (short)configData.mQuality)
                {
                    needRedTipCount++;
                }
            }
            if (needRedTipCount > 0)
            {
                redTip_Minions.SetActive(true);
            }
            else
            {
                redTip_Minions.SetActive(false);
            }
        }
        //刷新精英怪红点
        public void FreshEliteRedTip()
        {
            eliteList = ItemMgr.GetInstance().cdItemEliteCards;
            int needRedTipCount = 0;
            cardList_Elite.Clear();
            foreach (CDItemCard itmCard in eliteList.Values)
            {
                cardList_Elite.Add(itmCard);
            }
            for (int j = 0; j < cardList_Elite.Count; j++)
            {
                CardConfigData configData = StaticDataMgr.mInstance.cardConfigDataMa[cardList_Elite[j].mProtoID];
                int curCard = cardList_Elite[j].mMaterialCardCount;
                int upBaseCnt = configData.UpgradeBaseCnt;
                // Uses the same test as minions, without the hero-quality limit, on every elite
                // card.
                if (PlayerMgr.GetInstance().mLocalPlayer.GetAccount().mMoney >= configData.UpgradeCoinCnt && curCard >= upBaseCnt && (short)configData.mQuality < (short)configData.mHighestQuality)
                {
                    needRedTipCount++;
                }
            }
            if (needRedTipCount > 0)
            {
                redTip_Elite.SetActive(true);
            }
            else
            {
                redTip_Elite.SetActive(false);
            }
        }
        //刷新技能红点
        public void FreshSkillRedTip()
        {
            int needRedTipCount = 0;
            cardList_Skill.Clear();
            foreach (CDItemSkill itmSkill in HeroMgr.GetInstance().GetCurHeroOwnSkills())
            {
                cardList_Skill.Add(itmSkill);
            }
            for (int j = 0; j < cardList_Skill.Count; j++)
            {
                SkillCardData skillConfigData = StaticDataMgr.mInstance.skillCardDataMap[cardList_Skill[j].mProtoID];
                // Skill number 200 counts when skill points cover the next level's mConsumePoint
                // from GetNextSkillCardConf; 202 counts when GetLeafSkillBaseSkill returns a skill
                // and the points cover this card's own mConsumePoint; any other number never adds
                // to the count.
                if ((skillConfigData.mSkillNum == 200 && PlayerMgr.GetInstance().mLocalPlayer.GetAccount().mSkillPoints >= HeroMgr.GetInstance().GetNextSkillCardConf(cardList_Skill[j],skillConfigData).mConsumePoint)
                    || (skillConfigData.mSkillNum == 202 && SkillUI.Skill.GetInstance().GetLeafSkillBaseSkill(skillConfigData) != null && PlayerMgr.GetInstance().mLocalPlayer.GetAccount().mSkillPoints >= skillConfigData.mConsumePoint))
                {
                    needRedTipCount++;
                }
            }
            if (needRedTipCount > 0)
            {
                redTip_Skill.SetActive(true);
            }
            else
            {
                redTip_Skill.SetActive(false);
            }
        }
        #endregion
    }
}

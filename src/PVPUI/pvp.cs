/*
 * Drives a PVP menu with an index page, a normal-match page, a ladder page and a rank page behind
 * two tabs, showing one page object at a time and filling it from the player, hero and rank
 * managers. Button clicks send requests through ServerDataHandler. Results come back through the
 * EventMgr events subscribed in OnEnable, which redraw coin, diamond, match-count and list
 * displays. A normal-match enemy list is treated as fresh for 30 seconds, tracked by the lifetime
 * of a temporary GameObject, and a 2-second timer throttles manual refreshes. A flag tracks ladder
 * matchmaking, so leaving the ladder page for a non-rank page, leaving the menu or opening the
 * market cancels a running search.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using PVPUI;
using ClientNetMsg;
using GlobalDefine;
using ClientNetMsg.DataDef;
using System;

    public class UIPVP : DevelopEngine.MonoSingleton<UIPVP>, IUIBase
    {

        /// <summary>
        /// Set in Awake to the component that woke up most recently.
        /// </summary>
        public static UIPVP instance = null;


        /// <summary>
        /// Marks a fresh normal-match enemy list. It is created when a list arrives and destroyed
        /// after 30 seconds, so Unity's null check (true once destroyed) tells whether the cached
        /// list may still be shown.
        /// </summary>
        private GameObject cacheFlag = null;

        public Button[] tabBtns;
        /// <summary>
        /// Index of the selected main tab; that tab's button stays non-interactable as the
        /// selection mark.
        /// </summary>
        private int mCurPressedBtnIndex;

        public GameObject[] mPages;
        private PVPPage mCurPage;
        /// <summary>
        /// The page shown before the current one; the battle tab uses it to return from the rank
        /// page to where the player was.
        /// </summary>
        private PVPPage mPrePage = PVPPage.INDEX;

        public Button ladderMatch;


        public GameObject rankItem;
        public GameObject[] roles;

        /// <summary>
        /// Enemies from the player's match cache, null until FreshMatchInfo first runs; entry i is
        /// drawn into roles[i].
        /// </summary>
        List<PlyerInfo> matchEnemy = null;

        public Button[] rankTabBtns;
        public Text myRankLabel;
        public Text myRankV;
        public Text rankUpdateTip;
        public Text[] svRankLabels;
        /// <summary>
        /// Selected rank tab: 0 is the ladder list, 1 the level list.
        /// </summary>
        private int mCurRankIndex;
        public Transform rankItemContentor;
        public Transform pageProgress;
        public Text matchRestCnt;
        public Button addMatchTimesBtn;

        public Text coinText;
        public Text diamondText;
        public Text matchTitle;
        public Text challengeTitle;
        public Text dailyChallengeTip;
        public Text ladderChallengeTitle;
        public Text rankTitle;
        public Transform ladderRolesRoot;

        public Button button_MatchFresh;
        public GameObject button_LadderSearch;
        public GameObject button_LadderQuitSearch;

        /// <summary>
        /// True from starting a ladder search until it is cancelled, so a cancel request is only
        /// sent while a search runs.
        /// </summary>
        private bool matchingLadder = false;
        /// <summary>
        /// Seconds since the last manual match-list refresh; it starts at 3, so the refresh button
        /// is usable at once.
        /// </summary>
        private float timer = 3.0f;
        /// <summary>
        /// Cooldown in seconds between manual refreshes.
        /// </summary>
        private float time_NormalPVP = 2.0f;

        void Awake()
        {
            instance = this;
        }

        void OnEnable()
        {
            // Handlers are added here and removed in OnDisable under the same names, so a hidden
            // menu gets no refresh events.
            EventMgr.AddEventHandler("FreshMatchInfo", FreshMatchInfo);
            EventMgr.AddEventHandler("FreshMatchTimes", FreshMatchTimes);
            EventMgr.AddEventHandler("FreshCoinText", FreshCoinText);
            EventMgr.AddEventHandler("FreshDiamondText", FreshDiamondText);
            EventMgr.AddEventHandler("FreshLadderRank", FreshLadderRank);
            EventMgr.AddEventHandler("FreshLevelRank", FreshLevelRank);
        }
        void OnDisable()
        {
            EventMgr.RemoveEventHandler("FreshMatchInfo", FreshMatchInfo);
            EventMgr.RemoveEventHandler("FreshMatchTimes", FreshMatchTimes);
            EventMgr.RemoveEventHandler("FreshCoinText", FreshCoinText);
            EventMgr.RemoveEventHandler("FreshDiamondText", FreshDiamondText);
            EventMgr.RemoveEventHandler("FreshLadderRank", FreshLadderRank);
            EventMgr.RemoveEventHandler("FreshLevelRank", FreshLevelRank);
        }

        // Use this for initialization
        void Start ()
        {
            // Fills fixed labels from StrMgr string IDs. On ladderRolesRoot, child 0 is the
            // player's panel and child 2 the enemy's, matching InitPageLadderMatch.
            matchTitle.text = StrMgr.Get(822);
            challengeTitle.text = StrMgr.Get(825);
            dailyChallengeTip.text = StrMgr.Get(827);
            ladderChallengeTitle.text = StrMgr.Get(825);
            rankUpdateTip.text = StrMgr.Get(830);
            rankTitle.text = StrMgr.Get(829);
            svRankLabels[0].text = StrMgr.Get(829);
            svRankLabels[1].text = StrMgr.Get(886);
            svRankLabels[2].text = StrMgr.Get(211);
            ladderRolesRoot.GetChild(0).GetChild(0).GetComponent<Text>().text = StrMgr.Get(829);
            ladderRolesRoot.GetChild(0).GetChild(2).GetComponent<Text>().text = StrMgr.Get(887) + "：";
            ladderRolesRoot.GetChild(2).GetChild(0).GetComponent<Text>().text = StrMgr.Get(829);
            ladderRolesRoot.GetChild(2).GetChild(2).GetComponent<Text>().text = StrMgr.Get(887) + "：";
        }

        void Update()
        {
            // Counts every frame. Half a second after a refresh the button is off, and from 2
            // seconds on it is usable again.
            timer = timer + Time.deltaTime;

            if(timer < time_NormalPVP )
            {
                button_MatchFresh.interactable = false ;
            }
            else
            {
                button_MatchFresh.interactable = true;
            }
        }
        /// <summary>
        /// Menu entry point: resets the menu to the index page with the battle tab selected.
        /// </summary>
        public void OnRestart(int tabIndex = 0, UIID fromUI = UIID.EMPTY, int fromTabIndex = 0)
        {
            Init(tabIndex);
        }

        void Init(int index)
        {
            mCurPage = PVPPage.INDEX;

            mCurPressedBtnIndex = 0;
            tabBtns[0].interactable = false;
            tabBtns[1].interactable = true;

            // Activates the current page and hides entries 1 to 3, so the array needs at least
            // four pages.
            mPages[(int)mCurPage].SetActive(true);
            mPages[1].SetActive(false);
            mPages[2].SetActive(false);
            mPages[3].SetActive(false);

            InitPage(mCurPage);

            // Coin and diamond labels start from the account values here; later changes arrive
            // through the FreshCoinText and FreshDiamondText events.
            FreshCoinText(PlayerMgr.GetInstance().mLocalPlayer.GetAccount().mMoney.ToString());
            FreshDiamondText(PlayerMgr.GetInstance().mLocalPlayer.GetAccount().mDollar.ToString());
        }


        /// <summary>
        /// Moves the selection mark from the old tab to the pressed one. Tab 0 returns to the page
        /// seen before the rank page, and tab 1 opens the rank page.
        /// </summary>
        void SwitchTabBtn(int index)
        {
            tabBtns[mCurPressedBtnIndex].interactable = true;
            mCurPressedBtnIndex = index;
            tabBtns[mCurPressedBtnIndex].interactable = false;

            switch (mCurPressedBtnIndex)
            {
                case 0:
                    SwitchPage(mPrePage);
                    break;
                case 1:
                    SwitchPage(PVPPage.RANK);
                    break;
                default:
                    break;
            }
        }


        void SwitchPage(PVPPage page)
        {
            // mPrePage must be saved before mCurPage changes, because the battle tab and the
            // checks below read it.
            mPages[(int)mCurPage].SetActive(false);
            mPrePage = mCurPage;
            mCurPage = page;
            mPages[(int)mCurPage].SetActive(true);

            // A ladder search is cancelled on any switch that doesn't involve the rank page, so a
            // search keeps running while the player checks the rankings and comes back.
            if( ( mPrePage != PVPPage.RANK ) && ( mCurPage != PVPPage.RANK ) )
            {
                CancelMatchLadderPVP();
            }
            

            // Returning from the rank page skips re-initialization, so the earlier page keeps its
            // state, such as the quit button of a running ladder search.
            if (mPrePage != PVPPage.RANK)
            {
                InitPage(page);
            }
            
        }


        void InitPage(PVPPage page)
        {
            switch (page)
            {
                case PVPPage.INDEX :
                    InitPageIndex();
                    break;
                case PVPPage.LADDER :
                    InitPageLadderMatch();
                    break;
                case PVPPage.MATCH :
                    // The match page first shows the remaining daily count from the account.
                    FreshMatchTimes(PlayerMgr.GetInstance().mLocalPlayer.GetAccount().mEveryDayPVPNormalTime);
                    InitPageMatch();
                    break;
                case PVPPage.RANK :
                    InitPageRank();
                    break;
                default:
                    break;
            }
        }
        void InitPageIndex()
        {
            
        }


        void InitPageMatch()
        {
            // With no live cache marker, the slots stay as they were until FreshMatchInfo brings a
            // new list.
            if (cacheFlag == null)
                return;

            // Each cached enemy fills its own slot and the remaining slots are hidden; with 2
            // enemies and 3 slots, slot 2 is hidden. matchEnemy.Count must not exceed
            // roles.Length.
            for (int i = 0; i < matchEnemy.Count; i++)
            {
                RenderRole(i);
            }

            int matchEnemyCount = matchEnemy.Count;

            if (matchEnemyCount < roles.Length)
            {
                for (int i = matchEnemyCount; i < roles.Length; i++)
                {
                    roles[i].SetActive(false);
                }
            }
        }


        /// <summary>
        /// Resets the ladder page: fills the player's panel and hides the enemy's rank, score and
        /// name until a match is found.
        /// </summary>
        void InitPageLadderMatch()
        {
            RoleInfo self = ladderRolesRoot.GetChild(0).GetComponent<RoleInfo>();
            RoleInfo enemy = ladderRolesRoot.GetChild(2).GetComponent<RoleInfo>();

            // The portrait sprites are read from the ImageRoll on the enemy panel, including those
            // used for the player's own icon.
            ImageRoll enemyImageRoll = enemy.GetComponent<ImageRoll>();

            DescLadderRole(self, PlayerMgr.GetInstance().mLocalPlayer.GetAccount().mNickName, (int)HeroMgr.GetInstance().GetCurHero().mHeroLevelRankings, HeroMgr.GetInstance().GetCurHero().mLadderPVPPoint);
            // The last digit of the hero prototype ID picks the portrait: 300002 % 10 = 2 gives
            // the third sprite. Other digits keep the current sprite.
            switch (HeroMgr.GetInstance().GetCurHero().mProtoID % 10)
            {
                case 0:
                    self.headIcon.sprite = enemyImageRoll.iconzhouxinglong;
                    break;
                case 1:
                    self.headIcon.sprite = enemyImageRoll.iconshalin;
                    break;
                case 2:
                    self.headIcon.sprite = enemyImageRoll.iconsitan;
                    break;
            }

            enemy.rank.gameObject.SetActive(false);
            enemy.rankScore.gameObject.SetActive(false);
            enemy.nickName.gameObject.SetActive(false);

            // Shows the search button and hides the quit button, the idle state before a search.
            button_LadderSearch.SetActive(true);
            button_LadderQuitSearch.SetActive(false);


        }

        void InitRoleInfo()
        {

        }

        void DescLadderRole(RoleInfo info, string rolename, int rank, int score)
        {
            info.rank.text = rank.ToString();
            info.rankScore.text = score.ToString();
            info.nickName.text = rolename;
        }

        /// <summary>
        /// Handles a created ladder room. It switches the ImageRoll trigger off
        /// (ClickSearchLadderBattle turned it on), fills the enemy panel with the opponent's name,
        /// rank and score, and picks the portrait by the same last-digit rule.
        /// </summary>
        public void FreshEnemyInfo(ClientNetMsg.MsgRTPVPCreateGameRoomNotice msg)
        {
            ImageRoll.instance.ChangeTrigger(false);
            RoleInfo enemy = ladderRolesRoot.GetChild(2).GetComponent<RoleInfo>();
            DescLadderRole(enemy, msg.mEnemyNickName, (int)msg.mEnemyRankings, (int)msg.mEnemySocre);
            ImageRoll imageRoll = enemy.GetComponent<ImageRoll>();

            switch (msg.mEnemyHeroProtoID % 10)
            {
                case 0:
                    enemy.headIcon.sprite = imageRoll.iconzhouxinglong;
                    break;
                case 1:
                    enemy.headIcon.sprite = imageRoll.iconshalin;
                    break;
                case 2:
                    enemy.headIcon.sprite = imageRoll.iconsitan;
                    break;
            }

            // Only name and score are shown again; the rank text hidden by InitPageLadderMatch
            // stays hidden.
            enemy.nickName.gameObject.SetActive(true);
            enemy.rankScore.gameObject.SetActive(true);
            StartCoroutine(EnterPVPRoomRequest(msg));
        }

        /// <summary>
        /// Waits one second, then asks to enter the room named in the notice using the local
        /// account ID. As a Unity coroutine it stops if this object is deactivated during the wait.
        /// </summary>
        IEnumerator EnterPVPRoomRequest(ClientNetMsg.MsgRTPVPCreateGameRoomNotice msg)
        {
            yield return new WaitForSeconds(1.0f);
            ClientNetMsg.MsgEnterRTPVPGameRoomRequest request = new ClientNetMsg.MsgEnterRTPVPGameRoomRequest();
            request.mAccountID = PlayerMgr.GetInstance().mLocalPlayer.GetAccount().mAccountID;
            request.mGameRoomID = msg.mGameRoomID;
            ServerDataHandler.instance.SendMsg(request);
        }

        /// <summary>
        /// Shows the remaining normal-match count. The buy button is enabled only at 0 or below, so
        /// 3 disables it and 0 enables it.
        /// </summary>
        void FreshMatchTimes(object args)
        {
            matchRestCnt.text = args.ToString();
            if (Convert.ToInt32(args) > 0)
            {
                addMatchTimesBtn.interactable = false;
            }
            else
            {
                addMatchTimesBtn.interactable = true;
            }
        }

        #region Rank Page

        /// <summary>
        /// Opens the rank page on the level tab (index 1), clears old rows, and resets the list
        /// position and page indicator before building the level ranking.
        /// </summary>
        void InitPageRank()
        {
            rankTabBtns[0].interactable = true;
            rankTabBtns[1].interactable = false;
            mCurRankIndex = 1;
            UIUtil.ClearAllChildren(rankItemContentor);
            rankItemContentor.localPosition = new Vector3(0, 0, 0);
            // 0.9 / 0.2 floors to 4, which lights the indicator dot for the top of the list.
            RankScrollViewChanged(new Vector2(0, 0.9f));
            InitRankLevel();
        }

        /// <summary>
        /// Shows slot index and fills it from matchEnemy[index]. The portrait is chosen by exact
        /// prototype ID (300000 to 300002), and other IDs keep the sprite already there. Child 0
        /// gets a label, child 1 the hero level and child 2's first child the nickname.
        /// </summary>
        void RenderRole(int index)
        {
            Transform heroRef = roles[index].transform;
            heroRef.gameObject.SetActive(true);
            switch (matchEnemy[index].mHeroProtoID)
            {
                case 300000:
                    heroRef.GetComponent<Image>().sprite = H.GetResourceSprite("Images/UI/PVP/kzhouxinglong00");
                    break;
                case 300001:
                    heroRef.GetComponent<Image>().sprite = H.GetResourceSprite("Images/UI/PVP/kemls00");
                    break;
                case 300002:
                    heroRef.GetComponent<Image>().sprite = H.GetResourceSprite("Images/UI/PVP/kdijing00");
                    break;
                default:
                    break;
            }

            heroRef.GetChild(0).GetComponent<Text>().text = StrMgr.Get(826);
            heroRef.GetChild(1).GetComponent<Text>().text = matchEnemy[index].mHeroLevel.ToString();
            heroRef.GetChild(2).GetChild(0).GetComponent<Text>().text = matchEnemy[index].mAccountNickName;
        }

        /// <summary>
        /// Requests a fight against the i-th cached enemy; i uses the same indexing as the role
        /// slots.
        /// </summary>
        public void ClickMatchChallenge(int i)
        {
            ClientNetMsg.MsgToPVPFightRequest request = new ClientNetMsg.MsgToPVPFightRequest();
            request.mPlayerAccountID = matchEnemy[i].mAccountID;
            ServerDataHandler.instance.SendMsg(request);
        }
        #endregion
        #region 控件监听

        public GameObject GetCanvasObj()
        {
            return gameObject;
        }

        /// <summary>
        /// Both tab clicks play the tab sound before switching.
        /// </summary>
        public void ClickBattleTab()
        {
            BgmCtrl.instance.effectCtrl.PlayEffect("switchTab", false, 1.0f);
            SwitchTabBtn(0);
        }

        public void ClickRankTab()
        {
            BgmCtrl.instance.effectCtrl.PlayEffect("switchTab", false, 1.0f);
            SwitchTabBtn(1);
        }

        public void ClickMatch()
        {
           
                // A new list is requested only when no cached list is alive, so reopening within
                // 30 seconds reuses the old one; SwitchPage then draws whatever is cached.
                if (cacheFlag == null)
                {
                    MsgToNormalPVPRequest request = new MsgToNormalPVPRequest();
                    ServerDataHandler.instance.SendMsg(request);
                }
            SwitchPage(PVPPage.MATCH);
            GameStatistics.mInstance.VisitInterface(EGameInterface.PvpGame);
        }

        public void ClickLadder()
        {
            SwitchPage(PVPPage.LADDER);
            GameStatistics.mInstance.VisitInterface(EGameInterface.RealPvpGame);
        }

        /// <summary>
        /// Restores the search and quit buttons before notifying the server.
        /// </summary>
        public void ClickQuitSearchLadder()
        {
            // Does nothing when no search runs. Unlike CancelMatchLadderPVP, it also records the
            // give-up statistic.
            if (matchingLadder == false)
                return;

            GameStatistics.mInstance.CustomStatistics(ECustomEvents.GiveUpRandom);

            matchingLadder = false;
            button_LadderSearch.SetActive(true);
            button_LadderQuitSearch.SetActive(false);

            MsgCancelEnemyRequest request = new MsgCancelEnemyRequest();
            ServerDataHandler.instance.SendMsg(request, false);
        }

        /// <summary>
        /// Starts a ladder search: turns the ImageRoll trigger on, swaps in the quit button, and
        /// sets matchingLadder so that later page changes, the back button or the market buttons
        /// send a cancel.
        /// </summary>
        public void ClickSearchLadderBattle()
        {
            ImageRoll.instance.ChangeTrigger(true);
            button_LadderSearch.SetActive(false);
            button_LadderQuitSearch.SetActive(true);

            GameStatistics.mInstance.CustomStatistics(ECustomEvents.RandomEnemy);

            matchingLadder = true;
            MsgSeekEnemyRequest request = new MsgSeekEnemyRequest();
            ServerDataHandler.instance.SendMsg(request, false);
        }

        public void FreshMatchInfo(object param)
        {
            // The old marker is removed now rather than left in the scene until its own 30-second
            // timer runs out.
            if (cacheFlag != null)
            {
                GameObject.Destroy(cacheFlag);
                cacheFlag = null;
            }
            matchEnemy = PlayerMgr.GetInstance().mLocalPlayer.GetMatchEnemyCache();

            // A new empty object marks the list as fresh. Its delayed Destroy ends that 30-second
            // window, after which ClickMatch asks the server again.
            cacheFlag = new GameObject("cacheFlag");
            GameObject.Destroy(cacheFlag, 30);

            // Redraws the slots even when the match page is not visible.
            InitPageMatch();
        }

        /// <summary>
        /// Lets callers outside the event system reload the enemy cache into the slots.
        /// </summary>
        public void FreshNormalEnemy()
        {
            FreshMatchInfo(null);
        }

        /// <summary>
        /// Lets callers outside the event system re-read the remaining count from the account.
        /// </summary>
        public void FreshNormalMatchTime()
        {
            FreshMatchTimes(PlayerMgr.GetInstance().mLocalPlayer.GetAccount().mEveryDayPVPNormalTime);
        }

        /// <summary>
        /// Asks the server to buy more normal matches; the button is only interactable when none
        /// remain.
        /// </summary>
        public void ClickAddMatchTimes()
        {
            MsgBuyNormalPVPTimeRequest request = new MsgBuyNormalPVPTimeRequest();
            ServerDataHandler.instance.SendMsg(request);
        }

        public void ClickBackToIndex()
        {
            // Cancelled explicitly because SwitchPage skips the cancel when leaving the rank page.
            CancelMatchLadderPVP();
            SwitchPage(PVPPage.INDEX);
        }


        /// <summary>
        /// Uses the same selection-mark pattern as SwitchTabBtn for the rank tabs. Old rows are
        /// removed and the list is scrolled to the top before tab 0 builds the ladder list or tab 1
        /// the level list.
        /// </summary>
        void SwitchRankTabBtn(int index)
        {
            rankTabBtns[mCurRankIndex].interactable = true;
            mCurRankIndex = index;
            rankTabBtns[mCurRankIndex].interactable = false;
            UIUtil.ClearAllChildren(rankItemContentor);
            rankItemContentor.localPosition = new Vector3(0, 0, 0);
            RankScrollViewChanged(new Vector2(0, 0.9f));
            switch (mCurRankIndex)
            {
                case 0:
                    InitRankLadder();
                    break;
                case 1:
                    InitRankLevel();
                    break;
                default:
                    break;
            }
        }


        /// <summary>
        /// Builds ladder rows from RankMgr's ladder list sorted by score. Position i becomes
        /// displayed rank i + 1, and rankType 0 shows the score column. List.Sort is not stable, so
        /// players with equal scores may appear in any order.
        /// </summary>
        public void InitRankLadder()
        {
            // The column header here is a fixed string, while the level tab uses StrMgr.
            svRankLabels[3].text = "天梯分";

            List<RankRole> rankRole = RankData();
            // Sorts by score in descending order: a lower score compares as greater.
            rankRole.Sort((RankRole right, RankRole left) =>
            {
                if (right.score < left.score)
                {
                    return 1;
                }
                else if (right.score == left.score)
                {
                    return 0;
                }
                else
                {
                    return -1;
                }
            });
            for (int i = 0; i < rankRole.Count; i++)
            {
                CreateRankItem(rankRole[i], i, 0);
            }

            // Each row takes 34 units, minus a trailing 8. An empty list gives -8.
            rankItemContentor.GetComponent<RectTransform>().sizeDelta = new Vector2(0, rankRole.Count * (34) - 8);
        }

        /// <summary>
        /// Instantiates one ranking row under the content transform. rankType 0 puts the score in
        /// the last column and 1 the level; other values leave the prefab's text.
        /// </summary>
        void CreateRankItem(RankRole role, int i, int rankType)
        {
            GameObject itemObj = GameObject.Instantiate<GameObject>(rankItem);
            itemObj.transform.SetParent(rankItemContentor);
            // SetParent keeps world scale by default, so local scale is reset to 1 to follow the
            // content's scale.
            itemObj.transform.localScale = new Vector3(1f, 1f, 1f);
            // In VR mode the menu manager also adjusts the new row's transform.
            if (MenuMgr.instance.isVRFlagf)
            {
                MenuMgr.instance.OnInitTransfrom(itemObj);
            }
            Transform item = itemObj.transform;

            Transform icon = item.GetChild(0);
            // Positions 0 to 2 get medal sprites; from position 3 on the icon is hidden, so the
            // fourth row shows only the number 4.
            switch (i)
            {
                case 0:
                    icon.GetComponent<Image>().sprite = H.GetResourceSprite("Images/UI/PVP/paimingtb01");
                    break;
                case 1:
                    icon.GetComponent<Image>().sprite = H.GetResourceSprite("Images/UI/PVP/paimingtb02");
                    break;
                case 2:
                    icon.GetComponent<Image>().sprite = H.GetResourceSprite("Images/UI/PVP/paimingtb03");
                    break;
                default:
                    icon.gameObject.SetActive(false);
                    break;
            }
            item.GetChild(1).GetComponent<Text>().text = (i + 1).ToString();
            item.GetChild(2).GetComponent<Text>().text = role.roleName;
            // The hero name comes from static config data, keyed by the row's hero ID.
            item.GetChild(3).GetComponent<Text>().text = StaticDataMgr.mInstance.heroConfigDataMap[role.heroID].Name;
            if (rankType == 0)
            {
                item.GetChild(4).GetComponent<Text>().text = role.score.ToString();
            }
            else if (rankType == 1)
            {
                item.GetChild(4).GetComponent<Text>().text = role.level.ToString();
            }

        }

        /// <summary>
        /// Level-ranking counterpart of CreateRankItem: the number shown is the server's mRanking,
        /// while the medal icon still depends on list position i.
        /// </summary>
        void CreateLevelRankItem(CDHeroLevelRankings role, int i, int rankType)
        {
            GameObject itemObj = GameObject.Instantiate<GameObject>(rankItem);
            itemObj.transform.SetParent(rankItemContentor);
            itemObj.transform.localScale = new Vector3(1f, 1f, 1f);
            if (MenuMgr.instance.isVRFlagf)
            {
                MenuMgr.instance.OnInitTransfrom(itemObj);
            }
            Transform item = itemObj.transform;

            Transform icon = item.GetChild(0);
            switch (i)
            {
                case 0:
                    icon.GetComponent<Image>().sprite = H.GetResourceSprite("Images/UI/PVP/paimingtb01");
                    break;
                case 1:
                    icon.GetComponent<Image>().sprite = H.GetResourceSprite("Images/UI/PVP/paimingtb02");
                    break;
                case 2:
                    icon.GetComponent<Image>().sprite = H.GetResourceSprite("Images/UI/PVP/paimingtb03");
                    break;
                default:
                    icon.gameObject.SetActive(false);
                    break;
            }
            item.GetChild(1).GetComponent<Text>().text = (role.mRanking).ToString();
            item.GetChild(2).GetComponent<Text>().text = role.mAccountNickName;
            item.GetChild(3).GetComponent<Text>().text = StaticDataMgr.mInstance.heroConfigDataMap[role.mHeroProtoID].Name;
            item.GetChild(4).GetComponent<Text>().text = role.mHeroLevel.ToString();
        }

        /// <summary>
        /// Copies each ladder entry into a RankRole, casting the score to int.
        /// </summary>
        List<RankRole> RankData()
        {
            List<RankRole> rankRole = new List<RankRole>();
            foreach (CDRTPvpRankings rank in RankMgr.GetInstance().GetRankList())
            {
                rankRole.Add(new RankRole { roleName = rank.mAccountNickName, heroID = rank.mHeroProtoID, score = (int)rank.mHeroScore, level = rank.mHeroLevel });
            }
            return rankRole;
        }


        /// <summary>
        /// Sorts ascending by mRanking so rank 1 comes first, then builds one row per entry.
        /// List.Sort reorders the list returned by RankMgr in place.
        /// </summary>
        public void InitRankLevel()
        {
            svRankLabels[3].text = StrMgr.Get(238);
            List<CDHeroLevelRankings> rankItem = RankMgr.GetInstance().GetLevelRank();
            rankItem.Sort((CDHeroLevelRankings right, CDHeroLevelRankings left) =>
            {
                if (right.mRanking > left.mRanking)
                {
                    return 1;
                }
                else if (right.mRanking == left.mRanking)
                {
                    return 0;
                }
                else
                {
                    return -1;
                }
            });
            for (int i = 0; i < rankItem.Count; i++)
            {
                CreateLevelRankItem(rankItem[i], i, 1);
            }

            // Same height rule as the ladder list: 10 rows give 10 × 34 − 8 = 332.
            rankItemContentor.GetComponent<RectTransform>().sizeDelta = new Vector2(0, rankItem.Count * (34) - 8);
        }


        /// <summary>
        /// Maps the scroll view's normalized vertical position into five bands of 0.2 and lights
        /// only that band's dot, so y = 0.45 gives floor(2.25) = 2. The clamp keeps y = 1.0 (which
        /// gives 5) and negative overscroll within dots 0 to 4.
        /// </summary>
        public void RankScrollViewChanged(Vector2 delta)
        {
            int i = Mathf.FloorToInt(delta.y / (1 / 5f));
            if (i < 0)
            {
                i = 0;
            }
            else if (i > 4)
            {
                i = 4;
            }
            // Only the first child of each indicator is toggled; indicators past index 4 always
            // stay off.
            for (int k = 0; k < pageProgress.childCount; k++)
            {
                if (k == i)
                {
                    pageProgress.GetChild(k).GetChild(0).gameObject.SetActive(true);
                }
                else
                {
                    pageProgress.GetChild(k).GetChild(0).gameObject.SetActive(false);
                }
            }
        }

        public void ClickRankLadder()
        {
            SwitchRankTabBtn(0);

        }

        public void ClickRankLevel()
        {
            SwitchRankTabBtn(1);
        }

        /// <summary>
        /// Takes any object and shows its ToString text, since both the events and Init pass values
        /// here.
        /// </summary>
        public void FreshCoinText(object coinNum)
        {
            coinText.text = coinNum.ToString();
        }

        public void FreshDiamondText(object diamondNum)
        {
            diamondText.text = diamondNum.ToString();
        }

        public void FreshLadderRank(object args)
        {
        }

        public void FreshLevelRank(object args)
        {
            // Rebuilds the level list only while it is on screen; otherwise InitPageRank reads
            // fresh data when the page opens.
            if (mCurPage == PVPPage.RANK && mCurRankIndex == 1)
            {
                SwitchRankTabBtn(1);
            }
        }

        /// <summary>
        /// Cancels any ladder search, then opens the market on tab 0, passing the PVP UI ID and the
        /// current page number as return data.
        /// </summary>
        public void ClickAddDiamond()
        {
            CancelMatchLadderPVP();
            MenuMgr.instance.SwitchToSubUIByID(UIID.MARKET, 0, UIID.PVP, Convert.ToInt32(mCurPage));
        }

        /// <summary>
        /// Same as ClickAddDiamond but opens market tab 1.
        /// </summary>
        public void ClickAddCoin()
        {
            CancelMatchLadderPVP();
            MenuMgr.instance.SwitchToSubUIByID(UIID.MARKET, 1, UIID.PVP, Convert.ToInt32(mCurPage));
        }

        /// <summary>
        /// Acts only while a search runs: it clears the flag, restores the search button and sends
        /// one cancel request, so repeated calls send nothing more.
        /// </summary>
        public void CancelMatchLadderPVP()
        {
            if (matchingLadder == true)
            {
                matchingLadder = false;

                button_LadderSearch.SetActive(true);
                button_LadderQuitSearch.SetActive(false);
                MsgCancelEnemyRequest request = new MsgCancelEnemyRequest();
                ServerDataHandler.instance.SendMsg(request, false);
            }
        }

        /// <summary>
        /// Leaves the menu: cancels a running search, hides the current page, closes the sub-UI and
        /// triggers the bar camera's ToNormal transition.
        /// </summary>
        public void ClickBack()
        {
            CancelMatchLadderPVP();
            mPages[(int)mCurPage].SetActive(false);
            MenuMgr.instance.DisableCurSubUI();
            BarUI.Bar.instance.TriggerSelfCarema("ToNormal");
        }

        public void OnQuit()
        {

        }


        public void ClickFreshMatchEnemy()
        {

            // Repeats Update's cooldown check, so a call while the button is still disabled does
            // nothing.
            if (timer < time_NormalPVP)
                return;

            // Resetting the timer restarts the 2-second cooldown that Update applies to the
            // button.
            timer = 0.0f;

            MsgToNormalPVPRequest request = new MsgToNormalPVPRequest();
            ServerDataHandler.instance.SendMsg(request);

        }

        #endregion
    }

/*
 * Tests the PvP screens, the ladder and a real-time room. Pvp() boots a new guest and walks it to
 * the PvP screen. The server lives for the whole process, so calling it twice leaves the first
 * guest as an opponent for the second. Peer is a second player on its own ClientPeer that logs in
 * by quick login and speaks raw client messages. Its Wait runs game frames while it drains its
 * queue. Dispose and Pvp both run HubTests' cleanup.
 */
using System;
using System.IO;
using System.Linq;
using System.Threading;
using BaseCommon;
using ClientNetMsg;
using ClientNetMsg.DataDef;
using Game;
using GlobalDefine;
using MilaZa;
using UnityEngine;
using Xunit;

namespace CardGame.Tests
{
    public class PvpTests : IDisposable
    {
        public void Dispose()
        {
            new HubTests().Dispose();
        }

        /// <summary>
        /// Read fresh on each access, so after a reboot it refers to the new local player.
        /// </summary>
        static CDAccount Acc { get { return PlayerMgr.GetInstance().mLocalPlayer.GetAccount(); } }

        // A new guest on the PvP screen; returns its nickname.
        static string Pvp()
        {
            new HubTests().Dispose();
            // RankMgr is reset before boot so rankings from an earlier guest don't linger in the
            // client.
            RankMgr.GetInstance().Init();
            Play.Boot();
            // Fixed waits take the guest through connection, hero choice, a random name and the
            // anti-addiction and notice dialogs, then onto the PVP screen.
            Play.Do("wait 6\nclick BtnGuest\nwait 6\nclick heroIcon\nclick BtnConfirm\nclick BtnRandomName\nwait 1\nclick BtnConfirm\nwait 3\nclick BtnAntiConfirm\nclick BtnSure\nwait 1\nclick PVP\nwait 2");
            return Acc.mNickName;
        }

        // Challenges the first opponent and gives up once the battle runs.
        static void FightAndGiveUp()
        {
            // The 12-second wait covers loading into the battle before the menu's surrender is
            // clicked.
            Play.Do("click BtnMatch\nwait 2\nclick roles0\nwait 12\nclick MenuBtn\nwait 1\nclick BtnSurrender\nwait 6");
        }

        /// <summary>A second player on its own connection, speaking the client's messages.</summary>
        sealed class Peer : IClientPeerDelegate
        {
            readonly ClientPeer peer;
            readonly ManualResetEventSlim connected = new ManualResetEventSlim();
            public long Account;

            public Peer()
            {
                peer = new ClientPeer(this);
                peer.Connect("127.0.0.1:" + GameServer.Program.GamePort);
                Assert.True(connected.Wait(5000));
                // The steps must run in this order. The checkcode answer feeds quick login, whose
                // response gives the account ID, and the hero data notice supplies the first hero
                // for naming the player "Rival".
                Send(new MsgCheckcodeRequest { mUsage = (byte)ECheckcodeType.QuickLogin });
                Send(new MsgQuickLoginRequest { mCheckcode = Wait<MsgCheckcodeResponse>().mCheckCode, mNetMsgProtoVer = 5, mUDID = Guid.NewGuid().ToString("N"), mPassword = "peer" });
                Account = Wait<MsgQuickLoginResponse>().mAccountID;
                Send(new MsgSetNickNameAndFirstHeroRequest { mNickName = "Rival", mHeroID = Wait<MsgHeroDataNotice>().mHeroList[0].mHeroData.mID });
                Wait<MsgSetNickNameAndFirstHeroResponse>();
            }

            public void Send(MsgBase msg)
            {
                byte[] data = msg.BuildBytesData();
                peer.SendData(data, 0, data.Length);
            }

            // Lets the game's frames run until a message of type T reaches this player.
            public T Wait<T>() where T : MsgBase
            {
                // Up to 200 rounds; each drains every queued package, and messages of other types
                // are parsed and discarded, so they are gone for later Waits. Between rounds the
                // game advances 0.1 seconds and the thread sleeps 5 ms for the socket threads. It
                // throws TimeoutException named after T.
                for (int i = 0; i < 200; i++)
                {
                    for (DataPackage pag; (pag = peer.GetNextPackage()) != null;)
                    {
                        byte[] payload = new byte[pag.PackageLength - DataPackage.HeaderLength];
                        Buffer.BlockCopy(pag.Buffer, pag.BufferOffset + DataPackage.HeaderLength, payload, 0, payload.Length);
                        int idx = pag.GetCryptionInfo();
                        T msg = MsgBase.ParseBytesData(idx < 0 ? payload : AESCryptoUtil.AESDescrypt(payload, idx), ClientNetMsg.ClientNetMsg.MsgMap) as T;
                        if (msg != null)
                        {
                            return msg;
                        }
                    }
                    Play.Do("wait 0.1");
                    Thread.Sleep(5);
                }
                throw new TimeoutException(typeof(T).Name);
            }

            public void Close()
            {
                peer.Close();
            }

            public void OnConnected(string hostAddressWithPort, ClientPeer peer) { connected.Set(); }
            public void OnDisconnected(ClientPeer peer) { }
            public void OnErrorInfo(string error, ClientPeer peer) { }
            public void OnSendDataDone(ClientPeer peer) { }
        }

        [Fact]
        public void OpponentsAreListedAndALadderSearchRollsThePortraitUntilCancelled()
        {
            Pvp();
            string me = Pvp();
            string shown = Play.Do("click BtnMatch\nwait 2\nshow");
            System.Collections.Generic.List<PlyerInfo> found = PlayerMgr.GetInstance().mLocalPlayer.GetMatchEnemyCache();
            // The first cached opponent's nickname is shown in the first slot, and this player
            // never appears among its own opponents.
            Assert.Contains("roles0Child2Child0: " + found[0].mAccountNickName, shown);
            Assert.DoesNotContain(found, p => p.mAccountNickName == me);
            Play.Do("click BtnBackToIndex\nclick BtnLadder\nwait 1\nclick button_LadderSearch");
            // The portrait changes within 0.2 seconds while the ladder search runs, and stays
            // fixed over 0.5 seconds once the search is quit.
            UnityEngine.UI.Image portrait = UIPVP.instance.ladderRolesRoot.GetChild(2).GetComponent<RoleInfo>().headIcon;
            Sprite face = portrait.sprite;
            Play.Do("wait 0.2");
            Assert.NotEqual(face, portrait.sprite);
            Play.Do("click button_LadderQuitSearch\nwait 1");
            Assert.True(UIPVP.instance.button_LadderSearch.activeSelf);
            face = portrait.sprite;
            Play.Do("wait 0.5");
            Assert.Equal(face, portrait.sprite);
        }

        [Fact]
        public void NormalFightRunsAgainstTheOpponentsDeckAndPaysPvpRowOneThenReturnsToPvp()
        {
            Pvp();
            Pvp();
            long money = Acc.mMoney, dollar = Acc.mDollar;
            Play.Do("click BtnMatch\nwait 2\nclick roles0\nwait 12");
            Assert.Equal(EGameType.GameType_Pvp, GameLogic.mInstance.gametype);
            Assert.Null(GameObject.Find("Loading"));
            MsgPVPDataNotice data = ServerDataHandler.instance.PVPDateNotice;
            // The PvP data received is for the first cached opponent, and the enemy's hero card
            // uses that opponent's hero proto.
            Assert.Equal(PlayerMgr.GetInstance().mLocalPlayer.GetMatchEnemyCache()[0].mAccountID, data.mPlayerPVPInfo.mAccountID);
            Assert.Equal(data.mPlayerPVPInfo.mHeroProtoID, GameLogic.mInstance.enemyPlayerinfo.HeroCard.GetComponent<GameCardBase>().mProtoID);
            BtnMgr.mInstance.Win();
            PvpData row = StaticDataMgr.mInstance.PvpDateMap[1];
            // Row 1's win reward is checked: the result shows diamonds if mWinDollar is above 0,
            // otherwise coins, and both balances rise by the row's values.
            Assert.Contains("pvpResultLayer/" + (row.mWinDollar > 0 ? "mDiamondText: " + row.mWinDollar : "mCoinText: " + row.mWinMoney), Play.Do("wait 4\nshow"));
            Assert.Equal(money + row.mWinMoney, Acc.mMoney);
            Assert.Equal(dollar + row.mWinDollar, Acc.mDollar);
            Play.Do("click pvpResultLayer/BtnBack\nwait 8");
            Assert.Equal(UIID.PVP, MenuMgr.instance.GetCurSubSysID());
        }

        [Fact]
        public void ExtraMatchesAreBoughtWithDiamondsOnceTheDayIsUsed()
        {
            Pvp();
            Pvp();
            string name = Acc.mAccountName;
            PvpData row = StaticDataMgr.mInstance.PvpDateMap[1];
            // Surrendering spends one daily normal match at a time until none are left.
            while (Acc.mEveryDayPVPNormalTime > 0)
            {
                FightAndGiveUp();
                Play.Do("click pvpResultLayer/BtnBack\nwait 8");
            }
            Play.Do("click BtnMatch\nwait 2");
            Assert.True(UIPVP.instance.addMatchTimesBtn.interactable);
            // With no matches and too few diamonds, buying brings message 792 and the count stays
            // at 0.
            Assert.Contains(StrMgr.Get(792), Play.Do("click addMatchTimesBtn\nwait 0.3\nshow"));
            Assert.Equal(0, Acc.mEveryDayPVPNormalTime);
            // Grants exactly the shortfall, so the balance equals the price; after the purchase,
            // diamonds are 0 and the count is row.mDalityTimes.
            GameServer.Program.Game.Command("dollar " + name + " " + (row.mDollarForByTimes - Acc.mDollar), null);
            string shown = Play.Do("wait 1\nclick addMatchTimesBtn\nwait 1\nshow");
            Assert.Equal(row.mDalityTimes, Acc.mEveryDayPVPNormalTime);
            Assert.Equal(0, Acc.mDollar);
            Assert.Contains("matchRestCnt: " + row.mDalityTimes, shown);
        }

        [Fact]
        public void LadderRankingListsTheServersRankings()
        {
            string first = Pvp();
            Pvp();
            string ranks = Play.Do("click tabBtns1\nwait 1\nclick rankTabBtns0\nwait 1\nshow");
            // First throws if the first guest is missing from the client's ranking list.
            CDRTPvpRankings top = RankMgr.GetInstance().GetRankList().First(r => r.mAccountNickName == first);
            Assert.Contains("Child2: " + first, ranks);
            // The row shows the guest's name and the name of the hero config for its ranked hero
            // proto.
            Assert.Contains("Child3: " + StaticDataMgr.mInstance.heroConfigDataMap[top.mHeroProtoID].Name, ranks);
        }

        [Fact]
        public void TwoPlayersMeetInARoomTheFirstPlacesACardThenTheTurnPassesAndASurrenderEndsBoth()
        {
            Pvp();
            Peer rival = new Peer();
            try
            {
                // The rival searches first (a later answer on its connection shows the search was
                // taken), so it moves first and this client is the second player.
                rival.Send(new MsgSeekEnemyRequest());
                // The checkcode answer is the later answer that shows the seek request was taken.
                rival.Send(new MsgCheckcodeRequest());
                rival.Wait<MsgCheckcodeResponse>();
                Play.Do("click BtnLadder\nwait 1\nclick button_LadderSearch");
                // The room is created once this client also searches, and the rival's slot shows
                // the name "Rival".
                MsgRTPVPCreateGameRoomNotice room = rival.Wait<MsgRTPVPCreateGameRoomNotice>();
                Assert.Contains("ladderRolesRootChild2/nickName: Rival", Play.Do("wait 0.1\nshow"));
                rival.Send(new MsgEnterRTPVPGameRoomRequest { mGameRoomID = room.mGameRoomID, mAccountID = rival.Account });
                rival.Wait<MsgEnterRTPVPGameRoomResponse>();
                rival.Send(new MsgClientGetReadyRequest());
                // Takes the first card in the rival's ready hand whose place target is PT_Self.
                PvpPlayerCardList card = rival.Wait<MsgClientGetReadyResponse>().mGameCardObjs.First(c => StaticDataMgr.mInstance.cardConfigDataMa[c.mProtoID].mPlaceCardTarget == PlaceCardTarget.PT_Self);
                Play.Do("wait 8");
                Assert.Equal(EGameType.GameType_InstantPvP, GameLogic.mInstance.gametype);
                Assert.Equal(room.mGameRoomID, ServerDataHandler.instance.EnterRTPVPGameRoomResponse.mGameRoomID);
                // The rival holds the first turn, and its chosen card is among the enemy hand
                // cards this client sees.
                Assert.Equal(rival.Account, GameLogic.mInstance.netInterface.mCurTurnAccountID);
                Assert.Contains(GameLogic.mInstance.enemyPlayerinfo.HandCard, c => c.GetComponent<GameCardBase>().serverID == card.mID);
                rival.Send(new MsgIssueCardOverRequest());
                rival.Wait<MsgIssueCardOverResponse>();
                // Ends the card issue, then places the card in slot 0; after 3 seconds exactly one
                // enemy desk card has that server ID, in slot 0.
                rival.Send(new MsgPlaceCardRequest { mCardID = card.mID, mSlotIdx = 0, mCardType = card.mType });
                rival.Wait<MsgPlaceCardResponse>();
                Play.Do("wait 3");
                GameObject placed = GameLogic.mInstance.enemyPlayerinfo.DeskCard.Single(c => c.GetComponent<GameCardBase>().serverID == card.mID);
                Assert.Equal(0, placed.GetComponent<GameCardBase>().mSlotIdx);
                rival.Send(new MsgEndOfTurnRequest());
                rival.Wait<MsgEndOfTurnResponse>();
                // 10 seconds after the rival ends its turn, the turn belongs to this account and
                // the countdown shows in its normal state, not the red one.
                string turn = Play.Do("wait 10\nshow");
                Assert.Contains("endButton/mCountDownTextNormal: ", turn);
                Assert.DoesNotContain("mCountDownTextHong", turn);
                CDHero hero = HeroMgr.GetInstance().GetCurHero();
                Assert.Equal(Acc.mAccountID, GameLogic.mInstance.netInterface.mCurTurnAccountID);
                Assert.True(GameLogic.mInstance.localPlayerinfo.HandCard.Count >= 5);
                // Every card in hand or in othercard must come from the current hero's card, skill
                // or potion lists.
                Assert.All(GameLogic.mInstance.localPlayerinfo.HandCard.Concat(GameLogic.mInstance.localPlayerinfo.othercard),
                    c => Assert.Contains(c.GetComponent<GameCardBase>().serverID, hero.mCardList.Concat(hero.mSkillList).Concat(hero.mPotionList)));
                Assert.True(StagePlaceCard.mInstance.endButton.GetComponent<UnityEngine.UI.Button>().interactable);
                Play.Do("click MenuBtn\nwait 1\nclick BtnSurrender");
                // After this client surrenders, the rival's hero-dead response names the rival as
                // winner, and this client's result shows row 2's mLosMoney.
                Assert.Equal(rival.Account, rival.Wait<MsgHeroDeadResponse>().mWinnerAccountID);
                Assert.Contains("pvpResultLayer/mCoinText: " + StaticDataMgr.mInstance.PvpDateMap[2].mLosMoney, Play.Do("wait 6\nshow"));
            }
            finally
            {
                // Closing in finally ends the rival's connection even when an assertion fails.
                rival.Close();
            }
        }
    }
}

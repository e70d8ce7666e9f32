/*
 * Shows the end-of-match screen for the two PvP modes. ShowGameResult compares the given account
 * with the local player, loads the win or loss rewards and score change through LoadDateFromXml,
 * and plays the matching animation. ShowPvpScoreAndPrize later reads those stored numbers to fill
 * the score panel (instant PvP only) and the reward line, then allows the back button. The two
 * calls must happen in that order, since the second only reads fields the first fills.
 */
using UnityEngine;
using UnityEngine.UI;
using AssemblyCSharp;
using System.IO;
using GlobalDefine;

namespace Game
{
    public class PvpResultLayer : MonoBehaviour
    {
        public GameObject mHeadportrait;
        public GameObject mPlayerName;
        public GameObject mPlayerLevel;
        public GameObject mScore;
        public GameObject mAddScore;
        public GameObject mReduceScroe;
        public GameObject mDiamond;
        public GameObject mCoin;
        public GameObject mDiamondText;
        public GameObject mCoinText;
        public GameObject mScoreBg;
        public GameObject mPrizeBg;
        /// <summary>
        /// Points at either mAddScore or mReduceScroe, depending on the sign of the score change.
        /// </summary>
        GameObject mChangeScore;
        int mScoreNum;
        int mChangeScoreNum;
        int mDiamondNum;
        int mCoinNum;
        /// <summary>
        /// mAccount is compared with the local account: a match counts as a win (result 1),
        /// anything else as a loss (result 0).
        /// </summary>
        public void ShowGameResult(long mAccount)
        {
            if (mAccount == GameLogic.mInstance.localPlayerinfo.mAccountID)
            {
                LoadDateFromXml(1);
                gameObject.GetComponent<Animator>().Play("PvpWin");
            }
            else
            {
                LoadDateFromXml(0);
                gameObject.GetComponent<Animator>().Play("PvpFail");
            }
        }

        public void ShowPvpScoreAndPrize()
        {
            mScoreBg.SetActive(false);
            string cardpath = string.Empty;
            int level = 0;

            if (GameLogic.mInstance.gametype == EGameType.GameType_InstantPvP)
            {
                mScoreBg.SetActive(true);
                // Uses the room entry response stored by ServerDataHandler to find the player
                // whose account is the room's current account. If several match, the last one is
                // used; if none match, cardpath stays empty and level stays 0.
                ClientNetMsg.MsgEnterRTPVPGameRoomResponse msg = ServerDataHandler.instance.EnterRTPVPGameRoomResponse;
                long CurAccount = msg.mCurAccountID;
                for (int i = 0; i < msg.mServerPlayerResponse.Length; i++)
                {
                    ServerPlayerResponse mcard = msg.mServerPlayerResponse[i];
                    if (mcard.mAccoutID == CurAccount)
                    {
                        cardpath = StaticDataMgr.mInstance.heroConfigDataMap[mcard.mHeroProtoID].mCardpath;
                        level = mcard.mHeroLevel;
                    }
                }
                if (cardpath != null)
                {
                    Texture2D mytex = null;
                    switch (StrMgr.language)
                    {
                        case ELanType.ELT_CN:
                            mytex = H.GetResource(cardpath, "Images/BattleUi/SmallCardPeople") as Texture2D;
                            break;
                        case ELanType.ELT_EN:
                            mytex = H.GetResource(cardpath, "Images/BattleUi/SmallCardPeople/EN") as Texture2D;
                            break;
                    }
                    mytex = H.GetResource(cardpath, "Images/BattleUi/SmallCardPeople") as Texture2D;
                    Sprite mysprite = Sprite.Create(mytex, new Rect(0, 0, mytex.width, mytex.height), new Vector2(0.5f, 0.5f));
                    mHeadportrait.GetComponent<Image>().sprite = mysprite;
                }

                mPlayerLevel.GetComponent<Text>().text = level.ToString();
                mPlayerName.GetComponent<Text>().text = PlayerMgr.GetInstance().mLocalPlayer.GetAccount().mNickName;

                mScore.GetComponent<Text>().text = mScoreNum.ToString();
                // A change of zero uses the add-score text; only negative changes use
                // mReduceScroe.
                if (mChangeScoreNum >= 0)
                {
                    mChangeScore = mAddScore;
                }
                else
                {
                    mChangeScore = mReduceScroe;
                }
                mChangeScore.SetActive(true);
                string changenum = mChangeScoreNum.ToString();
                // Only positive values get a plus sign, and negatives already carry ToString's
                // minus: for example, 25 shows +25, -10 shows -10 and 0 shows 0.
                if (mChangeScoreNum > 0)
                {
                    changenum = "+" + mChangeScoreNum.ToString();
                }
                mChangeScore.GetComponent<Text>().text = changenum;
            }

            if (GameLogic.mInstance.gametype == EGameType.GameType_Pvp)
            {
                // In standard PvP, where the score panel stays hidden, the reward panel moves to x
                // = -50.
                mPrizeBg.GetComponent<RectTransform>().localPosition = new Vector3(-50, 0, 0);
            }

            // Exactly one reward line is shown: diamonds when the count is positive, otherwise
            // coins, even if the coin count is 0.
            if (mDiamondNum > 0)
            {
                mDiamond.SetActive(true);
                mDiamondText.GetComponent<Text>().text = mDiamondNum.ToString();
            }
            else
            {
                mCoin.SetActive(true);
                mCoinText.GetComponent<Text>().text = mCoinNum.ToString();
            }

            BtnMgr.mInstance.isCanBack = true;
        }

        public void LoadDateFromXml(int result)
        {
            // The score and its change come from the network's game data manager, not from the
            // static tables.
            mScoreNum = GameLogic.mInstance.netInterface.gameDateMgr.playerScore;
            mChangeScoreNum = GameLogic.mInstance.netInterface.gameDateMgr.ChangeScroe;
            // A score of -1 leaves the current hero's ladder points unchanged.
            if (mScoreNum != -1)
                HeroMgr.GetInstance().GetCurHero().mLadderPVPPoint = mScoreNum;
            if (GameLogic.mInstance.gametype == EGameType.GameType_InstantPvP)
            {
                // PvpDateMap entry 2 holds the instant-PvP rewards and entry 1 the standard PvP
                // rewards; other game types keep the previous diamond and coin values.
                PvpData mData = StaticDataMgr.mInstance.PvpDateMap[2];
                if (result == 0)
                {
                    mDiamondNum = mData.mLosDollar;
                    mCoinNum = mData.mLosMoney;
                }
                else
                {
                    mDiamondNum = mData.mWinDollar;
                    mCoinNum = mData.mWinMoney;
                }
            }
            else if (GameLogic.mInstance.gametype == EGameType.GameType_Pvp)
            {
                PvpData mData = StaticDataMgr.mInstance.PvpDateMap[1];
                if (result == 0)
                {
                    mDiamondNum = mData.mLosDollar;
                    mCoinNum = mData.mLosMoney;
                }
                else
                {
                    mDiamondNum = mData.mWinDollar;
                    mCoinNum = mData.mWinMoney;
                }
            }
        }
    }

}

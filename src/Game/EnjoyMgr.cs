/*
 * Handles emote exchange and keeps itself in a static instance. InitEmjoyInfo switches the emote
 * button on once, and only for instant PvP. ShowEmjoyBg slides the picker in, and PackUp slides it
 * back out. SendEmjoy sends a talk request, shows the emote on the local bubble and sets isSeed.
 * ShowEmjoy shows the opponent's emote, except that it skips the first response after a send and
 * clears isSeed. Prefabs load from EmjoyPath plus the enum member name.
 */
using UnityEngine;

namespace Game
{
    public class EnjoyMgr : MonoBehaviour
    {
        public static EnjoyMgr mInstance;

        public GameObject EmjoyBtn;
        public GameObject EmjoyBg;
        public GameObject EmjoyPlane;

        public GameObject mSelfEmjoyBg;
        public GameObject mEnemyEmjoyBg;

        public GameObject mEmjoyMask;

        public GameObject startPos;
        public GameObject EndPos;

        [HideInInspector]
        public bool isSeed = false;
        [HideInInspector]
        public long mCurAccount = 0;
        bool isInit = false;

        public const string EmjoyPath = "Images/BattleUi/PVP/emjoy/";

        void Awake()
        {
            mInstance = this;
        }

        public void InitEmjoyInfo()
        {
            if (GameLogic.mInstance.gametype == EGameType.GameType_InstantPvP && !isInit)
            {
                EmjoyBtn.SetActive(true);
                isInit = true;
            }
        }


        public void ShowEmjoy(ClientNetMsg.MsgTalkResponse msg)
        {
            if (!isSeed)
            {
                // The response's language value is cast straight to EmjoyType, so 2 loads the
                // prefab at EmjoyPath + "DaXiao".
                EmjoyType type = (EmjoyType)msg.mLanguage;
                string tempPath = EmjoyPath + type.ToString();
                // Any emote still on display is removed before the new one is created.
                this.mEnemyEmjoyBg.GetComponent<EmjoyPic>().BreakThisPic();

                this.mEnemyEmjoyBg.SetActive(true);
                this.mEnemyEmjoyBg.GetComponent<EmjoyPic>().ShowEmjoyPic(tempPath);
            }
            else
            {
                isSeed = false;
            }
        }

        public void ShowEmjoyBg()
        {
            mEmjoyMask.SetActive(true);
            EmjoyPlane.SetActive(true);
            EmjoyBtn.SetActive(false);

            iTween.MoveTo(this.EmjoyBg, this.EndPos.transform.position, 0.5F);
        }
        public void PackUp()
        {
            EmjoyBtn.SetActive(true);
            this.PackUpEmjoyBg();

        }
        public void PackUpEmjoyBg()
        {
            EmjoyPlane.SetActive(false);
            this.mEmjoyMask.SetActive(false);
            iTween.MoveTo(this.EmjoyBg, this.startPos.transform.position, 0.5F);
        }

        public void SendEmjoy(int type)
        {
            EmjoyType tempType = (EmjoyType)type;

            ClientNetMsg.MsgTalkRequest msg = new ClientNetMsg.MsgTalkRequest();

            // The emote index travels in the language field, narrowed to a byte.
            msg.mLanguage = (GlobalDefine.ELanguagePack)(byte)tempType;

            ServerDataHandler.instance.SendMsg(msg, false, true, true);

            isSeed = true;
            this.ShowSelf(tempType);

            this.PackUpEmjoyBg();
        }


        public void ShowSelf(EmjoyType emjoytype)
        {

            mSelfEmjoyBg.GetComponent<EmjoyPic>().BreakThisPic();

            mSelfEmjoyBg.SetActive(true);
            mSelfEmjoyBg.GetComponent<EmjoyPic>().ShowEmjoyPic(EmjoyPath + emjoytype.ToString());

        }


        public void BreakThisMgr()
        {
            this.gameObject.SetActive(false);
        }

        /// <summary>
        /// Member names double as prefab file names under EmjoyPath.
        /// </summary>
        public enum EmjoyType
        {
            ChengZan = 0,
            Shengqi = 1,
            DaXiao = 2,
            DaKu = 3,
            Max = 4
        }
    }
}

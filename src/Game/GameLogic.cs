/*
 * Drives one card match from scene setup to the result screen: it picks a match mode, chooses a
 * network interface, loads the scene prefab, skybox and NPC, and switches between game-state
 * panels. Calls must run in order: one of ConGameStart, PvpGameStart or InstantGameGameStart sets
 * gametype and creates netInterface, then gamestart hooks OnPlayerEnter and asks to be dealt in.
 * The network layer then calls OnPlayerEnter with both players' data, and the end-of-match methods
 * switch to the Result panel. Other classes reach this object through the static mInstance,
 * including the desk slots, the player components and the NPC.
 */
using ClientEnums;
using ClientNetMsg;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace Game
{
    public class GameLogic : MonoBehaviour
    {
        /// <summary>
        /// Inactive until ReplyBlood enables it.
        /// </summary>
        public GameObject mReplyBlood;

        public GameObject mSetBtn;
        /// <summary>
        /// Set in Awake; every other class reaches the match through this single reference.
        /// </summary>
        public static GameLogic mInstance = null;
        public GameObject main;
        public GameObject pre;
        /// <summary>
        /// Parallel to gameStateList: the panel at index i belongs to the state at index i, and
        /// SwitchState relies on this pairing.
        /// </summary>
        public EGameState[] gameStateEnumList;
        public GameObject[] gameStateList;
        /// <summary>
        /// The state gamestart opens before any mode-specific switch.
        /// </summary>
        public EGameState firstGameState;
        [HideInInspector]
        public GameObject curGameState;
        public EGameResult gameResult;
        public static int sCurLevelID;//表示当前桩道关卡
        public static LevelData sCurLevelData;//表示小关卡数据
        public GameObject Camera;//运镜对象
        public GameObject localPlayer;
        public GameObject enemyPlayer;
        [HideInInspector]
        public GamePlayer localPlayerinfo;
        [HideInInspector]
        public GamePlayer enemyPlayerinfo;
        [HideInInspector]
        public int LocalPlayerCost;
        [HideInInspector]
        public int EnemyPlayerCost;
        public int StageID;
        /// <summary>
        /// Every desk slot object must carry a DeskSlot component, because OnPlayerEnter calls it
        /// on each one.
        /// </summary>
        public GameObject[] deskIndx;



        [HideInInspector]
        public GameObject NPC;
        [HideInInspector]
        public INetInterface netInterface;
        public Transform SceneParent;
        /// <summary>
        /// Indexed by sceneid - 1 in ConGameStart, so it needs one entry per scene number that can
        /// occur.
        /// </summary>
        public Transform[] ScenePos;
        public int mConLevel;
        /// <summary>
        /// Also indexed by sceneid - 1; the PvP modes always use entry 0.
        /// </summary>
        public List<Material> skyBoxMaterial = new List<Material>();
        public EGameType gametype;
        public GameObject gameTip;
        [HideInInspector]
        public GameObject SceneRoot;
        /// <summary>
        /// Only ever set back to true in Update.
        /// </summary>
        private bool isconnet = true;
        [HideInInspector]
        public bool isConPlay = true;//是否是连续闯关的
        /// <summary>
        /// The players' GamePlayer components are cached here, so they exist before Start or any
        /// start method reads them.
        /// </summary>
        void Awake()
        {
            mInstance = this;
            localPlayerinfo = localPlayer.GetComponent<GamePlayer>();
            enemyPlayerinfo = enemyPlayer.GetComponent<GamePlayer>();
        }
        /// <summary>
        /// Sets the background music volume to the saved "AudioVol" value, or 0 when nothing is
        /// saved. OnDisable applies the same value.
        /// </summary>
        void OnEnable()
        {

            float bgs = CryptoPrefs.GetFloat("AudioVol", 0f);

            if (BgmCtrl.instance != null)
            {
                BgmCtrl.instance.GetBmgAS().volume = bgs;
            }
        
        }

        void OnDisable()
        {
            float bgs = CryptoPrefs.GetFloat("AudioVol", 0f);

            if (BgmCtrl.instance != null)
            {
                BgmCtrl.instance.GetBmgAS().volume = bgs;
            }
        }

        /// <summary>
        /// When the connect UI is off, continuous play starts at once with the offline test stage.
        /// </summary>
        void Start()
        {
            if (Control.mInstance.IsConnectUI == false)
            {
                ConGameStart();
            }
        }
        public void ReplyBlood()
        {
            mReplyBlood.SetActive(true);
        }
        /// <summary>
        /// Every mode except InstantPvP gets a local simulation, and only InstantPvP talks to a
        /// real server. Each start method calls this after setting gametype, so the branch follows
        /// the mode just chosen.
        /// </summary>
        public void ChooseNet()
        {
            if (gametype != EGameType.GameType_InstantPvP)
            {
                netInterface = new LocalSimulationNetInterface();
                netInterface.OnSetup();
            }
            else
            {
                netInterface = new RealServerNetInterface();
                netInterface.OnSetup();
            }
        }
        /// <summary>
        /// 隐藏设置按钮
        /// </summary>
        public void HideSetBtn()
        {
            mSetBtn.GetComponent<Image>().enabled = false;
        }
        /// <summary>
        /// 连续闯关
        /// </summary>
        public void ConGameStart()
        {
            gametype = EGameType.GameType_Pve;
            // gametype is Pve at this point, so a local simulation is chosen even if the else
            // branch later switches gametype to Text.
            ChooseNet();
            PrestrainEffect.mInstance.InitEffect();
            if (Control.mInstance.IsConnectUI)
            {
                if (ServerDataHandler.instance.stageDataNotice != null)
                {
                    StageID = ServerDataHandler.instance.stageDataNotice.mCDStageInfo.mProtoID;

                }
                else
                {
                    StageID = 0;
                }
                
                // Scene number from the stage ID. IDs above goldenCount map to ID minus
                // goldenCount, and 0 maps to scene 1. Other IDs take ten stages per scene: ID 15
                // gives (15 + 9) / 10 = 2, which loads "Sc02" with skyBoxMaterial[1], and ID 10
                // gives 19 / 10 = 1.
                int sceneid = 1;
                if (StageID > OnlineReward.goldenCount)
                {
                    sceneid = StageID - OnlineReward.goldenCount;
                }
                else if (StageID == 0)
                {
                    sceneid = 1;
                }
                else
                {
                    sceneid = (StageID + 9) / 10;
                }

                RenderSettings.skybox = skyBoxMaterial[sceneid - 1];
                
                // The prefab name is built from the scene number, so sceneid must stay a single
                // digit for "Sc0" + sceneid to name the prefab.
                GameObject tmpgo  = H.GetResource("Sc0" + sceneid, "Scene") as GameObject;
                SceneRoot = GameObject.Instantiate(tmpgo,
                new Vector3(0, 0, 0), Quaternion.identity);
                SceneRoot.transform.SetParent(SceneParent);
       
                // The scene takes the position, rotation and scale of its ScenePos anchor.
                SceneRoot.transform.position = ScenePos[sceneid - 1].position;
                SceneRoot.transform.rotation = ScenePos[sceneid - 1].rotation;
                SceneRoot.transform.localScale = ScenePos[sceneid - 1].localScale;

                // stageConfigDataMap must contain StageID, including 0 when there is no stage
                // notice, or the lookup throws.
                string resPath = "NPC/" + StaticDataMgr.mInstance.stageConfigDataMap[StageID].mNpcName;
                GameTool.Log(resPath);
                GameObject modle = Resources.Load(resPath) as GameObject;
                NPC = GameObject.Instantiate(modle,
                            new Vector3(0, 0, 0), Quaternion.Euler(new Vector3(0, 0, 0)));
                Camera.GetComponent<Animator>().Play("Pve1");

            }
            else
            {
                // Offline test mode: stage 2 in scene Sc06, with the NPC enlarged and handed to
                // the scene's NpcMgr.
                gametype = EGameType.GameType_Text;
                GameObject tmpgo = H.GetResource("Sc06", "Scene") as GameObject;
                SceneRoot = GameObject.Instantiate(tmpgo,
                new Vector3(0, 0, 0), Quaternion.identity);
                SceneRoot.transform.SetParent(SceneParent);
                mConLevel = 1;
                StageID = 2;
                string resPath = "NPC/" + StaticDataMgr.mInstance.stageConfigDataMap[StageID].mNpcName;
                GameObject modle = Resources.Load(resPath) as GameObject;//NPC模型加载
                NPC = GameObject.Instantiate(modle, new Vector3(0, 0, 0), Quaternion.Euler(new Vector3(0, 0, 0)));
                NPC.transform.localScale = new Vector3(1.5f, 1.5f, 1.5f);
                SceneRoot.GetComponent<NpcMgr>().UpdateNpc(NPC);
                Camera.GetComponent<Animator>().Play("PvpStart1");
            }

            // Both branches end with the NPC in its "dengdai" animation.
            NPC.GetComponent<GameNpc>().NpcPlay("dengdai");

        }
        /// <summary>
        /// 双人闯关
        /// </summary>
        public void PvpGameStart()
        {
            // Unlike ConGameStart, effects are prepared before gametype is set.
            PrestrainEffect.mInstance.InitEffect();
            gametype = EGameType.GameType_Pvp;
            ChooseNet();
            RenderSettings.skybox = skyBoxMaterial[0];
            GameObject tmpgo = H.GetResource("Sc06", "Scene") as GameObject;
            SceneRoot = GameObject.Instantiate(tmpgo,
               new Vector3(0, 0, 0), Quaternion.identity);
            SceneRoot.transform.SetParent(SceneParent);
            // Random.Range with ints excludes the upper bound, so npcid is 0 to 19 and the stage
            // config map needs all twenty keys.
            int npcid = UnityEngine.Random.Range(0, 20);
            string resPath = "NPC/" + StaticDataMgr.mInstance.stageConfigDataMap[npcid].mNpcName;
            GameObject modle = Resources.Load(resPath) as GameObject;//NPC模型加载
            NPC = GameObject.Instantiate(modle, new Vector3(0, 1.56f, 0.73f), Quaternion.Euler(new Vector3(0, 0, 0)));
            NPC.transform.localScale = new Vector3(1.5f, 1.5f, 1.5f);
            SceneRoot.GetComponent<NpcMgr>().UpdateNpc(NPC);
            Camera.GetComponent<Animator>().Play("PvpStart1");
        }
      
        /// <summary>
        /// Same setup as PvpGameStart, but InstantPvP makes ChooseNet create a real server
        /// interface.
        /// </summary>
        public void InstantGameGameStart()
        {
            PrestrainEffect.mInstance.InitEffect();
            gametype = EGameType.GameType_InstantPvP;
            ChooseNet();
            int sceneid = 6;
            RenderSettings.skybox = skyBoxMaterial[0];
            string res = "Sc0" + sceneid;
            GameObject tmpgo = H.GetResource(res, "Scene") as GameObject;
            SceneRoot = GameObject.Instantiate(tmpgo, new Vector3(0, 0, 0), Quaternion.identity);
            SceneRoot.transform.SetParent(SceneParent);
            int npcid = UnityEngine.Random.Range(0, 20);
            string resPath = "NPC/" + StaticDataMgr.mInstance.stageConfigDataMap[npcid].mNpcName;
            GameObject modle = Resources.Load(resPath) as GameObject;//NPC模型加载
            NPC = GameObject.Instantiate(modle, new Vector3(0, 1.56f, 0.73f), Quaternion.Euler(new Vector3(0, 0, 0)));
            NPC.transform.localScale = new Vector3(1.5f, 1.5f, 1.5f);
            SceneRoot.GetComponent<NpcMgr>().UpdateNpc(NPC);
            Camera.GetComponent<Animator>().Play("PvpStart1");
        }



        /// <summary>
        /// Requires that a start method has already created netInterface. All panels are hidden and
        /// curGameState is cleared first, so SwitchState cannot leave a stale panel active.
        /// </summary>
        public void gamestart()
        {

            for (int i = 0; i < gameStateList.Length; i++)
            {
                gameStateList[i].SetActive(false);
            }
            curGameState = null;
            SwitchState(firstGameState);
            // Hooked after the panels are reset, so player data arriving from the network lands on
            // a clean state.
            netInterface.OnPlayerEnter = OnPlayerEnter;
            if (Control.mInstance.IsConnectUI == true)
            {

                GameStart();
               
                

            }
            else
            {
                // Without the connect UI the Game panel opens directly, and a ready request goes
                // out only for continuous play.
                SwitchState(EGameState.Game);

                if (isConPlay == true)
                {

                    netInterface.ClientReadyRequest(0,0);
                }

            }

        }

        /// <summary>
        /// Stops and drops the network interface so it does not outlive this component.
        /// </summary>
        void OnDestroy()
        {
            if (netInterface != null)
            {
                netInterface.OnStop();
                netInterface = null;
            }
        }
        void Update()
        {
            if (isconnet == false)
            {
                isconnet = true;
            }
        }
        /// <summary>
        /// Looks the state up in gameStateEnumList and activates the panel at the same index. If
        /// the state is not listed, the old panel is still hidden but curGameState keeps pointing
        /// at it.
        /// </summary>
        public void SwitchState(EGameState state)
        {
            if (curGameState != null)
            {
                curGameState.SetActive(false);
            }

            for (int i = 0; i < gameStateEnumList.Length; i++)
            {
                if (gameStateEnumList[i] == state)
                {
                    gameStateList[i].SetActive(true);
                    curGameState = gameStateList[i];
                    break;
                }
            }
        }

        /// <summary>
        /// Reads the state from the active panel's GameState component, so a panel must have been
        /// switched in first.
        /// </summary>
        public EGameState GetCurState()
        {
            return curGameState.GetComponent<GameState>().gameState;
        }

        /// <summary>
        /// Network callback. It records the stage, tells every desk slot which side index to use,
        /// and copies both players' data into their GamePlayer components.
        /// </summary>
        private void OnPlayerEnter(int stageID, PlayerInfo localPlayerInfo, PlayerInfo enemyPlayerInfo)
        {

            StageID = stageID;
            if (gametype == EGameType.GameType_InstantPvP)
            {
                // In InstantPvP the index is 0 when the local player holds the current turn and 1
                // otherwise, and every slot gets the same index.
                foreach (GameObject temp in deskIndx)
                {
                    if (netInterface.mCurTurnAccountID == localPlayerInfo.mAccountID)
                    {
                        temp.GetComponent<DeskSlot>().chooseDeskSlotIndx(gametype,0);

                    }
                    else
                    {
                        temp.GetComponent<DeskSlot>().chooseDeskSlotIndx(gametype, 1);
                    }
                
                }
            }
            else
            {
                foreach (GameObject temp in deskIndx)
                {
                    temp.GetComponent<DeskSlot>().chooseDeskSlotIndx(gametype,0);
                }
            }

            if (gametype == EGameType.GameType_Pve)
            {
                GameStatistics.mInstance.GameStage(PveState.PveStart, StageID);

            }

            localPlayerinfo.mAccountID = localPlayerInfo.mAccountID;
            localPlayerinfo.mPlayerInfo = localPlayerInfo;
            enemyPlayerinfo.mAccountID = enemyPlayerInfo.mAccountID;
            enemyPlayerinfo.mPlayerInfo = enemyPlayerInfo;
            // Card display is refreshed only after both account IDs and player infos are assigned.
            localPlayerinfo.SetCardInfo();
            enemyPlayerinfo.SetCardInfo();
        }



        /// <summary>
        /// Opens the Game panel and sends the ready request. Pve sends it only when the server
        /// supplied stage data, while Pvp and InstantPvP always send it. Other modes send nothing
        /// here.
        /// </summary>
        public void GameStart()
        {
            SwitchState(EGameState.Game);

            if (ServerDataHandler.instance.stageDataNotice != null && gametype == EGameType.GameType_Pve)
            {
                netInterface.ClientReadyRequest(0,0);

            }
            if (gametype == EGameType.GameType_Pvp)
            {
                netInterface.ClientReadyRequest(0,0);
            }
            if (gametype == EGameType.GameType_InstantPvP)
            {
                netInterface.ClientReadyRequest(0,0);
            }

        }
        /// <summary>
        /// Calls action(arg1) after delaySec seconds through a coroutine on this component. Unity
        /// stops the coroutine if this object is deactivated or destroyed first, so the call is
        /// then lost.
        /// </summary>
        public void Schedule(float delaySec, System.Action<object> action, object arg1)
        {
            StartCoroutine(DelayCall(delaySec, action, arg1));
        }

        private IEnumerator DelayCall(float delaySec, System.Action<object> action, object arg1)
        {
            yield return new WaitForSeconds(delaySec);
            action(arg1);
        }


        /// <summary>
        /// Every match-end method switches to the Result panel before calling GS_Result, so the
        /// result panel is active when it shows the winner.
        /// </summary>
        public void GameOver(long SrcActID, List<GameCardObj> cards)
        {
            SwitchState(EGameState.Result);
            
            GS_Result.mInstance.ShowWinner(SrcActID, cards);
        }
        public void PVPGameEnd(int num)
        {
            SwitchState(EGameState.Result);
            GS_Result.mInstance.ShowPVPWinner(num 
                );
        }
        public void InstantPvPGameEnd(long mID)
        {
            SwitchState(EGameState.Result);
            GS_Result.mInstance.ShowInstantPvPWinner(mID);
        }

        /// <summary>
        /// 自设的洗牌数据入口
        /// </summary>
        /// <param name="mMsg"></param>
        public void ChangestageToDealCard(MsgClientGetReadyResponse mMsg)
        {
            // Passes the message straight on to the current network interface.
            netInterface.ChangeStageToDealCard(mMsg);
        }
    }

}

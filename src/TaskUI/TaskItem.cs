/*
 * One row of the task list. It shows the task's description, its coin, diamond and item rewards,
 * and a claim button that sends a reward request to the server. The Model setter must run first,
 * because it copies the task ID and looks up the static TaskConfigData that every render method
 * reads. Layout is addressed by child index, so the order of the prefab's children is part of the
 * contract.
 */
using UnityEngine;
using UnityEngine.UI;
using ClientNetMsg.SqlCfgData;

using ClientNetMsg;


namespace TaskUI
{
    public class TaskItem : MonoBehaviour
    {
        //-------------------------------
        //---------内部数据状态-----------
        //-------------------------------
        [HideInInspector]
        public int mID;
        TaskModel model;
        /// <summary>
        /// Filled by the Model setter from taskConfigDataMap using the task ID.
        /// </summary>
        public TaskConfigData config;

        // Use this for initialization
        void Start()
        {

        }

        // Update is called once per frame
        void Update()
        {

        }

        public void ClickGetReward()
        {
            // The request carries only the task ID; this row does not change its own state here.
            MsgGetTaskRewardRequest getReward = new MsgGetTaskRewardRequest();
            getReward.mTaskID = mID;
            ServerDataHandler.instance.SendMsg(getReward, true, true, true, 0);
        }

        public void RenderSelf()
        {
            
            // Child 0 is the description text, child 1 the reward block and child 2 the claim
            // button.
            transform.GetChild(0).GetComponent<Text>().text =config.Description;
            Transform rewardObj = transform.GetChild(1);
            RenderReward(rewardObj);

            Button btn = transform.GetChild(2).GetComponent<Button>();
            

            // The button is clickable only while the task is in the NotGained state.
            if (model.mState == GlobalDefine.ETaskState.NotGained)
            {
                btn.interactable = true;
            }
            else
            {
                btn.interactable = false;
            }
        }

        public TaskModel Model
        {
            set {
                model = value;
                mID = model.mID;
                // Kept in step with the model, so rendering and the reward request use the same
                // ID.
                config = StaticDataMgr.mInstance.taskConfigDataMap[mID];
            }
            get { return model;  }
        }

        public void RenderReward(Transform root)
        {
            // Coin and diamond slots are hidden when their amount is zero. Otherwise the label is
            // a localized name followed by " x" and the amount, so 50 coins end in " x50".
            if (config.mCoin == 0)
                root.GetChild(0).GetChild(0).gameObject.SetActive(false);
            else
            {
                root.GetChild(0).GetChild(0).gameObject.SetActive(true);
                root.GetChild(0).GetChild(0).GetChild(0).GetChild(0).GetComponent<Text>().text = StrMgr.Get(869) + " x" + config.mCoin;
            }

            if (config.mDiamond == 0)
                root.GetChild(0).GetChild(1).gameObject.SetActive(false);
            else
            {
                root.GetChild(0).GetChild(1).gameObject.SetActive(true);
                root.GetChild(0).GetChild(1).GetChild(0).GetChild(0).GetComponent<Text>().text = StrMgr.Get(870) + " x" + config.mDiamond;
            }


            // Type 0 means no extra reward and hides the slot. Types 1 and 2 both take the name
            // from the card config map, 3 from drugs and 4 from materials. Any other type leaves
            // the slot visible with its text unchanged.
            if (config.mRewardType_1 != 0)
            {
                root.GetChild(0).GetChild(2).gameObject.SetActive(true);
                switch (config.mRewardType_1)
                {
                    case 1:
                        root.GetChild(0).GetChild(2).GetChild(1).GetChild(0).GetComponent<Text>().text = StaticDataMgr.mInstance.cardConfigDataMa[config.mRewardID_1].Name + " x"+ config.mRewardNum_1;
                        break;
                    case 2:
                        root.GetChild(0).GetChild(2).GetChild(1).GetChild(0).GetComponent<Text>().text = StaticDataMgr.mInstance.cardConfigDataMa[config.mRewardID_1].Name + " x" + config.mRewardNum_1;
                        break;
                    case 3:
                        root.GetChild(0).GetChild(2).GetChild(1).GetChild(0).GetComponent<Text>().text = StaticDataMgr.mInstance.drugConfigDataMap[config.mRewardID_1].Name + " x" + config.mRewardNum_1;
                        break;
                    case 4:
                        root.GetChild(0).GetChild(2).GetChild(1).GetChild(0).GetComponent<Text>().text = StaticDataMgr.mInstance.materialDataMap[config.mRewardID_1].Name + " x" + config.mRewardNum_1;
                        break;
                }

            }
            else
            {
                root.GetChild(0).GetChild(2).gameObject.SetActive(false);
            }

            // show cmltv info
            root.GetChild(1).GetComponent<Text>().text = StrMgr.Get(920);
        }

        public void RenderSpecialReward(Transform trans)
        {
            // Uses its own mapping of reward types: 1 hero, 2 card, 3 drug, 4 skill card and 5 pet
            // config. Type 0 hides the node, no case shows it again, and other types change
            // nothing.
            switch (config.mRewardType_1)
            {
                case 0:
                    trans.gameObject.SetActive(false);
                    break;
                case 1:
                    trans.GetChild(0).GetChild(0).GetComponent<Text>().text = StaticDataMgr.mInstance.heroConfigDataMap[config.mRewardID_1].Name;
                    break;
                case 2:
                    trans.GetChild(0).GetChild(0).GetComponent<Text>().text = StaticDataMgr.mInstance.cardConfigDataMa[config.mRewardID_1].Name;
                    break;
                case 3:
                    trans.GetChild(0).GetChild(0).GetComponent<Text>().text = StaticDataMgr.mInstance.drugConfigDataMap[config.mRewardID_1].Name;
                    break;
                case 4:
                    trans.GetChild(0).GetChild(0).GetComponent<Text>().text = StaticDataMgr.mInstance.skillCardDataMap[config.mRewardID_1].Name;
                    break;
                case 5:
                    trans.GetChild(0).GetChild(0).GetComponent<Text>().text = StaticDataMgr.mInstance.petConfigDataMap[config.mRewardID_1].Name;
                    break;
            }
        }
    }

    
}

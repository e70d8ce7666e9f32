/*
 * Shows one mail in a detail panel. RendSelf fills in the title and body, picks the take-reward or
 * the close button from the mail's state, and builds one reward tile for each attached item.
 * CreateEmailReward gives each tile its count, then either a currency icon sprite or a live 3D
 * card model placed under the icon for cards, skills, potions and materials. The mail is kept in
 * mCurMail so that ClickRecieve can later either close the panel or ask the server to hand out the
 * rewards.
 */
using System;
using System.Collections.Generic;
using ClientNetMsg.DataDef;
using ClientNetMsg;
using Game;
using UnityEngine;
using UnityEngine.UI;

public class EmailDetail: MonoBehaviour
{
    //标题
    public Text mTitle;
    //详细信息
    public Text mDetailInfo;
    //奖励存放的位置
    public Transform mRewardPos;
    //奖励显示
    public GameObject mPrefab_EmailReward;
    //奖励icon(文字,/钻石)
    public List<Sprite> mSprite_RewardIcon;
    //可展示的模型列表
    public GameObject mPrefab_Followers;
    public GameObject mPrefab_Elite;
    public GameObject mPrefab_Drug;
    public GameObject mPrefab_Material;
    public GameObject mPrefab_Skill;
    //领取奖励按钮
    public GameObject mButton_GetAll;
    //关闭按钮
    public GameObject mButton_Close;

    //邮件详情显示
    CDMail mCurMail;

    //创建邮件详情
    public void RendSelf(CDMail cd)
    {
        //显示详情页
        gameObject.SetActive(true);
        //清空奖励
        UIUtil.ClearAllChildren(mRewardPos);
        // Keep the mail so that ClickRecieve can check its state and send its ID later.
        mCurMail = cd;
        //根据状态去掉按钮
        if (cd.mState == CDMail.EState.Unread || cd.mState == CDMail.EState.ReadButNotTakeAward)
        {
            // Rewards are not taken yet, so the take-reward button replaces the close button.
            mButton_GetAll.SetActive(true);
            mButton_Close.SetActive(false);
        }
        else
        {
            // AlreadyTakeAward, or any other state, leaves only the close button.
            mButton_GetAll.SetActive(false);
            mButton_Close.SetActive(true);
        }
        //赋值标题
        mTitle.text = mCurMail.mTitle;
        //赋值详细信息
        mDetailInfo.text = mCurMail.mContent;

        //创建奖励
        if (mCurMail.mItemList.Count <= 5)
        {
            // Five or fewer rewards fit in one row, so the grid centres them; with more, the
            // current alignment is left unchanged.
            mRewardPos.GetComponent<GridLayoutGroup>().childAlignment = TextAnchor.MiddleCenter;
        }
        foreach (var item in mCurMail.mItemList)
        {
            CreateEmailReward(item);
        }
    }

    /// <summary>
    /// 创建新的奖励
    /// </summary>
    /// <param name="item">奖励类型</param>
    void CreateEmailReward(CDMail.CDMailItem item)
    {
        //奖励生成
        GameObject go = Instantiate(mPrefab_EmailReward);
        // Parent the tile under the grid, then reset its position and scale so the layout places
        // it at normal size.
        go.transform.SetParent(mRewardPos);
        go.transform.localPosition = Vector3.zero;
        go.transform.localScale = new Vector3(1, 1, 1);
        // Child 1 is the count label, so a count of 3 reads x3; child 0 is the icon image that the
        // switch below changes.
        go.transform.GetChild(1).GetComponent<Text>().text = "x" + item.mItemCount.ToString();
        //可展示物体
        GameObject cloneObj = null;
        // Card data for the 3D model; its type is set only in the cases that create a model.
        GameCardObj obj = new GameCardObj();
        obj.mProtoID = item.mItemProtoID;

        //不同类型奖励判定
        switch (item.mItemType)
        {
             case GlobalDefine.EMailItemType.Card:
                //关闭显示
                go.transform.GetChild(0).GetComponent<Image>().enabled = false;
                // A card whose config has a non-zero mHookHeroID is shown with the follower prefab
                // as type Soldier; otherwise it uses the elite prefab as type Neutra.
                if (StaticDataMgr.mInstance.cardConfigDataMa[item.mItemProtoID].mHookHeroID != 0)
                {
                    obj.mType = EGameObjType.Soldier;
                    cloneObj = Instantiate(mPrefab_Followers);
                }
                else
                {
                    obj.mType = EGameObjType.Neutra;
                    cloneObj = Instantiate(mPrefab_Elite);
                }
                break;
            case GlobalDefine.EMailItemType.Skill:
                //关闭显示
                go.transform.GetChild(0).GetComponent<Image>().enabled = false;
                obj.mType = EGameObjType.Skill;
                cloneObj = Instantiate(mPrefab_Skill);
                break;
            case GlobalDefine.EMailItemType.Potion:
                //关闭显示
                go.transform.GetChild(0).GetComponent<Image>().enabled = false;
                obj.mType = EGameObjType.Potion;
                cloneObj = Instantiate(mPrefab_Drug);
                break;
            case GlobalDefine.EMailItemType.Material:
                //关闭显示
                go.transform.GetChild(0).GetComponent<Image>().enabled = false;
                obj.mType = EGameObjType.Material;
                cloneObj = Instantiate(mPrefab_Material);
                break;
            // Currency rewards keep the icon image and only swap its sprite; no model is made, so
            // cloneObj stays null.
            case GlobalDefine.EMailItemType.Money:
                //设置图标
                go.transform.GetChild(0).GetComponent<Image>().sprite = mSprite_RewardIcon[0];
                break;
            case GlobalDefine.EMailItemType.Dollar:
                //设置图标
                go.transform.GetChild(0).GetComponent<Image>().sprite = mSprite_RewardIcon[1];
                break;
        }
        // Resize the icon to match its sprite, which matters after a currency sprite swap.
        go.transform.GetChild(0).GetComponent<Image>().SetNativeSize();
        // Only card, skill, potion and material rewards have a model to set up.
        if (cloneObj != null)
        {
            //能够展示的物体赋值属性
            GameCardBase gameCardObj = cloneObj.GetComponent<GameCardBase>();
            gameCardObj.SetCardInfo(obj);
            gameCardObj.ReceiveSkill();
            // The model sits inside the hidden icon slot and is scaled by 250 so it shows at a
            // visible size among the UI elements; every child is moved to the UI3dCardFloat layer.
            cloneObj.transform.SetParent(go.transform.GetChild(0));
            cloneObj.transform.localPosition = Vector3.zero;
            cloneObj.transform.localScale = new Vector3(250, 250, 250);
            UIUtil.GetInstance().TraverseObjAllChildernAndSetUILayer(cloneObj, "UI3dCardFloat");
        }
    }

    /// <summary>
    /// 点击回应
    /// </summary>
    public void ClickRecieve()
    {
        // For mail whose rewards are already taken, the button just hides the panel.
        if (mCurMail.mState == CDMail.EState.AlreadyTakeAward)
        {
            gameObject.SetActive(false);
        }
        else
        {
            // Otherwise ask the server to hand out this mail's rewards; the code here leaves the
            // panel open and does not change mCurMail.
            MsgMailOprRequest msg = new MsgMailOprRequest();
            msg.mOperation = MsgMailOprRequest.EOperation.TakeAward;
            msg.mMailID = mCurMail.ID;
            ServerDataHandler.instance.SendMsg(msg, true, true, true);
        }
    }
}

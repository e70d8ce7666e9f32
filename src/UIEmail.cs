/*
 * Runs the mail screen as a UI singleton. Each restart rebuilds the list from the mail manager,
 * either one row per mail with a state icon and a taken badge, or a no-mail notice. Clicking a row
 * sends a read request and opens the shared EmailDetail panel. The delete and take-all buttons
 * only send requests, and no list rebuild follows them in this code.
 */
using System.Collections.Generic;
using ClientNetMsg;
using ClientNetMsg.DataDef;
using DevelopEngine;
using UnityEngine;
using UnityEngine.UI;

public class UIEmail : MonoSingleton<UIEmail>, IUIBase
{
    public Text mTitle;
    public GameObject mPrefab_Email;

    //邮件内容存储位置
    public Transform mContent;

    //没有邮件
    public GameObject mNoMails;

    //邮件详情页
    public EmailDetail mMailDetails;

    //不同状态邮件的icon
    public List<Sprite> mSprite_Icon = new List<Sprite>();
    public List<Sprite> mSprite_Open = new List<Sprite>();

    //邮件列表
    List<CDMail> mails = new List<CDMail>();

    void Awake()
    {
        mTitle.text = StrMgr.Get(811);
        mNoMails.GetComponent<Text>().text = StrMgr.Get(1367);
    }
    public GameObject GetCanvasObj()
    {
        return null;
    }

    public void OnQuit()
    {
        
    }

    public void OnRestart(int tabIndex = 0, UIID fromUI = UIID.EMPTY, int fromTabIndex = 0)
    {
        Init();
    }

    /// <summary>
    /// 初始化
    /// </summary>
    void Init()
    {
        //检验邮件数量
        CreateEmail();
    }

    /// <summary>
    /// 创建邮件
    /// </summary>
    public void CreateEmail()
    {
        // Take the current mail list, hide any open detail panel and clear the old rows before
        // rebuilding.
        mails = EmailMgr.GetInstance().GetMails();

        //移除详细信息页
        mMailDetails.gameObject.SetActive(false);

        if (mContent.childCount != 0)
        {
            UIUtil.ClearAllChildren(mContent);
        }

        // With no mail, show the notice and build no rows.
        if (mails.Count == 0)
        {
            mNoMails.SetActive(true);
            return;
        }

        // Show the list; the content height set below is 75 per mail minus 5, so 4 mails give 295.
        mNoMails.SetActive(false);

        //创建邮件
        //根据邮件数量增加或减少content的高度

        mContent.GetComponent<RectTransform>().sizeDelta = new Vector2(0, 75 * mails.Count - 5);

        for (int i = 0; i < mails.Count; i++)
        {
            GameObject go = Instantiate(mPrefab_Email);
            EmailItems emailItems = go.GetComponent<EmailItems>();
            go.transform.SetParent(mContent);
            go.transform.localPosition = Vector3.zero;
            go.transform.localScale = new Vector3(1, 1, 1);

            //根据状态开关按钮
            if (mails[i].mState == CDMail.EState.Unread)
            {
                // Unread mail gets open sprite 0, both read states get sprite 1, and any other
                // state keeps the prefab's sprite.
                emailItems.open.sprite = mSprite_Open[0];
            }
            else if (mails[i].mState == CDMail.EState.ReadButNotTakeAward ||
                     mails[i].mState == CDMail.EState.AlreadyTakeAward)
            {
                emailItems.open.sprite = mSprite_Open[1];
            }
            
            //赋值标题文字
            emailItems.info.text = mails[i].mTitle;
            //判定是否领取奖励,开关领取标签
            if (mails[i].mState == CDMail.EState.AlreadyTakeAward)
            {
                // The taken badge shows only for AlreadyTakeAward.
                emailItems.isRecieve.gameObject.SetActive(true);
            }
            else
            {
                emailItems.isRecieve.gameObject.SetActive(false);
            }
            // The row keeps its mail so that a click can open its details.
            emailItems.id = mails[i].ID;
            emailItems.mCDMail = mails[i];
        }
    }

    /// <summary>
    /// 返回按钮，退出当前UI
    /// </summary>
    public void ClickBack()
    {
        BgmCtrl.instance.effectCtrl.PlayEffect("commonClick");

        MenuMgr.instance.DisableCurSubUI(UIID.EMPTY);
    }

    /// <summary>
    /// 展示邮件详细内容
    /// </summary>
    public void ClickEmailAndShowDetail(CDMail cd)
    {
        //邮件服务器处理
        MsgMailOprRequest msg = new MsgMailOprRequest();
        // Send the read request and open the details at once without waiting for a reply; the mail
        // passed to the panel still has its earlier state.
        msg.mMailID = cd.ID;
        msg.mOperation = MsgMailOprRequest.EOperation.Read;
        ServerDataHandler.instance.SendMsg(msg, true, true, true);
        mMailDetails.RendSelf(cd);
    }

    public void ClickDeleteRead()
    {
        // Ask the server to delete every mail whose rewards were taken.
        MsgMailOprRequest msg = new MsgMailOprRequest();
        msg.mOperation = MsgMailOprRequest.EOperation.DeleteAllTaken;
        ServerDataHandler.instance.SendMsg(msg, true, true, true);
    }

    public void ClickGetAll()
    {
        // Ask the server to hand out the rewards of every mail.
        MsgMailOprRequest msg = new MsgMailOprRequest();
        msg.mOperation = MsgMailOprRequest.EOperation.TakeAll;
        ServerDataHandler.instance.SendMsg(msg, true, true, true);
    }
}

/*
 * Keeps server announcement notices in one shared instance and passes them to the UI. Notices
 * given to AddOpenAnnouce are stored, and no-login notices also go straight to the login screen.
 * ShowLoginAnnoucement later picks a stored login notice for the card detail view. Spoken
 * announcements are stored and shown as soon as they arrive. Init empties both stores.
 */
using System.Collections.Generic;

public class AnnouceMgr
{
    static AnnouceMgr instance;

    List<ClientNetMsg.MsgAnnouncementNotice> openMsgs = new List<ClientNetMsg.MsgAnnouncementNotice>();
    List<ClientNetMsg.MsgAnnouncementNotice> speakMsgs = new List<ClientNetMsg.MsgAnnouncementNotice>();

    AnnouceMgr()
    {

    }

    /// <summary>
    /// Creates the instance on the first call and returns that same object after, so stored notices
    /// last until Init clears them.
    /// </summary>
    public static AnnouceMgr GetInstance()
    {
        if (instance == null)
            instance = new AnnouceMgr();
        return instance;
    }


    public void Init()
    {
        openMsgs.Clear();
        speakMsgs.Clear();
    }

    /// <summary>
    /// Every notice is kept. A NoLoginNotice also switches the login screen to its notice view at
    /// once, while the login screen is open.
    /// </summary>
    public void AddOpenAnnouce(ClientNetMsg.MsgAnnouncementNotice msg)
    {
        openMsgs.Add(msg);

        if (msg.mType == ClientNetMsg.MsgAnnouncementNotice.EType.NoLoginNotice)
        {
            if (MenuMgr.instance.GetCurSubSysID() == UIID.LOGIN)
            {
                DevelopEngine.MonoSingleton<UILogIn>.Instance.InitNoticeInfo(msg);
                DevelopEngine.MonoSingleton<UILogIn>.Instance.SwitchLoginState(LoginState.Notice);
            }
        }
    }

    public void AddSpeakAnnounce(ClientNetMsg.MsgAnnouncementNotice msg)
    {
        speakMsgs.Add(msg);

        // Shown at once, with no check of the current screen.
        Announce.instance.ShowAnnounce(msg);
    }

    /// <summary>
    /// 登陆公告，只显示第一个登陆公告
    /// </summary>
    public void ShowLoginAnnoucement()
    {
        // Scans in arrival order. The break stops it after one notice is shown. Shown notices stay
        // stored, so a second call shows the same notice again. If the current screen is not
        // EMPTY, nothing is shown.
        for (int i = 0; i < openMsgs.Count; i++)
        {
            if (openMsgs[i].mType == ClientNetMsg.MsgAnnouncementNotice.EType.LoginNotice)
            {
                if (MenuMgr.instance.GetCurSubSysID() == UIID.EMPTY)
                {
                    MenuMgr.instance.ActiveCardDetailUI();
                    DetailUI.CardDetail.instance.ShowOpenAnnounce(
                        openMsgs[i].mTitle, 
                        openMsgs[i].mContent);
                    break;
                }
            }
        }
    }

    public void OpenAnnounce()
    {

    }
}

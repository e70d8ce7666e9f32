/*
 * Owns the local PlayerModel and a login flag in one lazily created instance, forwarding
 * card-group, account and member updates to the model. Init must run first, since every setter
 * calls into mLocalPlayer.
 */
using System.Collections.Generic;
using ClientNetMsg.DataDef;
using ClientNetMsg;
public class PlayerMgr {
    private static PlayerMgr instance = null;
    /*本地玩家*/
    public PlayerModel mLocalPlayer;
    public bool mConnected;//是否连接上
    public bool loginFlag = false;
    private PlayerMgr() { }
    public static PlayerMgr GetInstance() {
        if(null == instance) { instance = new PlayerMgr(); }
        return instance;
    }

    public void Init() { mLocalPlayer = new PlayerModel(); loginFlag = false; }

    public void SetLocalCDCardGroups(bool cleanFlag, List<MsgUniCardGroupDataNotice.CDCardGroupOpr> cdOprlist) {
        mLocalPlayer.SetMsgCardGroups(cleanFlag,cdOprlist);
    }

    public void SetLocalCDAccount(CDAccount cdAccount) {
        loginFlag = true;
        mLocalPlayer.SetAccount(cdAccount);
    }

    public void UpdateLocalAccountMember(MsgAccountMemberUpdateNotice msg) {
        mLocalPlayer.UpdateAccountInfo(msg);
    }

    public void ShowServerDisconnect() {
        // Runs on the main thread and acts only once an account has arrived since Init and a tip
        // view exists.
        EventMgr.AddActionToMainThread(delegate () {
            if (loginFlag && ShowTip.mInstance != null) {
                ShowTimeOut();
                ServerDataHandler.instance.ReConnectNet();
            }
        });
    }

    void ShowTimeOut() {
        ShowTip.mInstance.Show(StrMgr.Get(1332), 1.0f);
    }
}

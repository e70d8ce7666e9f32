/*
 * Keeps the online-bonus table keyed by int and a reward index, which is -1 after Init, in one
 * lazily created instance.
 */
using System.Collections.Generic;
using ClientNetMsg.DataDef;
/// <summary>
/// 在线奖励Manager
/// </summary>
public class OnlineRewardMgr {
    private static OnlineRewardMgr instance;
    private int rewardIndex = -1;
    private Dictionary<int, CDOnlineBonus> dic = new Dictionary<int, CDOnlineBonus>();

    private OnlineRewardMgr() { }

    public void Init() {
        rewardIndex = -1;
        dic.Clear();
    }

    public static OnlineRewardMgr GetInstance() {
        if(instance==null) {
            instance = new OnlineRewardMgr();
        }
        return instance;
    }
    public Dictionary<int, CDOnlineBonus> GetDic() {
        return dic;
    }

    public void SetOnlineRewardDic(Dictionary<int, CDOnlineBonus> data) {
        // Keeps the caller's dictionary itself, not a copy, so a later Init clears that same
        // object.
        dic = data;
    }

    public void SetRewardIndex(int index) {
        rewardIndex = index;
    }

}

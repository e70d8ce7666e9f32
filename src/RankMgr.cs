/*
 * Accumulates level and real-time PvP ranking rows from server notices into two lists held by one
 * lazily created instance. Each notice appends rather than replaces, so Init must clear the lists
 * before a fresh query.
 */
using System.Collections.Generic;
using ClientNetMsg.DataDef;
using ClientNetMsg;
/// <summary>
/// 排名Manager
/// </summary>
public class RankMgr {
    private static RankMgr instance;

    private List<CDHeroLevelRankings> levelRanks = new List<CDHeroLevelRankings>();
    private List<CDRTPvpRankings> rankList = new List<CDRTPvpRankings>();

    private RankMgr() { }

    public static RankMgr GetInstance() {
        if(instance==null) {
            instance = new RankMgr();
        }
        return instance;
    }

    public void Init() {
        levelRanks.Clear();
        rankList.Clear();
    }

    public void SetLevelRank(MsgHeroLevelPositionChangedNotice notice,List<CDHeroLevelRankings> list) {
        foreach(var tmp in list) {
            levelRanks.Add(tmp);
        }

        // Listeners are told through FreshLevelRank only when the notice has mIsOver set, after
        // its rows are added.
        if(notice.mIsOver) {
            EventMgr.FireEvent("FreshLevelRank", null);
        }
    }

    public List<CDHeroLevelRankings> GetLevelRank() {
        return levelRanks;
    }

    public void SetRankList(MsgRTPvpRankingsNotice msg) {

        foreach(var tmp in msg.mRTPvpRankings) {
            rankList.Add(tmp);
        }
    }

    public List<CDRTPvpRankings> GetRankList() {
        return rankList;
    }

}

/*
 * Keeps the client's view of stage progress as a flat list of per-stage states, indexed by stage
 * ID, which SetStageInfo fills from a server notice. FreshChaptersState reads that list to pick
 * the current ordinary stage and current box stage. It also stores newly unlocked IDs for
 * GetUnlockStageInChapter, opens chapters, and then fires "FreshChapterLockState". SetStageInfo
 * therefore has to run before a refresh.
 */
using UnityEngine;
using System.Collections.Generic;

public class StageMgr {
    private static StageMgr instance;
    public List<GlobalDefine.EStageState> allStageInfo = new List<GlobalDefine.EStageState>();

    // 当前关卡
    public int mCurStageID;
    // 当前宝箱关卡
    public int mCurBoxID;
    // 跳过战斗需要通关的关卡
    public int mSkipTutorialGroupID = 0;
    // 本关卡战斗是否失败
    public bool mLost = false;
    // 本次宝箱中解锁的关卡
    int storeUnLockStageID;
    int storeUnLockBoxID;

    // 章节开启的状态
    bool[] chapterIsActive = new bool[5];

    private StageMgr() {
        
    }

    public static StageMgr GetInstance() {
        if (instance == null) {
            instance = new StageMgr();
        }
        return instance;
    }
    public void Init() {
    }

    public bool[] GetChaptersIsActive() {
        return chapterIsActive;
    }

    // 刷新章节状态
    public void FreshChaptersState(bool isInit = false) {
        // 当前挑战关卡为宝箱关卡时记录下的ID, 之前下宝箱状态
        int kCurBoxID = mCurBoxID;
        // 遍历关卡
        int i = 0;
        foreach (GlobalDefine.EStageState one in allStageInfo) {
            switch (one) {
                case GlobalDefine.EStageState.Lock:
                    i++;
                    break;
                case GlobalDefine.EStageState.UnLock:
                    // Indexes above UIReward.goldenCount count as box stages. Later unlocked
                    // entries overwrite earlier ones, so the last unlocked index in each range
                    // wins. For example, with goldenCount 50 and stages 3 and 52 unlocked,
                    // mCurStageID becomes 3 and mCurBoxID becomes 52.
                    if (i > UIReward.goldenCount) {
                        mCurBoxID = i;
                    } else {
                        mCurStageID = i;
                    }
                    i++;
                    break;
                case GlobalDefine.EStageState.Pass:
                    if (i > UIReward.goldenCount) {
                        // 这个宝箱领取过了
                        if (UIReward.goldenTrigger.ContainsKey(i)) {
                            // The index is bumped before continue, because continue skips the
                            // increment below and would leave i out of step with the list
                            // position.
                            i++;
                            continue;
                        }
                        // 这个宝箱没领取, 设置成第一次打开宝箱
                        UIReward.goldenTrigger.Add(i, true);
                    }
                    i++;
                    break;
            }
        }

        // 一开始挑战的是宝箱，保证守住，然后什么都没做的情况下，回到原来的挑战的关卡
        if (kCurBoxID == mCurBoxID && allStageInfo[mCurBoxID] == GlobalDefine.EStageState.Pass) {
            mCurBoxID = 0;
        }
        // With isInit set, no unlocked IDs are stored.
        if (mCurStageID > 1 && !isInit) {
            storeUnLockStageID = mCurStageID;
        }
        if (mCurBoxID != 0 && !isInit) {
            storeUnLockBoxID = mCurBoxID;
        }

        if (allStageInfo[50] == GlobalDefine.EStageState.Pass) {  // 通关
            mCurStageID = 50;
        }
        // 章节解锁
        int currentStageId = mCurStageID;
        // Stage 0 is treated as 1, so chapter 0 always opens. Chapter j opens when the stage
        // exceeds j*10. Stage 23 opens chapters 0 to 2. Flags are only ever set to true here.
        if (currentStageId == 0) currentStageId = 1;
        for (int j = 0; j < chapterIsActive.Length; j++) {
            if (currentStageId > j * 10)
                chapterIsActive[j] = true;
            else
                break;
        }

        EventMgr.FireEvent("FreshChapterLockState", null);
    }

    public bool ChapterIsActive(int id) {
        return chapterIsActive[id];
    }

    public void ClearCacheUnlockStage() {
        storeUnLockStageID = 0;
    }

    public int GetUnlockStageInChapter(int i) {
        // Here i is 1-based: chapter i covers stages (i-1)*10+1 to i*10. A stored 23 is returned
        // only for i = 3.
        if(storeUnLockStageID > 0 && storeUnLockStageID > (i - 1) * 10 && storeUnLockStageID <= i * 10) {
            return storeUnLockStageID;
        }
        return 0;
    }

    // 收到服务器通知，关卡信息
    public void SetStageInfo(ClientNetMsg.MsgStageStatusNotice msg) {
        // Without mNeedClear, the new states are appended after the existing ones.
        if (msg.mNeedClear) {
            allStageInfo.Clear();
        }
        foreach (GlobalDefine.EStageState key in msg.mStageStatus) {
            allStageInfo.Add(key);
        }
    }
}

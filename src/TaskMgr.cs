/*
 * Collects main-line task changes pushed by the server and turns them into one tip.
 * SetMainTaskChangeState records each change. DoTaskCompleteAndActiveTip reads the changes, shows
 * a tip and clears them, and Init also clears them. Task states are kept in a 400-byte array that
 * is replaced only by a notice of the same length.
 */
using UnityEngine;
using ClientNetMsg;
using System.Collections.Generic;

public class TaskMgr {
    private static TaskMgr instance;

    Dictionary<int, byte> mainTaskChange = new Dictionary<int, byte>();
    // TaskID 与描述的映射
    public Dictionary<int, string> mTaskProcess = new Dictionary<int, string>();
    public List<int> mTaskID = new List<int>();
    // byte代表task的数据
    // 0没有接此任务
    // 1此任务已经完成（服务器端判断）前端用一个动画展示
    // 大于等于2以后，一直显示完成
    // 后端因为没有登陆的概念；
    byte[] taskList = new byte[400];

    private TaskMgr() {

    }

    public static TaskMgr GetInstance() {
        if (instance == null) {
            instance = new TaskMgr();
        }
        return instance;
    }

    public void Init() {
        mainTaskChange.Clear();
    }

    // 推送的时候,记录哪些主线是从无变有,或有变成完成状态的
    public void SetMainTaskChangeState(int index, byte state) {
        // A second change for the same index replaces the earlier state until Init or a tip run clears the map.
        mainTaskChange[index] = state;
    }

    // 做主线变更提示 ---------------
    public void DoTaskCompleteAndActiveTip() {
        if (mainTaskChange.Count > 0) {
            Dictionary<int, byte> tmp = new Dictionary<int, byte>();
            foreach (KeyValuePair<int, byte> item in mainTaskChange) {
                // Only states 1 and 2 produce a tip; any other value is dropped.
                if(item.Value == 1 || item.Value == 2) {
                    tmp.Add(item.Key, item.Value);
                }
            }

            // With more than two qualifying changes no tip is shown, yet the map is still cleared
            // below.
            if (tmp.Count > 0 && tmp.Count <= 2) {
                string[] tipStr = new string[2];
                int[] tipKey = new int[2];
                tipKey[0] = -1;
                tipKey[1] = -1;
                int tipIndex = 0;
                foreach (KeyValuePair<int, byte> item in tmp) {
                    string key = string.Empty;
                    if (item.Value == 2) {
                        // The key must exist in stageConfigDataMap. State 2 uses string 879 and
                        // state 1 uses string 880.
                        key = StrMgr.Get(879) + "：" + StaticDataMgr.mInstance.stageConfigDataMap[item.Key].Name;
                    } else if (item.Value == 1) {
                        key = StrMgr.Get(880) + "：" + StaticDataMgr.mInstance.stageConfigDataMap[item.Key].Name;
                    }
                    if(key != string.Empty) {
                        tipKey[tipIndex] = item.Key;
                        tipStr[tipIndex] = key;
                        tipIndex++;
                    }
                }

                // Unused slots stay -1, so with one entry only tipStr[0] is shown. With two
                // entries the lower key comes first. For example, keys 7 then 3 give tipKey {7,3},
                // and the third branch shows stage 3's text first.
                if(tipKey[0] < tipKey[1]) {
                    ShowTip.mInstance.ShowMainTaskChangeTip(tipStr[0] + "\n" + tipStr[1]);
                } else if(tipKey[0] > tipKey[1] && tipKey[1] == -1) {
                    ShowTip.mInstance.ShowMainTaskChangeTip(tipStr[0]);
                } else if (tipKey[0] > tipKey[1] && tipKey[1] != -1) {
                    ShowTip.mInstance.ShowMainTaskChangeTip(tipStr[1] + "\n" + tipStr[0]);
                } 
            }

            mainTaskChange.Clear();
        }
    }

    public void UpdateTaskList(ClientNetMsg.MsgTaskDataNotice msg) {
        // On a length mismatch the old array is kept. On a match the message's own array is
        // stored.
        if (taskList.Length != msg.mTaskStateList.Length) return;
        taskList = msg.mTaskStateList;
    }
}

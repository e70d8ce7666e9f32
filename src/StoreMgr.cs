/*
 * Keeps two shop lists. One is a random item list that the server push replaces wholesale. The
 * other is a contribute-exchange list built once in Init from StaticDataMgr's shop config, which
 * must be loaded first.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
using Vector3 = UnityEngine.Vector3;

public class StoreMgr {
    private static StoreMgr instance;
    List<GlobalDefine.ShopItem> randomItems = new List<GlobalDefine.ShopItem>();

    // 贡献度兑换商品
    private List<ShopConfigData> contributeItems = new List<ShopConfigData>();

    private StoreMgr() {
    }

    public void Init() {
        InitContributeItems();
    }

    public static StoreMgr GetInstance() {
        if (instance == null) {
            instance = new StoreMgr();
        }
        return instance;
    }

    public void FreshRandomItems(List<GlobalDefine.ShopItem> items) {
        for (int i = 0; i < items.Count; i++) {
            UIUtil.Log("-----FreshRandomItem--------" + items[i].mItemProtoID);
        }

        // The caller's list object is kept, not copied, so later changes to it show through
        // GetRandomItems.
        randomItems = items;
    }

    public List<GlobalDefine.ShopItem> GetRandomItems() {
        return randomItems;
    }


    // 贡献度兑换商品
    private void InitContributeItems() {
        contributeItems.Clear();
        foreach (var one in StaticDataMgr.mInstance.shopConfigDataMap.Values) {
            // Only entries with mPos 4 and mEnable 1 are taken.
            if (one.mPos == 4 && one.mEnable == 1) {
                contributeItems.Add(one);
            }
        }
        // Sorts by ascending contributeValue. List.Sort is unstable, so items with equal values
        // have no fixed order.
        contributeItems.Sort((ShopConfigData left, ShopConfigData right) => {
            if(left.contributeValue > right.contributeValue) return 1;
            else if(left.contributeValue == right.contributeValue) return 0;
            else return -1;
        });
    }

    public List<ShopConfigData> GetContributeItems() {
        return contributeItems;
    }

    private int GetContributeVByID(int id) {
        // An unknown id makes the dictionary indexer throw KeyNotFoundException.
        return StaticDataMgr.mInstance.shopConfigDataMap[id].contributeValue;
    }
}

/*
 * Builds lists of shop items for the market screens from the shared shop config table in
 * StaticDataMgr.mInstance. The card and money lists keep enabled entries of one position code and
 * sort them ascending by mSortID. The random offer draws six entries from position 2 or 3 items.
 * Each call reads the global table and returns a new collection, so the singleton keeps no state
 * of its own.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using System.Security;


namespace MarketUI
{
    public class ShopDataInterface
    {

        #region SINGLETON_PATTERN

        private static ShopDataInterface instance;

        /// <summary>
        /// Private, so the only instance comes from GetInstance.
        /// </summary>
        private ShopDataInterface()
        {
        }

        public static ShopDataInterface GetInstance()
        {
            // Created on first call and reused by later calls.
            if (instance == null)
            {
                instance = new ShopDataInterface();
            }
            return instance;
        }

        #endregion

        /// <summary>
        /// 
        ///获得卡牌商品列表
        /// </summary>
        /// <returns></returns>
        public List<ShopConfigData> GetCardMarketGoods()
        {
            List<ShopConfigData> cardMarketGoodList = new List<ShopConfigData>();

            foreach (var item in StaticDataMgr.mInstance.shopConfigDataMap.Values)
            {
                // Only position 1 entries with mEnable equal to 1 are kept. Dictionary values have
                // no set order, hence the sort below.
                if (item.mPos == 1 && item.mEnable == 1)
                {
                    cardMarketGoodList.Add(item);
                }
            }
            //排序
            cardMarketGoodList.Sort(delegate (ShopConfigData a, ShopConfigData b)
            {
                // Ascending by mSortID. List.Sort is unstable, so entries with equal IDs may come
                // back in any order.
                if (a.mSortID > b.mSortID) return 1;
                else if (a.mSortID == b.mSortID) return 0;
                else return -1;
            });
            return cardMarketGoodList;
        }

        public List<ShopConfigData> GetMoneyMarketGoods()
        {
            List<ShopConfigData> moneyMarketGoodList = new List<ShopConfigData>();

            foreach (var item in StaticDataMgr.mInstance.shopConfigDataMap.Values)
            {
                // Same filter as the card list, but for position 5.
                if (item.mPos == 5 && item.mEnable == 1)
                {
                    moneyMarketGoodList.Add(item);
                }
            }
            //排序
            moneyMarketGoodList.Sort(delegate (ShopConfigData a, ShopConfigData b)
            {
                if (a.mSortID > b.mSortID) return 1;
                else if (a.mSortID == b.mSortID) return 0;
                else return -1;
            });
            return moneyMarketGoodList;
        }

        public ShopConfigData[] Get6RandomGoods()
        {
            List<ShopConfigData> goodListTemp = new List<ShopConfigData>();

            foreach (var item in StaticDataMgr.mInstance.shopConfigDataMap.Values)
            {
                // Positions 2 and 3 both qualify, whatever their mEnable value.
                if (item.mPos == 2 ||
                  item.mPos == 3
                  )
                {
                    goodListTemp.Add(item);
                }
            }
            ShopConfigData[] goodList = new ShopConfigData[6];
            // Seeded from the clock on each call.
            System.Random rseed = new System.Random();
            for (int i = 0; i < 6; i++)
            {
                // Each draw is independent, so one item can fill several slots. For example, with
                // 2 candidates all six slots come from indices 0 and 1. With no candidates, Next
                // returns 0 and the index throws ArgumentOutOfRangeException.
                int id = rseed.Next(0, goodListTemp.Count);
                goodList[i] = goodListTemp[id];
            }
            return goodList;
        }
    }
}

/*
 * Gives a seat its active slot index from one of two preset indices, chosen by game type and a
 * side flag.
 */
using UnityEngine;
using Game;

namespace Game
{
    /// <summary>
    /// 我方
    /// 0 1 2 
    /// 3 4 5 
    /// 
    /// 敌方
    /// 2 1 0
    /// 5 4 3
    /// </summary>
    public class DeskSlot : MonoBehaviour
    {
        
        public byte mSlotIdx = 0;

        public byte localSlotIndx;//本地手牌下标
        public byte enemySlotIndx;//敌方手牌下标
        /// <summary>
        /// In InstantPvP, r of 0 takes localSlotIndx and any other r takes enemySlotIndx. Every
        /// other game type always takes localSlotIndx, so with local 2 and enemy 0, r=1 gives 0
        /// only in InstantPvP.
        /// </summary>
        public void chooseDeskSlotIndx(EGameType gametype, int r)//r区分一个座位的上场模式
        {

            if (gametype == EGameType.GameType_InstantPvP)
            {
                if (r == 0)
                {
                    this.mSlotIdx = localSlotIndx;
                }
                else
                {
                    this.mSlotIdx = enemySlotIndx;
                }

            }
            else
            {
                this.mSlotIdx = localSlotIndx;
            }
        }

    }
}

/*
 * Stage for the enemy's turn. On activation it logs its type name and sets EnjoyMgr's current
 * account to the passed ID; deactivation does nothing.
 */
using UnityEngine;
using System.Collections.Generic;

namespace Game
{
    public class StageEnemyTurn : StageBase
    {
        public long mAccountID;

        // Use this for initialization
        void Start()
        {

        }

        // Update is called once per frame
        void Update()
        {

        }

        public override void OnActive(long mAccountID, List<GameCardObj> gameCards = null, List<PlayAction> playactions=null)
        {
            GameTool.Log("OnActive:" + GetType().Name);
            //在进入stage时更新当前账号
            EnjoyMgr.mInstance.mCurAccount = mAccountID;
        }

        public override void OnDiactive()
        {

        }
    }
}

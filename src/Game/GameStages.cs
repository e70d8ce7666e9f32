/*
 * Switches between stage objects. SetStage deactivates the current stage, then activates the stage
 * indexed by the new EGameStage and hands it the account, cards and actions.
 */
using UnityEngine;
using System.Collections.Generic;

namespace Game
{
    public class GameStages : MonoBehaviour
    {
        [HideInInspector]
        public EGameStage mCurStage { get; protected set; }

        public StageBase[] stages;

        // Use this for initialization
        void Start()
        {
            foreach (StageBase i in stages)
            {
                i.gameObject.SetActive(false);
            }
        }

        public void DisableAll()
        {
            foreach (StageBase i in stages)
            {
                i.gameObject.SetActive(false);
            }
        }

        /// <summary>
        /// stages must be ordered by EGameStage value. mCurStage starts at the enum default, so the
        /// first call deactivates stages[0].
        /// </summary>
        public void SetStage(EGameStage stage, long mAccountID, List<GameCardObj> gameCards,List<PlayAction> playactions)
        {
            stages[(int)mCurStage].OnDiactive();
            stages[(int)mCurStage].gameObject.SetActive(false);
            mCurStage = stage;
            stages[(int)mCurStage].gameObject.SetActive(true);
            stages[(int)mCurStage].OnActive(mAccountID, gameCards, playactions);
        }
    }
}

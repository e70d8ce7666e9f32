/*
 * Base for game stages: GameStages calls OnActive on entry and OnDiactive on exit.
 */
using UnityEngine;
using System.Collections.Generic;

namespace Game
{
    public abstract class StageBase : MonoBehaviour
    {
        public EGameStage stage;
        public abstract void OnActive(long mAccountID, List<GameCardObj> gameCards,List<PlayAction> playactions);
        public abstract void OnDiactive();
    }
}

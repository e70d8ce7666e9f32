using UnityEngine;

namespace Game
{
    /// <summary>
    /// The Game state object. While it is active the match is running: the battle's net interface
    /// reports its stage changes to the stages.
    /// </summary>
    public class GS_Game : GameState
    {
        public static GS_Game mInstance;
        public GameStages stages;

        void Awake()
        {
            mInstance = this;
        }

        void OnEnable()
        {
            gameState = EGameState.Game;
            GameLogic.mInstance.netInterface.OnChangeStage = stages.SetStage;
        }
    }
}

/*
 * Sends a heartbeat request to the game server about every three seconds. It does this only while
 * isrun is set and the game type is instant PvP.
 */
using UnityEngine;
using ClientNetMsg;

namespace Game
{
    public class GameHeartBeat : MonoBehaviour
    {
        public static GameHeartBeat mInstance;
        private float times =3;
        public bool isrun =true;
    void Awake()
    {
					mInstance = this;
					isrun = true;
    }
        // Update is called once per frame
        void Update()
        {
            if (isrun && GameLogic.mInstance.gametype == EGameType.GameType_InstantPvP)
            {
                times -= Time.deltaTime;
                if (times <= 0)
                {
                    // Send errors are swallowed so the timer still resets and the next beat
                    // follows.
                    try
                    {
                        MsgGameServerHeartBeatRequest mHeart = new MsgGameServerHeartBeatRequest();
                        ServerDataHandler.instance.SendMsg(mHeart, false, true, true, 0);
                    }
                    catch { }
                    times = 3f;
                }
            }
        }
    }

}

using UnityEngine;

namespace Game
{
    /// <summary>
    /// Only the latest instance to run Awake is reachable through mInstance.
    /// </summary>
    public class GameNpc : MonoBehaviour
    {
        public static GameNpc mInstance;

        public GameObject Npc;//the prefabs of npc

        public string NpcName;

        private void Awake()
        {
            mInstance = this;
        }

        // Update is called once per frame
        void Update()
        {

        }

        //control the animation of npc
        public void NpcPlay(string Name)
        {
            // Name must be a state in the NPC's Animator.
            Npc.GetComponent<Animator>().Play(Name);
        }
    }
}

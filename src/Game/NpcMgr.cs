/*
 * Deactivates NPCs in a fixed list that share a name with a given NPC.
 */
using System.Collections.Generic;
using UnityEngine;


namespace Game
{
    public class NpcMgr : MonoBehaviour
    {     
        public List<GameObject> NpcList;

        public void UpdateNpc(GameObject Npc)
        {
            foreach(GameObject temp in NpcList)
            {
                // Every entry with a matching NpcName is deactivated, including Npc itself if it
                // is in the list.
                if(temp.GetComponent<GameNpc>().NpcName== Npc.GetComponent<GameNpc>().NpcName)
                {
                    temp.SetActive(false);
                }
            }
        }


    }
}

/*
 * Shares one static instance that holds flags and six card ID lists, split by local or enemy side
 * and by soldier, skill or drug kind.
 */
using UnityEngine;
using System.Collections.Generic;

namespace Game
{
    public class Control : MonoBehaviour
    {
        public static Control mInstance;
        public bool IsConnectUI;
        public bool isPlane;
        public GameObject staticmgr;

        public List<int> LocalSoliderCard;
        public List<int> LocalSkillCard;
        public List<int> LocalDrugCard;
        public List<int> EnemySoliderCard;
        public List<int> EnemySkillCard;
        public List<int> EnemyDrugCard;


        void Awake()
        {
            mInstance = this;
            // With IsConnectUI set, staticmgr is switched off as soon as this object wakes.
            if (IsConnectUI == true)
            {
                staticmgr.SetActive(false);
            }
        }
    }
}

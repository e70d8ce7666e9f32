/*
 * Sets a localized tip once in Awake, and on every enable in standard PvP hides the diamond icon
 * and moves the result text to textpos.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Game
{
    public class Resultbg : MonoBehaviour
    {
        public GameObject Diamond;
        public GameObject Retext;
        public Transform textpos;
        public GameObject TipText;
        void Awake()
        {
            if (TipText != null)
            {
                TipText.GetComponent<Text>().text = StrMgr.Get(256);
            }
        }
        void OnEnable()
        {
            if (GameLogic.mInstance.gametype == EGameType.GameType_Pvp)
            {
                if (Diamond != null)
                {
                    Diamond.SetActive(false);
                }
                // Copies the world position, so Retext lands on textpos whatever their parents
                // are.
                Retext.transform.position = textpos.position;
            }
        }
    }
}

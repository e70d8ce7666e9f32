/*
 * Plays the Fail animation and, one second later, allows the back button through BtnMgr.
 */
using UnityEngine;
namespace Game
{
    public class PveFailLayer : MonoBehaviour
    {
        public void ShowGameResult()
        {
            gameObject.GetComponent<Animator>().Play("Fail");
            Invoke("Iscanback", 1);
        }

        public void Iscanback()
        {
            BtnMgr.mInstance.isCanBack = true;
        }
    }
}

/*
 * Shows an opponent-loading panel. Its text, taken from StrMgr entry 1300 in Awake, gains one dot
 * every 0.2 seconds. The coroutine keeps going while indx is not negative, and hide sets it to -1,
 * which ends the loop at its next step.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

namespace Game
{
    public class EnemyLoading : MonoBehaviour
    {
        public static EnemyLoading mInstance;

        public GameObject enemyload;

        public GameObject loadtext;

        int indx = 0;

        string str = "对方正在加载中";

        string strr = string.Empty;

        void Awake()
        {
            mInstance = this;

            str = StrMgr.Get(1300);
        }

        public void ShowLoad()
        {
            enemyload.SetActive(true);

            StartCoroutine(show());
        }

        public void hide()
        {
            enemyload.SetActive(false);
            indx = -1;
        }

        public IEnumerator show()
        {
            while (indx >= 0)
            {
                if (indx == 0)
                {
                    strr = str;
                }
                indx++;
                strr += ".";
                loadtext.GetComponent<Text>().text = strr;
                // indx values 1 to 5 give one to five dots. After the fifth, indx resets to 0, so
                // the next step starts again from the bare text.
                if (indx > 4)
                {
                    indx = 0;
                }

                yield return new WaitForSeconds(0.2f);
            }



        }
    }
}

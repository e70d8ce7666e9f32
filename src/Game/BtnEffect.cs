/*
 * Runs a 30-second turn countdown for one account. playBtnEffect shows one of two text objects,
 * picked by whether the account is the local player's, and starts the timer. Update counts the
 * timer down each frame and writes whole seconds, rounded up, to the text. In the last five
 * seconds the text goes back to full alpha whenever the whole-second value changes, and fades
 * slightly in between. When time runs out the text is hidden, and the turn is ended only if the
 * counting account is the local player; BtnEffectStop cancels without ending the turn.
 */
using UnityEngine.UI;
using UnityEngine;

namespace Game
{
    public class BtnEffect : MonoBehaviour
    {
        public GameObject mCountDownTextNormal;
        public GameObject mCountDownTextHong;

        GameObject mCountDownText;
        public long mCurAccoutID;
        public float mCountDownNum = 0;
        public bool isRun = false;
        /// <summary>
        /// Whole-second value last seen in the final five seconds. Zero also counts as unset, so
        /// during the last second the reset branch runs on every frame.
        /// </summary>
        private int times = 0;
        float alpha;

        public void playBtnEffect(long AccountID)
        {
            mCountDownText = null;
           
            if (AccountID == GameLogic.mInstance.localPlayerinfo.mAccountID)
            {
                mCountDownText = mCountDownTextNormal;
            }
            else
            {
                mCountDownText = mCountDownTextHong;
            }
             mCountDownText.SetActive(true);
             isRun = true;
            mCountDownNum = 30;
            mCurAccoutID = AccountID;
        }

        public void BtnEffectStop()
        {
            if (mCountDownText != null)
            {
                mCountDownText.SetActive(false);
            }

            mCountDownNum = 0;
            isRun = false;
        }

        private void Update()
        {
            if (isRun)
            {
                if (mCountDownNum > 0)
                {
                    mCountDownNum -= Time.deltaTime;
                    // Shows the rounded-up remainder: with 29.4 seconds left, (int)29.4 + 1 gives
                    // 30; with 0.3 left it gives 1.
                    int aa = (int)mCountDownNum + 1; ;
                    mCountDownText.GetComponent<Text>().text = aa.ToString();
                    if (mCountDownNum <= 5)
                    {
                        if (times == 0 || times != (int)mCountDownNum)
                        {
                            times = (int)mCountDownNum;
                            alpha = 255;
                            mCountDownText.GetComponent<Text>().color = new Color(1, 1, 1, 1);
                        }
                        else
                        {
                            // Scales a 0-255 alpha to Color's 0-1 range: at deltaTime 0.0167 this
                            // is (255 - 0.33) / 255, about 0.9987.
                            float fadeAlpha = (alpha - Time.deltaTime * 20) / 255;
                            mCountDownText.GetComponent<Text>().color = new Color(1, 1, 1, fadeAlpha);
                        }
                    }
                }
                else
                {
                     mCountDownText.SetActive(false);
                     isRun = false;
                    times = 0;
                    // Only the local player's own countdown ends the turn through StagePlaceCard.
                    if (mCurAccoutID == GameLogic.mInstance.localPlayerinfo.mAccountID)
                    {
                        StagePlaceCard.mInstance.Endturn();
                    }

                }

            }
        }
    }
}

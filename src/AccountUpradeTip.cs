/*
 * Shows a level-up tip: RenderSelf reveals the given background and fills two text children with
 * the previous and current account levels, and ClickCloseBtn hides both the background and the
 * tip.
 */
using UnityEngine;
using UnityEngine.UI;

public class AccountUpradeTip : MonoBehaviour
{
    private GameObject mBackgroud;
    void Start ()
    {
		
    }

	void Update () {
		
	}

    public void RenderSelf(GameObject bg)
    {
        mBackgroud = bg;
        mBackgroud.SetActive(true);
        transform.GetChild(3).GetComponent<Text>().text = PlayerMgr.GetInstance().mLocalPlayer.mTmpOldLevel.ToString();
        transform.GetChild(5).GetComponent<Text>().text = PlayerMgr.GetInstance().mLocalPlayer.GetAccount().mAccountLevel.ToString();
        // Clears the stored previous level once it has been copied into the text.
        PlayerMgr.GetInstance().mLocalPlayer.mTmpOldLevel = 0;
    }

    public void ClickCloseBtn()
    {
        mBackgroud.SetActive(false);
        gameObject.SetActive(false);
    }
}

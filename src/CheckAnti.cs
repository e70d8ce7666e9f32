/*
 * Shows an icon for the local player's account play-time restriction level and keeps a tip panel
 * open while the icon is pressed. The level is read each time the object is enabled, or whenever
 * other code calls CheckAntiStateShowTip again, and nothing is read until the player manager, the
 * local player and the account all exist.
 */
using UnityEngine;
using System.Collections.Generic;
using DevelopEngine;
using UnityEngine.UI;
using GlobalDefine;
public class CheckAnti : MonoSingleton<CheckAnti>
{

    /// <summary>
    /// Index 0 is the Half sprite and index 1 the Zero sprite, so the list needs at least two
    /// entries.
    /// </summary>
    public List<Sprite> mSprite_AntiState;

    public GameObject mAntiTip;
    // Use this for initialization
    void Awake()
    {
        CreateInstance();
    }
    void OnEnable()
    {
        CheckAntiStateShowTip();
    }
    public void CheckAntiStateShowTip()
    {
        if (PlayerMgr.GetInstance() == null || PlayerMgr.GetInstance().mLocalPlayer == null || PlayerMgr.GetInstance().mLocalPlayer.GetAccount() == null)
        {
            return;
        }
        switch (PlayerMgr.GetInstance().mLocalPlayer.GetAccount().mFangChenMi)
        {
            case EFangChenMi.Normal:
                // Normal only hides the icon; the sprite and the tip text keep their last values.
                GetComponent<Image>().enabled = false;
                break;
            case EFangChenMi.Half:
                GetComponent<Image>().enabled = true;
                GetComponent<Image>().sprite = mSprite_AntiState[0];
                // The tip's first child must carry a Text component, whose message is replaced for
                // each restricted level.
                mAntiTip.transform.GetChild(0).GetComponent<Text>().text = "您已处于防沉迷状态，\r\n收益减半";
                break;
            case EFangChenMi.Zero:
                GetComponent<Image>().enabled = true;
                GetComponent<Image>().sprite = mSprite_AntiState[1];
                mAntiTip.transform.GetChild(0).GetComponent<Text>().text = "您已处于防沉迷状态，\r\n收益为零";
                break;
        }
    }

    /// <summary>
    /// Mouse events need a collider on this object; the tip stays visible only while the button is
    /// held down.
    /// </summary>
    void OnMouseDown()
    {
        mAntiTip.SetActive(true);
    }
    void OnMouseUp()
    {
        mAntiTip.SetActive(false);
    }
}

/*
 * Shows transient and modal tips on this object's canvas. Show clones a text prefab, and Update
 * adds frame time until ShowPause destroys the clone, so only one timed tip exists at once.
 * Consume, main-task and confirm panels are opened by Show methods and closed by button handlers.
 * The consume panel stores a callback that runs on confirm. Contribution changes spawn a clone
 * that iTween moves and then destroys through a named callback, while the loading backdrop appears
 * at full alpha and is faded out by a coroutine.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class ShowTip : MonoBehaviour
{
    /// <summary>
    /// Set in Awake, so other scripts and CantBuyTip reach the most recently awoken instance
    /// through this field.
    /// </summary>
    public static ShowTip mInstance;

    public GameObject mTipText;

    private bool mShowFlag;

    private GameObject textObj;

    /// <summary>
    /// Seconds since the current timed tip appeared; ShowStart resets it to zero.
    /// </summary>
    private float mTimeDelta;

    /// <summary>
    /// Default duration in seconds, used as the default value of Show's showTime parameter.
    /// </summary>
    private const float mShowTime = 1f;

    private float mCustomShowTime;

    public GameObject tipBg;

    /// <summary>
    /// Stored by ShowConsumeTip and run by ClickConsumeSure; each new consume tip replaces it.
    /// </summary>
    private TipCallback tipCallback;

    public GameObject consumeTip;

    public GameObject mainTaskChangeTip;

    public GameObject contributeChangePrefab;

    public Transform contributeChangeTipPos;

    public GameObject mConfirmTip;

    public GameObject mLoadUserInfoBG;

    // Use this for initialization
    void Awake ()
    {
        mInstance = this;

        // Runs once at startup and needs mLoadUserInfoBG assigned with a Text on its first child.
        mLoadUserInfoBG.transform.GetChild(0).GetComponent<Text>().text = StrMgr.Get(206);
    }

    void Start ()
    {
    }

    // Update is called once per frame
    void Update ()
    {
        if (mShowFlag)
        {
            ShowStage();
        }

    }

    public void Show(string tip = "Welcome to our GameWorld!", float showTime = mShowTime)
    {
        // While a timed tip is on screen, the new text is dropped rather than queued.
        if (mShowFlag) return;

        textObj = Instantiate(mTipText) as GameObject;
        Transform textTransform = textObj.transform;
        textTransform.SetParent(transform);
        textTransform.localPosition = new Vector2(0, 160);
        textTransform.localScale = new Vector3(1, 1, 1);
        // In VR mode the clone's local rotation is zeroed so it matches this canvas.
        if (MenuMgr.instance.isVRFlagf)
            textTransform.localRotation = Quaternion.Euler(Vector3.zero);

        textTransform.GetChild(0).GetComponent<Text>().text = tip;
        if (MenuMgr.instance.isVRFlagf)
            textTransform.localRotation = Quaternion.Euler(Vector3.zero);

        mCustomShowTime = showTime;
        // Update only starts counting after this sets mShowFlag.
        ShowStart();
    }

    void ShowStart()
    {
        mShowFlag = true;
        mTimeDelta = 0;
    }

    void ShowStage()
    {
        mTimeDelta += Time.deltaTime;
        // With showTime 1 at 60 fps the tip is destroyed after about 60 frames; with 0 it goes on
        // the next Update.
        if (mTimeDelta >= mCustomShowTime)
            ShowPause();
    }

    void ShowPause()
    {
        mShowFlag = false;
        Destroy(textObj);
    }

    /// <summary>
    /// 在屏幕上进行特效表现
    /// </summary>
    /// <param name="effect">特效预制</param>
    /// <param name="screenPos">屏幕坐标</param>
    public void ShowTopEffect(GameObject effect, Vector3 screenPos)
    {
        // ScreenToWorldPoint takes z as distance from the camera, so this puts the effect on the
        // canvas plane.
        screenPos.z = GetComponent<Canvas>().planeDistance;

        // Moves the effect and all its children to the MostTopUI layer so it draws above other UI.
        UIUtil.GetInstance().TraverseObjAllChildernAndSetUILayer(effect, "MostTopUI");

        effect.transform.SetParent(transform);

        effect.transform.position = GetComponent<Canvas>().worldCamera.ScreenToWorldPoint(screenPos);
    }

    public void ShowConsumeTip(string tip,TipCallback callback)
    {
        this.tipCallback = callback;
        consumeTip.SetActive(true);
        consumeTip.transform.GetChild(1).GetChild(0).GetComponent<Text>().text = tip;
    }

    public void ClickConsumeSure()
    {
        BgmCtrl.instance.effectCtrl.PlayEffect("commonClick", false, 1);
        consumeTip.SetActive(false);
        // The panel is hidden before the callback runs, so the callback may open another tip.
        tipCallback();
    }
    public void ClickConsumeCancel()
    {
        BgmCtrl.instance.effectCtrl.PlayEffect("commonClick", false, 1);
        consumeTip.SetActive(false);
    }

    public void ShowMainTaskChangeTip(string taskTip)
    {
        tipBg.SetActive(true);
        mainTaskChangeTip.SetActive(true);
        mainTaskChangeTip.transform.GetChild(0).GetChild(0).GetComponent<Text>().text = taskTip;
    }
    public void ClickCloseMainTaskChangeTip()
    {
        BgmCtrl.instance.effectCtrl.PlayEffect("commonClick", false, 1);
        tipBg.SetActive(false);
        mainTaskChangeTip.SetActive(false);
    }

    public void ShowContributeValueChangeTip(int num)
    {
        GameObject clone = (GameObject)Instantiate(contributeChangePrefab);
        Transform cloneTran = clone.transform;
        cloneTran.SetParent(contributeChangeTipPos);
        cloneTran.localPosition = new Vector3(0,0,0);
        cloneTran.localScale = new Vector3(1, 1, 1);

        GameObject tipObj = cloneTran.GetChild(0).gameObject;
        // The target is read in world space from the clone's second child before the tween moves
        // the first child.
        Vector3 endPos = cloneTran.GetChild(1).position;

        //设置文本
        tipObj.transform.GetChild(0).GetComponent<Text>().text = num.ToString();

        Hashtable ht = new Hashtable();
        ht.Add("position", endPos);
        ht.Add("time", 3f);
        // iTween calls ContributeChangeTipEnd by name on this object and passes the whole clone,
        // so renaming that method stops the cleanup.
        ht.Add("oncompletetarget", gameObject);
        ht.Add("oncomplete", "ContributeChangeTipEnd");
        ht.Add("oncompleteparams", clone);
        ht.Add("easetype", iTween.EaseType.easeInOutQuad);
        iTween.MoveTo(tipObj, ht);
    }

    void ContributeChangeTipEnd(object param)
    {
        GameObject go = param as GameObject;
        Destroy(go);
    }


    /// <summary>
    /// msg is not read. The text depends on UIShop's current buy type, and any other type shows
    /// nothing.
    /// </summary>
    public void CantBuyTip(BaseCommon.MsgBase msg)
    {
        switch (UIShop.Instance.buyType)
        {
            case BuyType.Coin:
                mInstance.Show(StrMgr.Get(791));
                break;
            case BuyType.Diamond:
                mInstance.Show(StrMgr.Get(792));
                break;
        }
    }

    public void ClickConfirmTipButton()
    {
        mConfirmTip.SetActive(false);
        // Clears the text so a stale message does not flash on the next open.
        mConfirmTip.transform.GetChild(1).GetComponent<Text>().text = string.Empty;
    }

    public void ShowConfirmTip(string str)
    {
        mConfirmTip.SetActive(true);
        mConfirmTip.transform.GetChild(1).GetComponent<Text>().text = str;
    }

    /// <summary>
    /// 获取玩家信息过程需要遮盾背板
    /// </summary>
    public void ShowLoadUserInfoBG(bool turn)
    {
        if (turn)
        {
            mLoadUserInfoBG.SetActive(turn);
            mLoadUserInfoBG.GetComponent<CanvasRenderer>().SetAlpha(1f);
            mLoadUserInfoBG.transform.GetChild(0).GetComponent<CanvasRenderer>().SetAlpha(1f);
        }
        else
        {
            // Hiding waits for the fade; the backdrop stays active until the coroutine ends.
            StartCoroutine(SetBGAlpha());
        }
    }

    IEnumerator SetBGAlpha()
    {
        float time = 0;
        CanvasRenderer cr = mLoadUserInfoBG.GetComponent<CanvasRenderer>();
        CanvasRenderer crText = mLoadUserInfoBG.transform.GetChild(0).GetComponent<CanvasRenderer>();
        float alpha = cr.GetAlpha();
        // Holds full opacity for about one second in 0.1 s steps before fading.
        while (time < 1f)
        {
            yield return new WaitForSeconds(0.1f);
            time += 0.1f;
        }

        // Alpha drops by 0.3 every 0.1 s. From 1 it goes 0.7, 0.4, 0.1 and then -0.2, so there are
        // four steps before the object is deactivated.
        while (alpha > 0)
        {
            yield return new WaitForSeconds(0.1f);
            if (alpha > 0)
            {
                alpha -= 0.3f;
                cr.SetAlpha(alpha);
                crText.SetAlpha(alpha);
            }
        }
        mLoadUserInfoBG.SetActive(false);
    }
}

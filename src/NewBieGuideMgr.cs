/*
 * Runs a step-by-step tutorial that highlights scene objects one at a time. GuideList loads every
 * config entry for a group, finds each entry's target by name and shows the first. Each step
 * clones its target under mGuideBack with a pointing arrow and a talk text, and clicking the clone
 * calls GuideNext, which clears the clones and shows the following step. mCnt counts the steps
 * already advanced; after the last one the blocking background is switched off and hidden two
 * seconds later. Other public methods forward tutorial clicks to other UI screens.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class NewBieGuideMgr : MonoBehaviour
{
    public static NewBieGuideMgr mInstance = null;


    /// <summary>
    /// Every target ever found by GuideList; each is added once and never removed.
    /// </summary>
    public List<GameObject> goList;

    public int mCnt;

    public GameObject mBackBuff;

    public Transform mGuideBack;

    public GameObject mGuideBackGround;
    public GameObject mGuideBackGround1;
    public Transform mParentNode;

    public GameObject mArrow;
    public GameObject mArrow1;
    public GameObject mArrow2;
    public GameObject mArrowNew;

    /// <summary>
    /// Entries of the current group, in the order the config map's keys enumerate, paired index by
    /// index with bufList.
    /// </summary>
    public List<NewBieGuideData> mGuideList = new List<NewBieGuideData>();

    public GameObject[] D3Buttons;
    public GameObject[] D3TalkRoot;
    public GameObject D3TalkFrame;
    public GameObject rootBuf;
    public GameObject arrowBuf;
    public GameObject D3TalkFrameBuf;
    public GameObject backMenu;

    public List<GameObject> bufList = new List<GameObject>();

    public NewBieGuideData mCurrentState = new NewBieGuideData();

    public bool isGuideChapter;

    public int GuideID;

    public GameObject mHeroCard;
    public GameObject mSkillCard;
    public GameObject mLogin;

    public Text mGuideMoveText;

    void Awake()
    {
        mInstance = this;
    }
    void Start()
    {
        mGuideMoveText.text = StrMgr.Get(1095);

    }
    void OnEnable()
    {
    }
    public void Init()
    {

    }

    /// <summary>
    /// Shows or hides the second background only while the local player's guide ID is 3; otherwise
    /// does nothing.
    /// </summary>
    public void GuideMoveBack(bool tag) 
    {
        if (PlayerMgr.GetInstance().mLocalPlayer.mGuideID == 3)
        {
            mGuideBackGround1.SetActive(tag);
        }

    }


    public void GuideActive()
    {

    }
    void Update()
    {

    }

    /// <summary>
    /// Resets the step state, so calling it again restarts from the first step. It expects at least
    /// one entry with this group ID, because the first is highlighted at once; a target that is not
    /// found is stored as null.
    /// </summary>
    public void GuideList(int GroupID)
    {
        mGuideList.Clear();
        bufList.Clear();
        mCnt = 0;
        GameObject objBuf = null;
        foreach (int skey in StaticDataMgr.mInstance.guiderConfigDataMap.Keys)
        {
            if(StaticDataMgr.mInstance.guiderConfigDataMap[skey].mGroupID == GroupID)
	            mGuideList.Add(StaticDataMgr.mInstance.guiderConfigDataMap[skey]);
        }
        for (int i = 0; i < mGuideList.Count; i++)
        {
            objBuf = null;
            mCurrentState = mGuideList[i];
            objBuf = FinObj(mCurrentState.mFinishParam);
            bufList.Add(objBuf);
            if (!goList.Contains(objBuf))
                goList.Add(objBuf);
        }
        ObjHightLight(bufList[0], mGuideList[0]);
    }
    public void GuideNext()
    {
        Transform[] g = mGuideBack.GetComponentsInChildren<Transform>();
        // Starts at 1 because the array's first entry is mGuideBack itself; each child is stopped,
        // has DestoryObj called and is moved far off-screen.
        for (int i = 1; i < g.Length; i++)
        {
            if (g[i].gameObject.GetComponent<ButtonFollowes>() != null)
            {
                g[i].gameObject.GetComponent<ButtonFollowes>().isMove = false;
                g[i].gameObject.GetComponent<ButtonFollowes>().DestoryObj();
            }
            g[i].position = new Vector3(10000, 100000, 10000);
        }
        // With three steps, GuideList shows step 0. The first click shows step 1 and sets mCnt to
        // 1, and the second shows step 2. The third disables input on the background, schedules
        // its hiding and leaves mCnt at 3; after that, clicks only clear the children.
        if (mCnt < mGuideList.Count)
        {

            if (mCnt < mGuideList.Count - 1)
            {
                ObjHightLight(bufList[mCnt + 1], mGuideList[mCnt + 1]);
            }

            if (mCnt == mGuideList.Count - 1)
            {
                Invoke("GuideBackUnEnable", 2);
                mGuideBackGround.GetComponent<BoxCollider>().enabled = false;
                mGuideBackGround.GetComponent<GraphicRaycaster>().enabled = false;
            }
            mCnt++;
        }

    }
    public void GuideBackUnEnable()
    {
        if (mGuideBackGround != null)
        {
            mGuideBackGround.SetActive(false);
        }
    }
    /// <summary>
    /// Reactivates the background together with its collider and raycaster, which the last step
    /// turns off.
    /// </summary>
    public void ObjHightLight(GameObject obj, NewBieGuideData data)
    {
        mGuideBackGround.SetActive(true);
        mGuideBackGround.GetComponent<BoxCollider>().enabled = true;
        mGuideBackGround.GetComponent<GraphicRaycaster>().enabled = true;
        ObjHightLightNew(obj, data);
    }
    public void ObjHightLightNew(GameObject obj, NewBieGuideData data) 
    {

        // The clone, not the original, receives the click that advances the guide; ButtonFollowes
        // is added if missing and told to follow the original.
        GameObject objBuf = Instantiate(obj) as GameObject;
        objBuf.transform.parent = mGuideBack.transform;
        EventTriggerListener.GetListener(objBuf).onPointerClick += (go) => { GuideNext(); };
       
        if (objBuf.GetComponent<ButtonFollowes>() == null)
        {
            objBuf.AddComponent<ButtonFollowes>();
        }
        objBuf.transform.localScale = obj.transform.localScale;

        GameObject objBufArrow = Instantiate(mArrowNew) as GameObject; ;
        if (objBufArrow.GetComponent<ArrowMrg>() == null)
        {
            objBufArrow.AddComponent<ArrowMrg>();
        }
        objBufArrow.transform.parent = objBuf.transform.parent;
        objBufArrow.transform.localScale = new Vector3(1, 1, 1);

        objBuf.GetComponent<ButtonFollowes>().mDesObj = obj;
        objBuf.GetComponent<ButtonFollowes>().isMove = true;
        objBuf.GetComponent<ButtonFollowes>().mArrow = objBufArrow;
        // For this one clone name the arrow points at the clone's first child instead of the
        // clone.
        if (objBuf.name!= "GUIDESKILLFREE(Clone)")
        {
             objBufArrow.GetComponent<ArrowMrg>().mTargetObj = objBuf;
        }
        else
        {
            objBufArrow.GetComponent<ArrowMrg>().mTargetObj = objBuf.transform.GetChild(0).gameObject;
        }
        // The talk ID must parse as an integer or int.Parse throws; the clone's rect size is
        // passed along to size the frame.
        objBufArrow.GetComponent<ArrowMrg>().SetFrameSizeAndPos(data.mTriggerParam, StrMgr.Get(int.Parse(data.mTalkID)), objBuf.GetComponent<RectTransform>().rect.width, objBuf.GetComponent<RectTransform>().rect.height);
        // Clone and arrow appear after the step's mNextTime seconds, with the clone first moved
        // onto the original's position.
        StartCoroutine(ArrowShowDelay(objBufArrow, objBuf,obj, (float)data.mNextTime));

    }
    /// <summary>
    /// True only for guide group 0 or 1.
    /// </summary>
    public bool CanGuide()
    {
        if (PlayerMgr.GetInstance().mLocalPlayer.GetCurrentGuideGroupID() == 1
            || PlayerMgr.GetInstance().mLocalPlayer.GetCurrentGuideGroupID() == 0)
        {
            return true;
        }
        return false;
    }
    public void HeroGuideLevelUp() 
    {
        if (mHeroCard.transform.GetChild(0) != null)
        {
            mHeroCard.transform.GetChild(0).GetComponent<HeroUI.CardItem>().GuideLevelUpOnMouseUp();
        }
    }
    public void OnClickBackSwitchHero()
    {
        if(HeroChooseUI.HeroChoose.instance != null)
            HeroChooseUI.HeroChoose.instance.ClickBackBtn();

    }
    public void OnClickDisPlayHeros()
    {
        HeroUI.Hero.instance.DisplayCards();
    }
    public void HeroSkillGuideLevelUp()
    {
        if (mSkillCard.transform.GetChild(0) != null)
        {
            mSkillCard.transform.GetChild(0).GetComponent<SkillUI.Skill3dItem>().GuideLevelUpOnMouseUp();
        }
    }
    /// <summary>
    /// obj1 is the arrow, obj2 the clone and obj3 the original that the clone is placed over.
    /// </summary>
    IEnumerator ArrowShowDelay(GameObject obj1, GameObject obj2, GameObject obj3, float time)
    {
        yield return new WaitForSeconds(time);
        obj2.transform.position = obj3.transform.position;
        obj1.SetActive(true);
        obj2.SetActive(true);
    }
    /// <summary>
    /// Sizes the text at one font-size square per character, wrapping at eight. With font size 20
    /// and 20 characters, the text is 160 by 60 (20/8 + 1 = 3 rows), and the frame is 200 by 90
    /// after its 40 and 30 padding.
    /// </summary>
    public void SetTalkFrameSize(GameObject image, string talk, int type)
    {
        if (talk.Length <= 8)
        {
            (image.transform.FindChild("TalkFrame").GetComponent<Text>()).rectTransform.sizeDelta = new Vector2(image.transform.FindChild("TalkFrame").GetComponent<Text>().fontSize * talk.Length, image.transform.FindChild("TalkFrame").GetComponent<Text>().fontSize);
        }
        else
        {
            (image.transform.FindChild("TalkFrame").GetComponent<Text>()).rectTransform.sizeDelta = new Vector2(image.transform.FindChild("TalkFrame").GetComponent<Text>().fontSize * 8, image.transform.FindChild("TalkFrame").GetComponent<Text>().fontSize * (talk.Length / 8 + 1));
        }
        image.GetComponent<RectTransform>().sizeDelta = new Vector2(image.transform.FindChild("TalkFrame").GetComponent<Text>().rectTransform.rect.width + 40, image.transform.FindChild("TalkFrame").GetComponent<Text>().rectTransform.rect.height + 30);
        // Places the frame half its height plus 15 away from the parent's centre: types 1 and 5
        // below, 2 left, 3 right and 4 above. With a height of 90 the offset is 60. Horizontal
        // offsets also use the height, and any other type keeps the current position.
        switch (type)
        {
            case 1: image.transform.localPosition = new Vector3(0, -image.GetComponent<RectTransform>().rect.height / 2 - 15, 0);
                break;
            case 2: image.transform.localPosition = new Vector3(-image.GetComponent<RectTransform>().rect.height / 2 - 15, 0,  0);
                break;
            case 3: image.transform.localPosition = new Vector3(image.GetComponent<RectTransform>().rect.height / 2 + 15, 0,  0);
                break;
            case 4: image.transform.localPosition = new Vector3(0, image.GetComponent<RectTransform>().rect.height / 2 + 15,  0);
                break;
            case 5: image.transform.localPosition = new Vector3(0, -image.GetComponent<RectTransform>().rect.height / 2 - 15, 0);
                break;
        }
        image.transform.FindChild("TalkFrame").GetComponent<Text>().text = talk;

    }
    public GameObject FinObj(string go)
    {
        // Includes inactive objects and loaded assets, so a target need not be active in the
        // scene; returns the first name match found, or null if there is none.
        GameObject[] obj = (GameObject[])Resources.FindObjectsOfTypeAll(typeof(GameObject));
        foreach (GameObject gof in obj)
        {
            if (gof.name == go)
            {
                return gof;
            }
        }
        return null;
    }
    public GameObject FindGameUI(Transform canvas, string name)
    {
        // Unlike FinObj, this skips inactive children, and it also checks canvas itself.
        Transform[] chauto = canvas.GetComponentsInChildren<Transform>();
        foreach(Transform cha in chauto)
        {
            if (cha.name == name)
            { 
                return cha.gameObject;
            }
        }
        return null;
    }
    private void CurrentGuideTalkID(string itemID, string itemLV, string itemCnt, string talkID) 
    {
        string[] ID = itemID.Split('|');
        string[] LV = itemID.Split('|');
        string[] cnt = itemID.Split('|');
        int talkNum = int.Parse(talkID);
    }
    /// <summary>
    /// Also activates the button's parent so that a hidden container does not keep the button
    /// invisible.
    /// </summary>
    IEnumerator D3GuideDelay(GameObject button, GameObject arrow, double time)
    {
        yield return new WaitForSeconds((float)time);
        button.SetActive(true);
        arrow.SetActive(true);
        button.transform.parent.gameObject.SetActive(true);
    }
    public void SkipNewGuide()
    {
    }
    public void GuideGoToBigMap()
    {
        BarUI.GoToWorldMap.mInstance.GuideBigMapOnMouseUp();
    }
    public void GuideGoToFirstStage()
    {
        BarUI.ClickChapter.mInstance.GuideGotoFirstStage(1);
    }
    public void GuideGoToBooks()
    {
        BarUI.Bar.instance.ClickPanda();
    }
}

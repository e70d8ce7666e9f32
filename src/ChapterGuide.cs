/*
 * Runs the first-chapter guide steps on the world map: it blocks chapter clicks, shows guide
 * strings in talk frames and reveals guide roots in stages. Awake decides by stage and guide ID
 * whether to start, picks the opening string, and after two seconds unlocks the first chapter and
 * its root. OnEnable shows a separate step when the guide ID is 2. A stage click reaches GoNext
 * through the static mInstance, which swaps the first root for the second after half a second.
 * Text sizing waits a frame in a coroutine.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class ChapterGuide : MonoBehaviour {

    public GameObject mBack;
    public static ChapterGuide mInstance = null;
    public GameObject[] mChapters;
    public GameObject[] mArrowRoot;
    public GameObject[] mArrow;
    public GameObject[] mTalkFrame;
    public GameObject[] mRoot;

    public GameObject mCommond;
    public GameObject mCommond2;

    public GameObject mGuideBack;
    public GameObject mGuideBack2;

    void Awake()
    {
        // Returns on stages above 1, and on stage 1 unless the guide ID is 4.
        if (StageMgr.GetInstance().mCurStageID > 1)
            return;
        if (StageMgr.GetInstance().mCurStageID == 1 && PlayerMgr.GetInstance().mLocalPlayer.mGuideID != 4)
            return;
        // mInstance is set before the CanGuide check, so it is assigned even when no guide is
        // shown.
        mInstance = this;
        
        if (!NewBieGuideMgr.mInstance.CanGuide())
        {
            return;
        }
        mBack.SetActive(true);
        for (int i = 0; i < mChapters.Length; i++)
        {
            mChapters[i].GetComponent<BoxCollider>().enabled = false;
        }
        // The guide ID is read here before it is raised from 4 to 5 below. As a result, guide ID 4
        // gets string 1100 and other runs get 607.
        if (PlayerMgr.GetInstance().mLocalPlayer.mGuideID != 4)
        {
            mTalkFrame[0].GetComponent<Text>().text = StrMgr.Get(607);
            RectTextSize(mTalkFrame[0], StrMgr.Get(607));
        }
        else
        {
            mTalkFrame[0].GetComponent<Text>().text = StrMgr.Get(1100);
            RectTextSize(mTalkFrame[0], StrMgr.Get(1100));
        }

        // All chapter colliders stay off for two seconds; then only the first is re-enabled, along
        // with its root.
        StartCoroutine(D3ObjDelaty(mRoot[0], mChapters[0], 2));
        if (PlayerMgr.GetInstance().mLocalPlayer.mGuideID == 4)
            PlayerMgr.GetInstance().mLocalPlayer.mGuideID = 5;

    }

    void OnEnable()
    {
        // Guide ID 2 shows only mRoot[2] with string 627 and keeps every chapter collider off.
        if (PlayerMgr.GetInstance().mLocalPlayer.mGuideID == 2)
        {
            mGuideBack.SetActive(false);
         
            mBack.SetActive(true);
            for (int i = 0; i < mChapters.Length; i++)
            {
                mChapters[i].GetComponent<BoxCollider>().enabled = false;
            }
            for (int i = 0; i < mRoot.Length; i++)
            {
                if (i == 2)
                {
                    mRoot[i].SetActive(true);
                }
                else
                {
                    mRoot[i].SetActive(false);
                }
            }
            mTalkFrame[2].GetComponent<Text>().text = StrMgr.Get(627);
            RectTextSize(mTalkFrame[2], StrMgr.Get(627));
        }
    }
    // Use this for initialization
    void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    public void OnChoseStage()
    {
        if (UIUtil.IsPointerOverGameObject())
            return;

        BgmCtrl.instance.effectCtrl.PlayEffect("commonClick",false,1f);

        WorldMapUI.Chapter.instance.ClickStage(StageMgr.GetInstance().mCurStageID);
        // && binds tighter than ||, so GoNext runs on stage 0, or on stage 1 only when the guide
        // ID is 5. It is called through the static mInstance rather than this.
        if (StageMgr.GetInstance().mCurStageID == 0 || StageMgr.GetInstance().mCurStageID == 1 && PlayerMgr.GetInstance().mLocalPlayer.mGuideID == 5)
        {
            mInstance.GoNext();
        }
    }

    private void RectTextSize(GameObject obj, string str)
    {
        StartCoroutine(ArrPos(obj, str));
    }


    IEnumerator ArrPos(GameObject obj, string str)
    {
        // Sizes are set one frame after the caller assigns the text.
        yield return 0; 
        if (StrMgr.language == StrMgrLanguage.StrMgr_Chn)//判断语言
        {
            if (str.Length <= 8)
            {
                ((RectTransform)obj.transform).sizeDelta = new Vector2(obj.GetComponent<Text>().fontSize * str.Length, obj.GetComponent<Text>().fontSize);
            }
            else
            {
                ((RectTransform)obj.transform).sizeDelta = new Vector2(obj.GetComponent<Text>().fontSize * 8, obj.GetComponent<Text>().fontSize * (str.Length / 8 + 1));
            }

            // The parent is resized to the text plus 40 by 30 only when it has an Image component.
            if (obj.transform.parent.gameObject.GetComponent<Image>() != null)
            {
                ////////////////////////////////////talkframe
                ((RectTransform)obj.transform.parent.gameObject.transform).sizeDelta = new Vector2(((RectTransform)obj.transform).rect.width + 40, ((RectTransform)obj.transform).rect.height + 30);
            }
        }
        else
        {
            if (obj.transform.parent.gameObject.GetComponent<Image>() != null)
            {
                ////////////////////////////////////talkframe
                ((RectTransform)obj.transform.parent.gameObject.transform).sizeDelta = new Vector2(((RectTransform)obj.transform).rect.width + 40, ((RectTransform)obj.transform).rect.height + 30);
            }
        }
    }

    IEnumerator D3ObjDelaty(GameObject go, GameObject go1 ,float time)
    {
        yield return new WaitForSeconds(time);
        go1.GetComponent<BoxCollider>().enabled = true;
        go.SetActive(true);
    }
    //进入二章
    public void GoNext()
    {
        
        // Proceeds when the current guide group is 0 or 1, or on stage 1 with guide ID 5.
        if (PlayerMgr.GetInstance().mLocalPlayer.GetCurrentGuideGroupID() == 1 || PlayerMgr.GetInstance().mLocalPlayer.GetCurrentGuideGroupID() == 0 || StageMgr.GetInstance().mCurStageID == 1 && PlayerMgr.GetInstance().mLocalPlayer.mGuideID == 5)
        {
            mRoot[0].SetActive(false);
            StartCoroutine(D3ObjDelatyNext());

        }
    }

    IEnumerator D3ObjDelatyNext()
    {
        yield return new WaitForSeconds(0.5f);
            mRoot[1].SetActive(true);
            // Both the second root and mCommond2 are moved onto mCommond's position before the
            // text is sized.
            mRoot[1].transform.position = mCommond.transform.position;
            mCommond2.transform.position = mCommond.transform.position;   
            mTalkFrame[1].GetComponent<Text>().text = StrMgr.Get(608);
        RectTextSize(mTalkFrame[1], StrMgr.Get(608));
    }
}

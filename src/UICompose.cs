/*
 * Lists every drug recipe as a card in a two-row strip that pages sideways. Awake builds the list
 * once, sorted by ID, with each card carrying a ComposeItems whose click reaches ShowComposeDetail
 * and so the detail panel. ClickLeft and ClickRight move the content to page positions computed in
 * CreateAllDrugCards, 780 units apart, one animation at a time through mHandler.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using Game;
using DevelopEngine;


public class UICompose : MonoSingleton<UICompose>, IUIBase
{
    /// <summary>
    /// Local position of the content for each page; index 0 is page 1.
    /// </summary>
    List<Vector3>   mContentPos = new List<Vector3>();
    /// <summary>
    /// Current page, counted from 1.
    /// </summary>
    int             mPageTag = 1;

    public Text mTitle;
    public Text mTitle_Compose;

    public GameObject mPrefab_DrugCard;    
    public Transform mContent;
    
    public ComposeDetailItems mDetailItems;
    public GameObject mCompose;

    int mMaxPageTag;
    IEnumerator mHandler;

	void Awake()
	{
		CreateInstance();
        Init();
        mTitle.text = StrMgr.Get("ComposeTitle");
        mTitle_Compose.text = StrMgr.Get("ComposeWord");
	}

    public GameObject GetCanvasObj()
    {
        return null;
    }

    public void OnQuit()
    {
    }

    public void OnRestart(int tabIndex = 0, UIID fromUI = UIID.EMPTY, int fromTabIndex = 0)
    {
    }

    void Init()
    {
        GameStatistics.mInstance.VisitInterface(EGameInterface.Synthesis);
        CreateAllDrugCards();
    }

    void CreateAllDrugCards()
    {
        if (mContent.childCount != 0)
            UIUtil.ClearAllChildren(mContent);

        List<DrugConfigData> configdatas = new List<DrugConfigData>();

        foreach (var item in StaticDataMgr.mInstance.drugConfigDataMap.Values)
        {
            configdatas.Add(item);
        }

        // Sorts recipes by ascending mID.
        configdatas.Sort((DrugConfigData right, DrugConfigData left) =>
        {
            if (right.mID < left.mID)
                return -1;
            else if (right.mID == left.mID)
                return 0;
            else
                return 1;
        });

        // Pages = ceil(columns / 5), where columns = ceil(count / 2). For 23 drugs: 12 columns, 12
        // % 5 = 2, so 12 / 5 + 1 = 3 pages.
        mMaxPageTag = Mathf.CeilToInt((float)configdatas.Count / 2) % 5 == 0 ? Mathf.CeilToInt((float)configdatas.Count / 2) / 5 : Mathf.CeilToInt((float)configdatas.Count / 2) / 5 + 1;

        mContentPos.Clear();

        for (int i = 0; i < mMaxPageTag; i++)
            mContentPos.Add(new Vector3(mContent.localPosition.x - 780 * i, mContent.localPosition.y, mContent.localPosition.z));

        // Content width is (150 + 5) * columns - 5; for 12 columns that is 1855.
        CauculateContentSize(mContent.GetComponent<RectTransform>(), 150, 5, configdatas.Count);

        for (int i = 0; i < configdatas.Count; i++)
        {
            // Empty slots are created first so each card can be placed into a chosen slot.
            GameObject Tmp = new GameObject();
            Tmp.AddComponent<RectTransform>();
            Tmp.transform.SetParent(mContent);
            Tmp.transform.localPosition = Vector3.zero;
            Tmp.transform.localScale = new Vector3(1, 1, 1);
        }

        for (int i = 0; i < configdatas.Count; i++)
        {
            int index = 0;
            // Even-indexed recipes fill the first ceil(count / 2) slots and odd ones the rest. For
            // 5 recipes, 0, 2 and 4 go to slots 0, 1 and 2, and 1 and 3 go to slots 3 and 4.
            if (i % 2 == 0)
                index = i / 2;
            else
                index = Mathf.CeilToInt((float)configdatas.Count / 2) + i / 2;
            CreateDrug(i, mContent.GetChild(index), configdatas[i]);
        }
    }

    public void CreateDrug(int index, Transform parent, DrugConfigData config)
    {
        GameObject card = GameObject.Instantiate(mPrefab_DrugCard);
        card.transform.SetParent(parent);
        card.transform.localPosition = Vector3.zero;
        card.transform.localScale = new Vector3(280, 280, 280);

        // The touch component is removed so a list card only reacts through ComposeItems.
        GameObject.Destroy(card.GetComponent<GameCardTouch>());
        GameCardBase gameCardObj = card.GetComponent<GameCardBase>();

        GameCardObj cardObj = new GameCardObj();
        cardObj.mProtoID = config.mID;
        cardObj.mType = EGameObjType.Potion;
        cardObj.mExpendmagic = config.mUsageCount;

        gameCardObj.SetCardInfo(cardObj);
        gameCardObj.ReceiveSkill();

        card.AddComponent<ComposeItems>();
        card.GetComponent<ComposeItems>().mConfig = config;

        UIUtil.GetInstance().TraverseObjAllChildernAndSetUILayer(card, "UIScrollViewCardCamera");
    }

    void CauculateContentSize(RectTransform rect, int singleWidth, int spaceing, int num)
    {
        rect.sizeDelta = new Vector2((singleWidth + spaceing) * Mathf.Ceil((float)num / 2) - spaceing, 0);
    }

    public void ClickBack()
    {
		MenuMgr.instance.DisableCurSubUI(UIID.EMPTY);
    }

    public void ClickLeft()
    {
        // Page 1 has nothing to its left; any running slide is stopped so two animations never
        // pull the content at once.
        if (mPageTag == 1)
            return;

        if (mHandler != null)
        {
            StopCoroutine(mHandler);
        }

        mHandler = Move(mContent, mContentPos[mPageTag - 2]);

        StartCoroutine(mHandler);

        mPageTag--;

        FreshPageTag();
    }

    public void ClickRight()
    {
        // No page past the last one; mContentPos[mPageTag] is the next page because the index
        // counts from 0.
        if (mPageTag >= mContentPos.Count)
            return;

        if (mHandler != null)
        {
            StopCoroutine(mHandler);
        }

        mHandler = Move(mContent, mContentPos[mPageTag]);

        StartCoroutine(mHandler);

        mPageTag++;

        FreshPageTag();
    }

    /// <summary>
    /// Slides the content up to 25 units per fixed step until its x is within 0.1 of the target.
    /// </summary>
    IEnumerator Move(Transform tf, Vector3 targetPos)
    {
        while (Mathf.Abs(tf.localPosition.x - targetPos.x) > 0.1f)
        {
            yield return new WaitForFixedUpdate();
            tf.localPosition = Vector3.MoveTowards(tf.localPosition, targetPos, 25);
        }
    }

    void FreshPageTag()
    {
    }

    public void ShowComposeDetail(DrugConfigData config)
    {
        mDetailItems.RenderSelf(config);
    }
}

/*
 * Drives the bag screen where owned card packages are listed and opened. Each PackageItems entry
 * can be dragged: its icon follows the cursor on the top UI layer, and dropping it over a collider
 * on the "DeskPos" layer plays an effect and, one second later, sends a request to open one
 * package. UIBag builds the entries from the account's package counts and handles the server's
 * answer in ShowOpenPackageResult, revealing the cards five at a time. It then offers confirm or
 * open-another buttons once SetOpenCardNum has been called five times. mLastPackageItems links the
 * dropped entry to the response, and isResult blocks new drags while the result window is open.
 */
using DevelopEngine;
using Game;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;


public class PackageItems : MonoBehaviour
{
    public Image icon;
    public Text num;
    public Text packageName;

    public GlobalDefine.EShopItemType mType;

    /// <summary>
    /// Mouse position at press, used to tell a drag from a click.
    /// </summary>
    Vector3 startPos;
    /// <summary>
    /// World position of the icon at press, restored when the drag ends.
    /// </summary>
    Vector3 cardStartPos;


    GameObject floatCard;

    Camera c;

    bool dragMode = false;

    /// <summary>
    /// Screen-space position of the entry at press; its z is reused as the depth when converting
    /// the cursor back to world space.
    /// </summary>
    private Vector3 ScreenSpace;
    /// <summary>
    /// Distance between the grab point and the entry, so the icon keeps its grab point while
    /// dragging instead of snapping its center to the cursor.
    /// </summary>
    private Vector3 offset;

    /// <summary>
    /// Hover or open effect spawned at UIBag.cardPos; at most one exists per entry.
    /// </summary>
    GameObject mEffect;

    void Start()
    {
        // Camera tagged "ui", used for every screen-to-world conversion and raycast in this class.
        c = GameObject.FindGameObjectWithTag("ui").GetComponent<Camera>();
    }

    public void OnMouseDown()
    {
        startPos = Input.mousePosition;
        cardStartPos = icon.transform.position;

        ScreenSpace = c.WorldToScreenPoint(transform.position);
        offset = transform.position - c.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, ScreenSpace.z));

    }

    void OnMouseDrag()
    {
        // Any movement over 0.33 pixels on either axis starts drag mode, except while a result
        // window is showing.
        if (Mathf.Abs(Input.mousePosition.x - startPos.x) > 0.33f ||
            Mathf.Abs(Input.mousePosition.y - startPos.y) > 0.33f)
        {
            if (!UIBag.Instance.isResult)
            {
                dragMode = true;
            }
        }

        if (dragMode)
        {
            // The icon is moved to the "MostTopUI" layer so it renders above the rest of the bag
            // while dragged.
            UIUtil.GetInstance().TraverseObjAllChildernAndSetUILayer(icon.gameObject, "MostTopUI");

            Vector3 cursor = new Vector3(Input.mousePosition.x, Input.mousePosition.y, ScreenSpace.z);
            Vector3 cursorPosition = c.ScreenToWorldPoint(cursor) + offset;
            icon.transform.position = cursorPosition;

            Ray ray = c.ScreenPointToRay(Input.mousePosition);
            RaycastHit hit;
            int layerMask = LayerMask.GetMask("DeskPos");
            // A ray up to 1000 units that hits the "DeskPos" layer means the icon is over the drop
            // area; the effect is created on the first such frame and kept until the cursor
            // leaves.
            if (Physics.Raycast(ray, out hit, 1000, layerMask))
            {
                if (mEffect != null)
                {
                    return;
                }

                mEffect = Instantiate(UIBag.Instance.mPrefa_OpenPackageEffect_Line);
                mEffect.transform.SetParent(UIBag.Instance.cardPos);
                mEffect.transform.localPosition = Vector3.zero;
                mEffect.transform.localScale = new Vector3(0.5f, 0.5f, 0.5f);
            }
            else
            {
                Destroy(mEffect);
            }
        }
    }

    public void OnMouseUp()
    {
        // A movement that did not start drag mode, for example one made while the result window
        // was open, ends here without opening anything.
        if (Mathf.Abs(Input.mousePosition.x - startPos.x) > 0.33f ||
            Mathf.Abs(Input.mousePosition.y - startPos.y) > 0.33f)
        {
            if (!dragMode)
            {
                return;
            }
        }


        if (dragMode)
        {
            dragMode = false;

            Ray ray = c.ScreenPointToRay(Input.mousePosition);
            RaycastHit hit;
            int layerMask = LayerMask.GetMask("DeskPos");
            if (Physics.Raycast(ray, out hit, 1000, layerMask))
            {
                // On a valid drop the icon goes back to its slot and layer, and a copy stands in
                // at cardPos while the open animation plays.
                UIUtil.GetInstance().TraverseObjAllChildernAndSetUILayer(icon.gameObject, "UI");
                icon.transform.position = cardStartPos;

                GameObject go = Instantiate(icon.gameObject);
                go.transform.SetParent(UIBag.Instance.cardPos);
                go.transform.localPosition = Vector3.zero;
                go.transform.localScale = new Vector3(1f, 1f, 1f);
                UIUtil.GetInstance().TraverseObjAllChildernAndSetUILayer(go, "UI");

                if (mEffect == null)
                {
                    mEffect = Instantiate(UIBag.Instance.mPrefa_OpenPackageEffect_Line);
                    mEffect.transform.SetParent(UIBag.Instance.cardPos);
                    mEffect.transform.localPosition = Vector3.zero;
                    mEffect.transform.localScale = new Vector3(0.5f, 0.5f, 0.5f);
                }


                // The request is sent after 1 second; the effect and the copy are destroyed on
                // that same delay.
                SendOpenOnePackageRequest(1f);
                Destroy(mEffect, 1f);

                // Stored so ShowOpenPackageResult knows which entry's count to lower when the
                // response arrives.
                UIBag.Instance.mLastPackageItems = this;

                Destroy(go.gameObject, 1f);
            }
            else
            {
                UIUtil.GetInstance().TraverseObjAllChildernAndSetUILayer(icon.gameObject, "UI");
                icon.transform.position = cardStartPos;
                if (mEffect != null)
                {
                    Destroy(mEffect);
                }
            }
        }
    }

    public void SendOpenOnePackageRequest(float delay = 0f)
    {
        // Invoke calls the method by its name string, so renaming Request stops this from working.
        Invoke("Request", delay);
    }

    void Request()
    {
        ClientNetMsg.MsgOpenShopCardPackageRequest req = new ClientNetMsg.MsgOpenShopCardPackageRequest();
        req.mPackageType = mType;
        req.mCount = 1;

        ServerDataHandler.instance.SendMsg(req);
    }

    public void SendOpenTenPackageRequest(float delay = 0f)
    {
        Invoke("RequestTen", delay);
    }

    /// <summary>
    /// Asks to open up to ten packages of this type: 14 owned sends 10, 3 owned sends 3. The
    /// dictionary indexer throws if the account has no entry for mType; ClickOpenAnotherTen checks
    /// for the key before calling.
    /// </summary>
    void RequestTen()
    {
        int num = 0;

        ClientNetMsg.MsgOpenShopCardPackageRequest req = new ClientNetMsg.MsgOpenShopCardPackageRequest();
        req.mPackageType = mType;
        if (PlayerMgr.GetInstance().mLocalPlayer.GetAccount().mShopCardPackage[mType] >= 10)
        {
            num = 10;
        }
        else
        {
            num = PlayerMgr.GetInstance().mLocalPlayer.GetAccount().mShopCardPackage[mType];
        }
        req.mCount = num;


        ServerDataHandler.instance.SendMsg(req);
    }

    /// <summary>
    /// Lowers the displayed count by one: 4 becomes 3, and at 1 the whole entry is destroyed. A
    /// failed parse leaves count at 0 through TryParse, so nothing changes.
    /// </summary>
    public void MinutsNum()
    {
        int count = -1;
        int.TryParse(num.text, out count);
        if (count < 0)
        {
            return;
        }
        if (count > 1)
        {
            count--;
            num.text = count.ToString();
        }
        else if (count == 1)
        {
            Destroy(gameObject);
        }
    }
}



public class UIBag : MonoSingleton<UIBag>, IUIBase
{
    public Text mTitle;
    public Text mTip;

    public GameObject mPrefab_Package;
    public Transform mContent;
    public Transform cardPos;
    public GameObject mWindow_Result;
    public Transform mContent_Result;
    [HideInInspector]
    public PackageItems mLastPackageItems;
    /// <summary>
    /// True while results come in batches of five from a multi-package open; it decides how
    /// ClickSure continues and whether the open-another button appears.
    /// </summary>
    bool isTenMode = false;
    /// <summary>
    /// Set while the result window is shown; PackageItems reads it to block new drags.
    /// </summary>
    public bool isResult = false;
    public Transform mCardFlyEndPos;
    /// <summary>
    /// Counts SetOpenCardNum calls; every fifth call shows the buttons and resets it.
    /// </summary>
    int mOpenOnePackageNum = 0;
    /// <summary>
    /// Counts SetOpenCardNum calls in ten mode; at 50, ten packages of five cards, ten mode ends.
    /// </summary>
    int mOpenTenPackageNum = 0;
    public GameObject mButtons_Confirm;
    public GameObject mButton_BuyAnother;

    public GameObject mPrefab_FollowersCard;
    public GameObject mPrefab_EliteCard;
    public GameObject mPrefab_DrugCard;
    public GameObject mPrefab_MaterialCard;

    public GameObject mPrefa_OpenPackageEffect_Line;

    void Awake()
    {
        InitImage();
        // The button labels are reached by child index, so these lines depend on the order of
        // children in the button hierarchy.
        mButtons_Confirm.transform.GetChild(0).GetComponent<Text>().text = StrMgr.Get(202);
        mButton_BuyAnother.transform.GetChild(0).GetChild(0).GetComponent<Text>().text = StrMgr.Get(1308);
        mButton_BuyAnother.transform.GetChild(1).GetChild(0).GetComponent<Text>().text = StrMgr.Get(1309);

        mTitle.text = StrMgr.Get(1310);
        mTip.text = StrMgr.Get(1311);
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
        // The package list is rebuilt from the account data on each restart of this screen.
        Init();

    }

    void Init()
    {
        CreateOwnPackage();
    }

    List<Sprite> mSprite_Package = new List<Sprite>();
    /// <summary>
    /// Loads sprites kabao_0 to kabao_4 in order, skipping missing or repeated ones.
    /// CreateOwnPackage indexes them 0 to 4 by package type, so it needs all five present.
    /// </summary>
    private void InitImage()
    {
        for (int i = 0; i < 5; i++)
        {
            string image_Path = "Images/NewBarUI/Scene_Bag/kabao_" + i;
            Sprite sp = Resources.Load<Sprite>(image_Path);
            if (sp != null && !mSprite_Package.Contains(sp))
            {
                mSprite_Package.Add(sp);
            }
        }
    }

    void CreateOwnPackage()
    {
        // Old entries are removed so repeated restarts do not stack duplicates.
        if (mContent.childCount != 0)
        {
            UIUtil.ClearAllChildren(mContent);
        }

        Dictionary<GlobalDefine.EShopItemType, int> packageNum = PlayerMgr.GetInstance().mLocalPlayer.GetAccount().mShopCardPackage;

        // One entry per package type in the account, showing the number owned; a type not named in
        // the switch keeps the prefab's icon and name.
        foreach (var item in packageNum)
        {
            PackageItems packageItem = Instantiate(mPrefab_Package).GetComponent<PackageItems>();
            packageItem.transform.SetParent(mContent);
            packageItem.transform.localPosition = Vector3.zero;
            packageItem.transform.localScale = new Vector3(1f, 1f, 1f);

            GlobalDefine.EShopItemType packageType = item.Key;
            int Num = item.Value;


            switch (packageType)
            {
                case GlobalDefine.EShopItemType.ZhouxinglongPackage:
                    packageItem.icon.sprite = mSprite_Package[0];
                    packageItem.packageName.text = StrMgr.Get(1312);
                    break;
                case GlobalDefine.EShopItemType.ShalinPackage:
                    packageItem.icon.sprite = mSprite_Package[1];
                    packageItem.packageName.text = StrMgr.Get(1313);
                    break;
                case GlobalDefine.EShopItemType.SiTanPackage:
                    packageItem.icon.sprite = mSprite_Package[2];
                    packageItem.packageName.text = StrMgr.Get(1314);
                    break;
                case GlobalDefine.EShopItemType.LianjinPackage:
                    packageItem.icon.sprite = mSprite_Package[3];
                    packageItem.packageName.text = StrMgr.Get(1316);
                    break;
                case GlobalDefine.EShopItemType.MixturePackage:
                    packageItem.icon.sprite = mSprite_Package[4];
                    packageItem.packageName.text = StrMgr.Get(1317);
                    break;
            }

            packageItem.num.text = Num.ToString();
            packageItem.mType = packageType;
        }
    }

    public void ClickBack()
    {
        BgmCtrl.instance.effectCtrl.PlayEffect("commonClick", false);
        // Restores the "Scroll" camera viewport to the middle 70% of the screen width before the
        // sub-menu closes.
        Camera c = GameObject.FindGameObjectWithTag("Scroll").GetComponent<Camera>();
        c.rect = new Rect(0.15f, 0f, 0.7f, 1f);
        MenuMgr.instance.DisableCurSubUI(UIID.EMPTY);
    }


    /// <summary>
    /// Cards from the last open response still waiting to be shown; in ten mode each batch removes
    /// the first five.
    /// </summary>
    List<GlobalDefine.ShopItem> mResult = new List<GlobalDefine.ShopItem>();
    /// <summary>
    /// Card objects currently on the result window; CardFly, DestroyResultCard and ClickSure all
    /// work on this list.
    /// </summary>
    List<GameObject> mResultCard = new List<GameObject>();

    public void ShowOpenPackageResult(ClientNetMsg.MsgOpenShopCardPackageResponse msg)
    {
        // A response with no dropped entry on record is ignored.
        if (mLastPackageItems == null)
        {
            return;
        }

        isResult = true;
        mWindow_Result.SetActive(true);
        mButtons_Confirm.SetActive(false);
        mButton_BuyAnother.SetActive(false);

        mResult = msg.mCardList;

        if (mResultCard.Count != 0)
        {
            foreach (var item in mResultCard)
            {
                Destroy(item);
            }

            mResultCard.Clear();
        }

        // Five cards mean a single package; more than five mean several, shown five per batch. A
        // list of fewer than five opens the window with no cards.
        if (mResult.Count == 5)
        {
            isTenMode = false;
            ShowOnePackageResult();
        }

        if (mResult.Count > 5)
        {
            isTenMode = true;
            mOpenTenPackageNum = 0;
            ShowManyPackagesResult();
        }
    }

    private void ShowOnePackageResult()
    {
        // One package's worth of cards is shown, so the entry's count drops by one.
        mLastPackageItems.MinutsNum();
        for (int i = 0; i < 5; i++)
        {
            CreateBuyResultCard(mResult[i], i);
        }

        mResult.Clear();
    }

    private void ShowManyPackagesResult()
    {
        // Each batch stands for one package, so the entry's count drops once per batch.
        mLastPackageItems.MinutsNum();
        for (int i = 0; i < 5; i++)
        {
            CreateBuyResultCard(mResult[i], i);
        }

        mResult.RemoveRange(0, 5);
    }

    /// <summary>
    /// Builds the card for result slot i. Card items with a nonzero hooked hero ID use the follower
    /// prefab as Soldier, other cards the elite prefab as Neutra; materials and drugs have their
    /// own prefabs, and drugs also get their usage count from the drug config.
    /// </summary>
    private void CreateBuyResultCard(GlobalDefine.ShopItem shopItem, int i)
    {
        GameObject card = null;
        GameCardObj obj = new GameCardObj();
        obj.mProtoID = shopItem.mItemProtoID;
        switch (shopItem.mItemType)
        {
            case GlobalDefine.EShopItemType.Card:

                if (StaticDataMgr.mInstance.cardConfigDataMa[shopItem.mItemProtoID].mHookHeroID != 0)
                {
                    card = Instantiate(mPrefab_FollowersCard);
                    obj.mType = Game.EGameObjType.Soldier;
                }
                else
                {
                    card = Instantiate(mPrefab_EliteCard);
                    obj.mType = Game.EGameObjType.Neutra;
                }

                break;
            case GlobalDefine.EShopItemType.Material:
                card = Instantiate(mPrefab_MaterialCard);
                obj.mType = Game.EGameObjType.Material;
                break;
            case GlobalDefine.EShopItemType.Drug:
                card = Instantiate(mPrefab_DrugCard);
                obj.mType = Game.EGameObjType.Potion;
                obj.mExpendmagic = StaticDataMgr.mInstance.drugConfigDataMap[obj.mProtoID].mUsageCount;
                break;
        }

        GameCardBase CardBase = card.GetComponent<GameCardBase>();

        CardBase.SetCardInfo(obj);

        CardBase.ReceiveSkill();

        if (obj.mType == Game.EGameObjType.Neutra)
        {
            CardBase.PackUpCardEdge();
        }

        // Cards start turned 180 degrees about Y, face away from the viewer, and go to the
        // "UI3dCardFloat" layer.
        card.transform.localEulerAngles = new Vector3(0, 180, 0);
        UIUtil.GetInstance().TraverseObjAllChildernAndSetUILayer(card, "UI3dCardFloat");

        CardShowUpMove(card.transform, mContent_Result.GetChild(i));

        card.AddComponent<PackageCard>();

        mResultCard.Add(card);
    }

    /// <summary>
    /// The card is parented to its slot but placed at the center of the result area at scale 50, so
    /// CardScaleAndMove animates it out to the slot.
    /// </summary>
    private void CardShowUpMove(Transform tf, Transform target)
    {
        tf.SetParent(target);

        tf.position = mContent_Result.position;

        tf.localScale = new Vector3(50f, 50f, 50f);


        IEnumerator iter = CardScaleAndMove(tf, target);

        StartCoroutine(iter);

    }

    /// <summary>
    /// Each fixed step grows the scale by up to 10 toward 250 and moves the card up to 10 units
    /// toward its slot; from scale 50 the growth takes 20 steps. The loop ends once both targets
    /// are reached.
    /// </summary>
    IEnumerator CardScaleAndMove(Transform tf, Transform target)
    {
        bool scale = false;
        bool position = false;
        while (!scale || !position)
        {
            yield return new WaitForFixedUpdate();
            if (!scale)
            {
                tf.localScale = Vector3.MoveTowards(tf.localScale, new Vector3(250f, 250f, 250f), 10f);
            }

            if (!position)
            {
                tf.localPosition = Vector3.MoveTowards(tf.localPosition, Vector3.zero, 10f);
            }

            if (tf.localScale.x >= 250f)
            {
                scale = true;
            }
            if (tf.localPosition == Vector3.zero)
            {
                position = true;
            }
        }

        if (scale && position)
        {
            StopCoroutine("CardScaleAndMove");
        }
    }


    /// <summary>
    /// In single mode the entry link is cleared and the cards fly off, and after 0.5 seconds they
    /// are destroyed and the window closes. In ten mode the next five cards are shown at once with
    /// confirm hidden, and the window closes only when no cards remain.
    /// </summary>
    public void ClickSure()
    {
        if (mResultCard.Count == 0)
        {
            return;
        }

        if (!isTenMode)
        {
            mLastPackageItems = null;

            CardFly();

            Invoke("DestroyResultCard", 0.5f);
            Invoke("CloseResult", 0.5f);
        }
        else
        {
            CardFly();

            if (mResult.Count > 0)
            {
                ShowManyPackagesResult();
                mButtons_Confirm.SetActive(false);
            }
            else if (mResult.Count == 0)
            {
                Invoke("DestroyResultCard", 0.5f);
                Invoke("CloseResult", 0.5f);
            }
        }
    }

    /// <summary>
    /// Opens one more package of the last type. The key check stops the request when the account
    /// has no entry for that type, and the request waits 0.5 seconds, the same delay as the card
    /// cleanup.
    /// </summary>
    public void ClickOpenAnotherOne()
    {
        if (!PlayerMgr.GetInstance().mLocalPlayer.GetAccount().mShopCardPackage.ContainsKey(mLastPackageItems.mType))
        {
            ShowTip.mInstance.Show(StrMgr.Get(1346), 1f);
            return;
        }

        isTenMode = false;

        CardFly();

        Invoke("DestroyResultCard", 0.5f);

        mButton_BuyAnother.SetActive(false);
        mButtons_Confirm.SetActive(false);

        if (mLastPackageItems != null)
        {
            mLastPackageItems.SendOpenOnePackageRequest(0.5f);
        }
    }

    /// <summary>
    /// Same as ClickOpenAnotherOne but in ten mode, sending a request for up to ten packages.
    /// </summary>
    public void ClickOpenAnotherTen()
    {
        if (!PlayerMgr.GetInstance().mLocalPlayer.GetAccount().mShopCardPackage.ContainsKey(mLastPackageItems.mType))
        {
            ShowTip.mInstance.Show(StrMgr.Get(1346), 1f);
            return;
        }

        isTenMode = true;

        CardFly();

        Invoke("DestroyResultCard", 0.5f);

        mButton_BuyAnother.SetActive(false);
        mButtons_Confirm.SetActive(false);

        if (mLastPackageItems != null)
        {
            mLastPackageItems.SendOpenTenPackageRequest(0.5f);
        }
    }


    void CardFly()
    {
        if (mResultCard.Count == 0)
        {
            return;
        }

        for (int i = 0; i < mResultCard.Count; i++)
        {
            IEnumerator iter = null;
            // Neutral and drug cards have their flame effect removed before they fly to
            // mCardFlyEndPos.
            if (mResultCard[i].GetComponent<GameCardNeutra>() != null ||
                mResultCard[i].GetComponent<GameCardDrug>() != null)
            {
                mResultCard[i].GetComponent<SkillEffect>().RemoveFlame();
            }

            iter = CardMoveTo(mResultCard[i].transform);

            StartCoroutine(iter);
        }
    }

    /// <summary>
    /// Each fixed step moves the card 0.4 world units toward the fly target and shrinks its scale
    /// by up to 12 toward 1. The loop never sets isFinish, so it runs until DestroyResultCard calls
    /// StopAllCoroutines.
    /// </summary>
    IEnumerator CardMoveTo(Transform card)
    {
        bool isFinish = false;

        while (!isFinish)
        {
            yield return new WaitForFixedUpdate();
            card.transform.position = Vector3.MoveTowards(card.transform.position, mCardFlyEndPos.position, 0.4f);
            card.transform.localScale = Vector3.MoveTowards(card.transform.localScale, new Vector3(1f, 1f, 1f), 12f);
        }
    }

    void DestroyResultCard()
    {
        // Stops every coroutine on this component, both the fly and the reveal animations, before
        // their cards are destroyed.
        StopAllCoroutines();

        foreach (var item in mResultCard)
        {
            Destroy(item);
        }

        mResultCard.Clear();
    }

    void CloseResult()
    {
        mWindow_Result.SetActive(false);
        isResult = false;
    }

    /// <summary>
    /// Every fifth call shows the buttons. In ten mode the fiftieth call also leaves ten mode, so a
    /// later open of one package uses single-mode handling.
    /// </summary>
    public void SetOpenCardNum()
    {
        mOpenOnePackageNum++;
        if (isTenMode)
        {
            mOpenTenPackageNum++;
        }

        if (mOpenTenPackageNum >= 50)
        {
            isTenMode = false;
            mOpenTenPackageNum = 0;
        }

        if (mOpenOnePackageNum == 5)
        {
            ShowButtons();
            mOpenOnePackageNum = 0;
        }
    }

    void ShowButtons()
    {
        mButtons_Confirm.SetActive(true);
        // Open-another is offered only after a single-package open.
        mButton_BuyAnother.SetActive(!isTenMode);
    }
}

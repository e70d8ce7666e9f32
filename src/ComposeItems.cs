/*
 * Shows the crafting detail for one drug recipe and lets the player request it. Each list card
 * carries a ComposeItems, whose OnMouseUp goes through UICompose.ShowComposeDetail to RenderSelf.
 * RenderSelf hides the recipe list, swaps in a fresh preview card, fills the three ingredient rows
 * and the owned count, and stores whether crafting is allowed. OnClickComposeButton reads that
 * stored flag and the buffered config to send a compound request or show a tip.
 * ComposeEndFreshDetail re-runs RenderSelf with the same config, so counts and rows reflect the
 * new inventory.
 */
using ClientNetMsg;
using DevelopEngine;
using Game;
using UnityEngine;
using UnityEngine.UI;

public class ComposeDetailItems : MonoSingleton<ComposeDetailItems>
{

    [HideInInspector]
    public DrugConfigData mConfig;
    [HideInInspector]
    public GameObject mFloatCard;

    /// <summary>
    /// Result of the last CheckCanCompose; the compose button only sends a request while this is
    /// true.
    /// </summary>
    bool mCanCompose = false;

    public Transform mCardPos;
    public Text mNum;
    public Text mSkillName;
    public Text mSkillInfo;
    public Button mButton_Compose;

    public Image mIcon1;
    public Image mFill1;
    public Text mNumPercent1;
    public Text mMaterialName1;

    public Image mIcon2;
    public Image mFill2;
    public Text mNumPercent2;
    public Text mMaterialName2;

    public Image mIcon3;
    public Image mFill3;
    public Text mNumPercent3;
    public Text mMaterialName3;

    string mPath_Material = "Images/NewBarUI/Scene_Compose/Material/";

    private void Awake()
    {
        ComposeDetailItems.CreateInstance();
    }

    /// <summary>
    /// Copy of the last rendered config, kept so the compose request and ComposeEndFreshDetail can
    /// use it after mConfig is reset.
    /// </summary>
    DrugConfigData configBuf;
    /// <summary>
    /// Swaps the recipe list for this panel and rebuilds every part of it for config; mConfig,
    /// mFloatCard and mCanCompose are reset first and set again only as each step completes.
    /// </summary>
    public void RenderSelf(DrugConfigData config)
    {
        UICompose.Instance.mCompose.SetActive(false);
        gameObject.SetActive(true);

        configBuf = config;

        // Only one preview card exists at a time; the previous one is destroyed before a new one
        // is spawned under mCardPos.
        if (mFloatCard != null)
        {
            Destroy(mFloatCard);
        }

        mFloatCard = null;
        mConfig = null;
        mCanCompose = false;

        GameObject card = Instantiate(UIDrug.Instance.prefab_DrugCard);
        card.transform.SetParent(mCardPos);
        card.transform.localPosition = Vector3.zero;
        card.transform.localScale = new Vector3(450, 450, 450);
        GameCardBase cardBase = card.GetComponent<GameCardBase>();
        GameCardObj obj = new GameCardObj();
        obj.mProtoID = config.mID;
        obj.mType = EGameObjType.Potion;
        obj.mExpendmagic = config.mUsageCount;
        cardBase.SetCardInfo(obj);
        cardBase.ReceiveSkill();
        // The card is moved to the layer drawn by the scroll-view card camera; otherwise that
        // camera would not render it.
        UIUtil.GetInstance().TraverseObjAllChildernAndSetUILayer(card, "UIScrollViewCardCamera");

        mConfig = config;
        mFloatCard = card;

        mCanCompose = CheckCanCompose(config);


        // Shows how many of this potion the player owns, or 0 when the inventory has no entry for
        // the ID.
        mNum.text = ItemMgr.GetInstance().GetCDPotionByStaticID(config.mID) == null ? 0.ToString()
                                   : ItemMgr.GetInstance().GetCDPotionByStaticID(config.mID).mCount.ToString();


        mSkillName.text = config.Name;
        mSkillInfo.text = config.CardIntro();
    }

    /// <summary>
    /// Hooked to the compose button; the decision uses mCanCompose from the last RenderSelf, not a
    /// fresh inventory check.
    /// </summary>
    public void OnClickComposeButton()
    {
        if (mCanCompose)
        {
            MsgMetallurgyRequest msgMetallurgyRequest = new MsgMetallurgyRequest();
            msgMetallurgyRequest.mRequestType = MsgMetallurgyRequest.ERequestType.Compound;
            msgMetallurgyRequest.mDrugProtoID = configBuf.mID;
            ServerDataHandler.instance.SendMsg(msgMetallurgyRequest);
        }
        else
        {
            ShowTip.mInstance.Show(StrMgr.Get(793));
        }
    }

    /// <summary>
    /// Fills ingredient rows 1 to 3 and returns true only when all used ones are enough. A slot with
    /// ID 0 is skipped and counts as enough.
    /// </summary>
    bool CheckCanCompose(DrugConfigData config)
    {
        // Each flag starts true for an unused slot (ID 0), so an unused slot never blocks
        // crafting.
        bool mCheckMaterial1Enough = config.material_1_ID == 0;
        bool mCheckMaterial2Enough = config.material_2_ID == 0;
        bool mCheckMaterial3Enough = config.material_3_ID == 0;
        if (config.material_1_ID != 0)
        {
            MaterialData materialData = StaticDataMgr.mInstance.materialDataMap[config.material_1_ID];
            ClientNetMsg.DataDef.CDItemMaterial mCDItemMaterial = ItemMgr.GetInstance().GetCDMaterialByStaticID(config.material_1_ID);
            mMaterialName1.text = materialData.Name;
            if (mCDItemMaterial == null)
            {
                mFill1.fillAmount = 0f / config.material_1_cnt;
                mNumPercent1.text = 0 + "/" + config.material_1_cnt;
                mIcon1.sprite = Resources.Load<Sprite>(materialData.DimImgIcon);
                mCheckMaterial1Enough = false;
            }
            else
            {
                // needNum holds the owned count and requestNum the required count. The test uses
                // integer division: owning 3 of 2 gives 1, so the row is enough and the bar is
                // full; owning 1 of 2 gives 0, so the bar fills to 0.5.
                int needNum = mCDItemMaterial.mMaterialCount;
                int requestNum = config.material_1_cnt;
                mNumPercent1.text = needNum + "/" + requestNum;
                if (needNum / requestNum >= 1)
                {
                    mFill1.fillAmount = 1;
                    mCheckMaterial1Enough = true;
                }
                else
                {
                    mFill1.fillAmount = (float)needNum / requestNum;
                }

                // The vivid icon marks a satisfied ingredient, the dim icon one still short.
                if (mCheckMaterial1Enough)
                {
                    mIcon1.sprite = Resources.Load<Sprite>(materialData.VividImgIcon);
                }
                else
                {
                    mIcon1.sprite = Resources.Load<Sprite>(materialData.DimImgIcon);
                }

            }
        }

        if (config.material_2_ID != 0)
        {
            MaterialData materialData = StaticDataMgr.mInstance.materialDataMap[config.material_2_ID];
            ClientNetMsg.DataDef.CDItemMaterial mCDItemMaterial = ItemMgr.GetInstance().GetCDMaterialByStaticID(config.material_2_ID);
            mMaterialName2.text = materialData.Name;
            if (mCDItemMaterial == null)
            {
                mFill2.fillAmount = (float)(0 / config.material_2_cnt);
                mNumPercent2.text = 0 + "/" + config.material_2_cnt;
                mIcon2.sprite = Resources.Load<Sprite>(materialData.DimImgIcon);
                mCheckMaterial2Enough = false;
            }
            else
            {
                int needNum = mCDItemMaterial.mMaterialCount;
                int requestNum = config.material_2_cnt;
                mNumPercent2.text = needNum + "/" + requestNum;
                if (needNum / requestNum >= 1)
                {
                    mFill2.fillAmount = 1;
                    mCheckMaterial2Enough = true;
                }
                else
                {
                    mFill2.fillAmount = (float)needNum / requestNum;
                }

                if (mCheckMaterial2Enough)
                {
                    mIcon2.sprite = Resources.Load<Sprite>(materialData.VividImgIcon);
                }
                else
                {
                    mIcon2.sprite = Resources.Load<Sprite>(materialData.DimImgIcon);
                }
            }
        }
        else
        {
            // An unused slot 2 is blanked so nothing from the previous recipe stays visible.
            mMaterialName2.text = "";
            mNumPercent2.text = "";
            mFill2.fillAmount = 0;
            mIcon2.sprite = null;
        }

        if (config.material_3_ID != 0)
        {
            MaterialData materialData = StaticDataMgr.mInstance.materialDataMap[config.material_3_ID];
            ClientNetMsg.DataDef.CDItemMaterial mCDItemMaterial = ItemMgr.GetInstance().GetCDMaterialByStaticID(config.material_3_ID);
            mMaterialName3.text = materialData.Name;
            if (mCDItemMaterial == null)
            {
                mFill3.fillAmount = (float)(0 / config.material_3_cnt);
                mNumPercent3.text = 0 + "/" + config.material_3_cnt;
                mIcon3.sprite = Resources.Load<Sprite>(materialData.DimImgIcon);
                mCheckMaterial3Enough = false;
            }
            else
            {
                int needNum = mCDItemMaterial.mMaterialCount;
                int requestNum = config.material_3_cnt;
                mNumPercent3.text = needNum + "/" + requestNum;
                if (needNum / requestNum >= 1)
                {
                    mFill3.fillAmount = 1;
                    mCheckMaterial3Enough = true;
                }
                else
                {
                    mFill3.fillAmount = (float)needNum / requestNum;
                }

                if (mCheckMaterial3Enough)
                {
                    mIcon3.sprite = Resources.Load<Sprite>(materialData.VividImgIcon);
                }
                else
                {
                    mIcon3.sprite = Resources.Load<Sprite>(materialData.DimImgIcon);
                }
            }
        }
        else
        {
            // An unused slot 3 is blanked in the same way as slot 2.
            mMaterialName3.text = "";
            mNumPercent3.text = "";
            mFill3.fillAmount = 0;
            mIcon3.sprite = null;
        }

        // Any used row not enough blocks crafting.
        if (!mCheckMaterial1Enough || !mCheckMaterial2Enough || !mCheckMaterial3Enough)
        {
            return false;
        }

        return true;
    }

    /// <summary>
    /// Hides the detail panel and brings the recipe list back, reversing the first two steps of
    /// RenderSelf.
    /// </summary>
    public void ClickBack()
    {
        gameObject.SetActive(false);
        UICompose.Instance.mCompose.SetActive(true);
    }

    /// <summary>
    /// Rebuilds the panel from configBuf so the owned count and ingredient rows match the inventory
    /// after crafting.
    /// </summary>
    public void ComposeEndFreshDetail()
    {
        RenderSelf(configBuf);
    }

}





public class ComposeItems : MonoBehaviour
{

    /// <summary>
    /// Recipe this card stands for, assigned by UICompose.CreateDrug right after the component is
    /// added.
    /// </summary>
    public DrugConfigData mConfig;
    /// <summary>
    /// Each card's Awake overwrites this, so it holds whichever card awoke last.
    /// </summary>
    public static ComposeItems mInstance;

	public void Awake()
	{
		mInstance = this;
	}

	public void OnMouseUp()
	{
        // Clicks on list cards are ignored while the detail panel is open.
        if (UICompose.Instance.mDetailItems.gameObject.activeSelf)
        {
            return;
        }

        UICompose.Instance.ShowComposeDetail(mConfig);
	}
}

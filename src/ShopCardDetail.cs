/*
 * Shows an enlarged copy of a card in a detail panel with attack, HP and skill text, and tears
 * that copy down when the panel is disabled. ShowCardDetail clones the given card under mCardPos,
 * strips ShopItems from the clone and toggles the stat and skill panels by card type. CloseDetail
 * hides the panel, and the OnDisable that follows clears the clone and texts. mIsOpen tracks
 * whichever of the two methods ran last.
 */
using UnityEngine;
using UnityEngine.UI;

public class ShopCardDetail : MonoBehaviour
{
    public Transform mCardPos;
    public Text mAtk;
    public Text mHP;
    public Text mSkillName;
    public Text mSkillInfo;
    [HideInInspector]
    public bool mIsOpen;
    void Awake()
    {
        // Captions are written to the parent of each value text, so a value and its caption form a
        // child-parent pair; the skill caption is the first child of the skill name's parent.
        mAtk.transform.parent.GetComponent<Text>().text = StrMgr.Get(243) + ":";
        mHP.transform.parent.GetComponent<Text>().text = StrMgr.Get(240) + ":";
        mSkillName.transform.parent.GetChild(0).GetComponent<Text>().text = StrMgr.Get(1307);
    }

    void OnDisable()
    {
        Init();
    }

    void Init()
    {
        // Clearing is skipped when no clone is present, so disabling an empty panel leaves the
        // texts as they are.
        if (mCardPos.childCount != 0)
        {
            UIUtil.ClearAllChildren(mCardPos);
            mAtk.text = string.Empty;
            mHP.text = string.Empty;
            mSkillName.text = string.Empty;
            mSkillInfo.text = string.Empty;
        }
    }

    //显示卡牌详情
    public void ShowCardDetail(GameObject card)
    {
        gameObject.SetActive(true);
        mIsOpen = true;

        Game.GameCardBase cardSelf = card.GetComponent<Game.GameCardBase>();
        GameObject view = Instantiate(card);

        // Only the clone loses ShopItems; the card passed in keeps all its components.
        if(view.GetComponent<ShopItems>() != null)
        {
            Destroy(view.GetComponent<ShopItems>());
        }
        view.transform.SetParent(mCardPos);
        view.transform.localPosition = Vector3.zero;
        view.transform.localScale = new Vector3(400, 400, 400);
        // Every object in the clone is moved to the UI3dCardFloat layer so the 400x-scaled copy
        // renders with the detail UI.
        UIUtil.GetInstance().TraverseObjAllChildernAndSetUILayer(view, "UI3dCardFloat");

        // Potions hide stats but show the skill panel; materials hide both.
        if (cardSelf.cardType == Game.EGameObjType.Potion)
        {
            mAtk.transform.parent.gameObject.SetActive(false);
            mHP.transform.parent.gameObject.SetActive(false);
            mSkillInfo.transform.parent.parent.gameObject.SetActive(true);
        }
        else if (cardSelf.cardType == Game.EGameObjType.Material)
        {
            mAtk.transform.parent.gameObject.SetActive(false);
            mHP.transform.parent.gameObject.SetActive(false);
            mSkillInfo.transform.parent.parent.gameObject.SetActive(false);
        }
        else
        {
            mAtk.transform.parent.gameObject.SetActive(true);
            mHP.transform.parent.gameObject.SetActive(true);
            mSkillInfo.transform.parent.parent.gameObject.SetActive(true);
            mAtk.text = cardSelf.mAtk.ToString();
            mHP.text = cardSelf.mHp.ToString();
        }
        

        // Skill name and info are written for every card type, including materials, whose skill
        // panel was just hidden.
        mSkillName.text =  cardSelf.mSkillName;
        mSkillInfo.text = cardSelf.mInfo;
    }

    //隐藏卡牌详情
    public void CloseDetail()
    {
        gameObject.SetActive(false);
        mIsOpen = false;
    }

}

/*
 * Lets the player open a potion card's detail by tapping it, or move the card by dragging it in
 * the scroll camera's view. A press records the pointer, the card position and its screen depth. A
 * drag moves the card once the pointer has moved, lifting it to the top UI layer. A release either
 * shows the detail for a tap, or raycasts for a slot, equips or unloads through HeroMgr, and
 * tweens the card back.
 */
using UnityEngine;
using ClientNetMsg.DataDef;

namespace DrugUI
{
    /// <summary>
    /// Potion card on the potion screen: a tap opens its detail, a drag onto a free potion slot
    /// equips it on the current hero and a drag of an equipped copy back to the owned row unloads
    /// it. Shop cards (isDrug false) only open the shop detail.
    /// </summary>
    public class Drug3dItem : MonoBehaviour
    {
        /// <summary>
        /// Used only on the owned-card path; shop cards return before any code reads it.
        /// </summary>
        public CDItemPotion CDItem;
        public bool canDrag = true;
        public bool isDrug = true;
        public DrugConfigData MConfig;
        public int mProtoID;

        /// <summary>
        /// The camera tagged Scroll, looked up once in Start; all screen-to-world conversion here
        /// uses it.
        /// </summary>
        Camera c;
        Vector3 startPos;
        Vector3 cardStartPos;
        Vector3 offset;
        float screenZ;
        bool touchin = false;
        /// <summary>
        /// Set by the first drag frame that has moved and cleared on release; a press that never
        /// entered it is treated as a tap.
        /// </summary>
        bool dragMode = false;

        void Start()
        {
            c = GameObject.FindGameObjectWithTag("Scroll").GetComponent<Camera>();
        }

        void OnMouseEnter()
        {
            touchin = true;
        }

        void OnMouseExit()
        {
            touchin = false;
        }

        void OnMouseDown()
        {
            startPos = Input.mousePosition;
            cardStartPos = transform.position;
            screenZ = c.WorldToScreenPoint(transform.position).z;
            // offset keeps the grab point under the pointer: a card grabbed 0.2 units left of its
            // centre stays 0.2 units left while dragged.
            offset = transform.position - c.ScreenToWorldPoint(new Vector3(startPos.x, startPos.y, screenZ));
        }

        bool Moved()
        {
            // A move of more than 0.33 pixels on either axis counts, so a press at (100,200) with
            // the pointer now at (100.5,200) is already a drag.
            return Mathf.Abs(Input.mousePosition.x - startPos.x) > 0.33f || Mathf.Abs(Input.mousePosition.y - startPos.y) > 0.33f;
        }

        void OnMouseDrag()
        {
            // Shop cards, and cards pressed while the card detail is open, never enter drag mode.
            if (!isDrug || MenuMgr.instance.UIIsActive(UIID.CARDDETAIL))
            {
                return;
            }
            if (Moved())
            {
                dragMode = true;
            }
            if (dragMode && canDrag)
            {
                // During the drag the card and its children sit on the MostTopUI layer; release
                // puts them back on UIScrollViewCardCamera.
                UIUtil.GetInstance().TraverseObjAllChildernAndSetUILayer(gameObject, "MostTopUI");
                transform.position = c.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, screenZ)) + offset;
            }
        }

        void OnMouseUp()
        {
            // A pointer that moved while the drag was refused counts as neither a tap nor a drop.
            if (Moved() && !dragMode)
            {
                return;
            }
            if (!dragMode)
            {
                // A tap opens the detail only if the pointer is still over the card.
                if (touchin)
                {
                    ShowDetail();
                }
                return;
            }
            dragMode = false;
            if (canDrag)
            {
                UIUtil.GetInstance().TraverseObjAllChildernAndSetUILayer(gameObject, "UIScrollViewCardCamera");
                DropOn();
                // The card tweens back to its start in 0.1 s, whether or not the drop equipped or
                // unloaded anything.
                iTween.MoveTo(gameObject, cardStartPos, 0.1f);
            }
        }

        void DropOn()
        {
            RaycastHit hit;
            // Only DeskPos-layer colliders within 1000 units are hit.
            if (!Physics.Raycast(c.ScreenPointToRay(Input.mousePosition), out hit, 1000, LayerMask.GetMask("DeskPos").value))
            {
                return;
            }
            bool equipped = HeroMgr.GetInstance().JudgeHeroHookinPotion(CDItem.mID);
            if (hit.collider.tag == "EquipItem" && !equipped)
            {
                EliteItems slot = hit.transform.parent.GetComponent<EliteItems>();
                // A slot counts as free when its first lock object is inactive.
                if (slot != null && !slot.locking[0].activeSelf)
                {
                    HeroMgr.GetInstance().EquipDrugForCurHero(CDItem.mID);
                }
            }
            else if (hit.collider.tag == "OwnItem" && equipped)
            {
                HeroMgr.GetInstance().UnloadDrugForCurHero(CDItem.mID);
            }
        }

        void ShowDetail()
        {
            BgmCtrl.instance.effectCtrl.PlayEffect("commonClick");
            // A tap while the card detail is already open does nothing.
            if (MenuMgr.instance.GetCardDetailUIEnable())
            {
                return;
            }
            MenuMgr.instance.ActiveCardDetailUI();
            if (!isDrug)
            {
                DetailUI.CardDetail.instance.MarketShowDrugDetail(gameObject, MarketUI.Market.instance.camerafor3DBox);
                return;
            }
            // AddChangeNew runs before mIsNew is cleared, so it sees the new flag as it was.
            UIDrug.Instance.AddChangeNew(CDItem, transform.parent.parent.GetComponent<EliteItems>());
            CDItem.mIsNew = false;
            UIDetail.Instance.ShowDrugDetail(gameObject, CDItem, L_Type.DRUG);
        }
    }
}

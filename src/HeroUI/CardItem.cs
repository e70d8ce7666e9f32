/*
 * A card view that opens the card detail panel when tapped. OnMouseDown records the pointer
 * position; OnMouseUp opens the detail only if the pointer moved at most 0.33 on each axis, is
 * still over the card (tracked by OnMouseEnter and OnMouseExit), and no detail panel is already
 * showing. The guide and VR entry points skip the movement and hover tests. SetCDItemCard stores
 * the card data and looks up its config by proto id.
 */
using UnityEngine;
using MarketUI;
using DetailUI;
using ClientNetMsg.PBdataConvert;
using ClientNetMsg.DataDef;

namespace HeroUI
{
    public class CardItem : MonoBehaviour,  ICardDetailBaseData
    {
        CardConfigData mConfig;
        public CDItemCard mCDItemCard;
        bool touchin;
        public bool isHero = true;
        public int mProtoID;
        GameObject floatCard;

        private Vector3 startPos;
        // Use this for initialization
        void Start()
        {

        }

        // Update is called once per frame
        void Update()
        {
           
        }

        public void OnMouseDown()
        {
            startPos = startPos=Input.mousePosition;
        }

        public void OnMouseUp()
        {
            // Example: pressed at (100, 200) and released at (100.2, 200) counts as a tap;
            // released at (101, 200) counts as a drag and returns.
            if (Mathf.Abs(Input.mousePosition.x - startPos.x) > 0.33f || Mathf.Abs(Input.mousePosition.y - startPos.y) > 0.33f)
            {
                return;
            }
            if (touchin)
            {
                // Prevents stacking a second detail view over one already open.
                if (MenuMgr.instance.GetCardDetailUIEnable())
                {
                    return;
                }
                MenuMgr.instance.ActiveCardDetailUI();
                if (isHero)
                {
                    // Hero cards show through the hero 3D card camera with their card data; other
                    // cards use the market camera and pass no card data.
                    CardDetail.instance.ShowDetail(gameObject, Hero.GetInstance().mCamera3dCard, mCDItemCard,L_Type.CARD);

                }
                else
                {
                    CardDetail.instance.MarketShowDetail(gameObject, Market.instance.camerafor3DBox);
                }
            }

        }

        //for guide level
        public void GuideLevelUpOnMouseUp()
        {
            // Opens the detail without the movement and hover tests, for the guide flow.
            Debug.Log("@@@@@@@@@@@@@@@@@@@@@");
            if (MenuMgr.instance.GetCardDetailUIEnable())
            {
                return;
            }
            MenuMgr.instance.ActiveCardDetailUI();
                
            CardDetail.instance.ShowDetail(gameObject, Hero.GetInstance().mCamera3dCard, mCDItemCard,L_Type.CARD);

        }

        /// <summary>
        /// Same open path as the guide method, for a VR pointer click.
        /// </summary>
        public void VROnPointerClick()
        {
            if (MenuMgr.instance.GetCardDetailUIEnable())
            {
                return;
            }
            MenuMgr.instance.ActiveCardDetailUI();
            CardDetail.instance.ShowDetail(gameObject, Hero.GetInstance().mCamera3dCard, mCDItemCard,L_Type.CARD);
        }

        public void OnMouseEnter()
        {
            touchin = true;
        }

        public void OnMouseExit()
        {
            touchin = false;
        }

        public void SetConfig(CardConfigData config)
        {
            mConfig = config;
        }

        public CardConfigData GetConfig()
        {
            return mConfig;
        }

        public void SetCDItemCard(CDItemCard item)
        {
            mCDItemCard = item;
            // The config follows the card, indexed by the card's proto id in the static config
            // table.
            SetConfig(StaticDataMgr.mInstance.cardConfigDataMa[mCDItemCard.mProtoID]);
        }

        public CDItemCard GetCDItemCard()
        {
            return mCDItemCard;
        }
    }
}

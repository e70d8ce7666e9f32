/*
 * Card widget that shows a card's name and small icon from its config; setting an item card looks
 * up the config by the item's proto ID, which then renders the card, and any click opens the hero
 * card display.
 */
using ClientNetMsg;
using UnityEngine;
using UnityEngine.EventSystems;
using ClientNetMsg.DataDef;
using ClickZoneUI;
using UnityEngine.UI;
namespace HeroUI
{
    public class SmallCard : MonoBehaviour,IPointerClickHandler
    {
        public CardConfigData mConfig;
        void Start()
        {
        }
        // Update is called once per frame
        void Update()
        {
        }

        public void OnPointerClick(PointerEventData eventData)
        {

            Hero.GetInstance().DisplayCards();
        }

        ClientNetMsg.DataDef.CDItemCard mCDItemCard;
        public void SetCDItemCard(CDItemCard item)
        {
            mCDItemCard = item;
            // The config is found by the item's proto ID, so each item set also re-renders the
            // card.
            SetConfig(StaticDataMgr.mInstance.cardConfigDataMa[mCDItemCard.mProtoID]);
        }
        public CDItemCard GetCDItemCard()
        {
            return mCDItemCard;
        }
        public void SetConfig(CardConfigData config)
        {
            mConfig = config;
            RenderCard();
        }
        public CardConfigData GetConfig()
        {
            return mConfig;
        }

        private void RenderCard()
        {
            SetPic();
            SetName();
        }
        private void SetName()
        {
            // Writes into the first Text found on this object or its children.
            GetComponentInChildren<UnityEngine.UI.Text>().text = mConfig.Name;
        }
        private void SetPic()
        {
            // An empty icon path leaves the current sprite unchanged.
            if(mConfig.GetSmallIconPath() != string.Empty)
            {
                GetComponent<Image>().sprite = Resources.Load(mConfig.GetSmallIconPath(), typeof(Sprite)) as Sprite;
                GetComponent<Image>().SetNativeSize();
            }
        }
    }
}

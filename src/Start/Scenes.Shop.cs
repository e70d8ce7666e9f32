using UnityEngine;
using UnityEngine.UI;

namespace CardGame.Start
{
    public static partial class Scenes
    {
        /// <summary>
        /// The shop and the recharge activity as the scene held them: the shop's tabs, its tab
        /// contents under one scroll view, the goods and card prefabs it copies and its buttons; the
        /// consume tip's buttons; the activity's tier and reward prefabs, its claim and back buttons
        /// and the Bar's activity button.
        /// </summary>
        static partial void WireShop(MenuMgr menu)
        {
            UIShop shop = menu.systemUIs[(int)UIID.MARKET].GetComponent<UIShop>();
            Items(shop, "mTabButtons", 5);
            Items(shop, "mContent", 5);
            Transform view = Prefab("Viewport", Prefab("Scroll", shop.transform).transform).transform;
            foreach (Transform content in shop.mContent)
            {
                content.SetParent(view);
            }
            Object.Destroy(shop.mPrefab_ShopItem);
            shop.mPrefab_ShopItem = Resources.Load<GameObject>("ShopItem");
            GameObject goods = shop.mPrefab_ShopItem.transform.GetChild(2).gameObject;
            if (FirstWiring(goods))
            {
                // The goods a hold on the shop's ray reaches.
                goods.name = "Goods";
                goods.AddComponent<BoxCollider>();
            }
            shop.mPrefab_FollowersCard = Asset<Game.GameCardSoldier>(shop.mPrefab_FollowersCard, "Follower");
            shop.mPrefab_EliteCard = Asset<Game.GameCardNeutra>(shop.mPrefab_EliteCard, "EliteCard");
            shop.mPrefab_DrugCard = Asset<Game.GameCardDrug>(shop.mPrefab_DrugCard, "DrugCard");
            shop.mPrefab_MaterialCard = Asset<Game.GameCardMaterial>(shop.mPrefab_MaterialCard, "MaterialCard");
            shop.mDetail.gameObject.SetActive(false);
            shop.mButton_Fresh.GetComponent<Button>().onClick.AddListener(shop.ClickFreshRandomShop);
            Tap(shop, "BtnBack", shop.ClickBack);

            UITestGift gift = menu.systemUIs[(int)UIID.Activity].GetComponent<UITestGift>();
            gift.mPrefab_TestGift = Asset<TestGiftItems>(gift.mPrefab_TestGift, "TestGift");
            TestGiftItems tier = gift.mPrefab_TestGift.GetComponent<TestGiftItems>();
            if (FirstWiring(tier))
            {
                Tap(tier.sprite_GetReward.transform, "BtnGet", tier.GetReward);
            }
            gift.mPrefab_GiftIcon = Asset<RewardIcon>(gift.mPrefab_GiftIcon, "GiftIcon");
            RewardIcon icon = gift.mPrefab_GiftIcon.GetComponent<RewardIcon>();
            if (FirstWiring(icon))
            {
                Button(gift.mPrefab_GiftIcon, icon.ClickCardRewardIcon);
            }
            gift.mPrefab_FollowersCard = shop.mPrefab_FollowersCard;
            gift.mPrefab_EliteCard = shop.mPrefab_EliteCard;
            gift.mPrefab_DrugCard = shop.mPrefab_DrugCard;
            gift.mPrefab_MaterialCard = shop.mPrefab_MaterialCard;
            foreach (Text value in new[] { gift.mAtk, gift.mHP, gift.mSkillName })
            {
                value.transform.SetParent(Prefab(value.name + "Label", gift.mCardDetail.transform).transform);
            }
            // The 3D card of a reward's detail shows and hides with it.
            gift.mCardPos.SetParent(gift.mCardDetail.transform);
            Tap(gift.mCardDetail.transform, "BtnConfirm", gift.ClickDetailConfirm);
            gift.mCardDetail.SetActive(false);
            Tap(gift, "BtnBack", gift.ClickBack);
            menu.systemUIs[(int)UIID.BAR].GetComponent<BarUI.Bar>().mButton_Activity.GetComponent<Button>().onClick.AddListener(gift.OpenActivityScenen);
        }

        /// <summary>
        /// The tips of a scene (the Menu, the chapter maps and the battle each hold them): the short tips, the consume
        /// tip with its Sure and Cancel and the confirm tip, each text at the child ShowTip reads,
        /// before the buttons.
        /// </summary>
        static void Tips()
        {
            ShowTip tip = Prefab("ShowTip").AddComponent<ShowTip>();
            tip.mLoadUserInfoBG.SetActive(false);
            tip.consumeTip.transform.GetChild(1).GetChild(0).gameObject.AddComponent<Text>();
            Tap(tip.consumeTip.transform, "BtnSure", tip.ClickConsumeSure);
            Tap(tip.consumeTip.transform, "BtnCancel", tip.ClickConsumeCancel);
            tip.consumeTip.SetActive(false);
            tip.mConfirmTip.transform.GetChild(1).gameObject.AddComponent<Text>();
            Tap(tip.mConfirmTip.transform, "BtnConfirm", tip.ClickConfirmTipButton);
            tip.mConfirmTip.SetActive(false);
        }
    }
}

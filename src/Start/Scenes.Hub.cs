/*
 * Wires the hub screens held in menu.systemUIs, each fetched by its UIID: the Bar's clickable map
 * spots and buttons, then the hero, followers, card detail, potion, compose, skill tree, elite and
 * bag screens. Scene children held in prefab fields are destroyed and replaced by Resources
 * prefabs through Asset and Slot. Those two helpers add colliders and scripts only when
 * FirstWiring returns true. Several steps reach objects through parents set earlier, so the
 * reparenting order in the card detail part matters.
 */
using BarUI;
using UnityEngine;
using UnityEngine.UI;

namespace CardGame.Start
{
    public static partial class Scenes
    {
        /// <summary>
        /// The Bar hub as the scene held it: its 3D objects (each with a collider and its click
        /// script, spread across the view), the bubble and back buttons, the chapter locks and the
        /// camera's states; then the hero and card screens' lists and buttons.
        /// </summary>
        static partial void WireHub(MenuMgr menu)
        {
            Bar bar = menu.systemUIs[(int)UIID.BAR].GetComponent<Bar>();
            // The Bar gets one chapter lock per chapter StageMgr reports, and the loop below makes
            // one ClickChapter spot per lock.
            Items(bar, "chapterLocks", StageMgr.GetInstance().GetChaptersIsActive().Length);
            Transform map = bar.wholeMap.transform;
            // Spots sit 100 apart along the map's x axis, from Panda at -300 to PVP at 200.
            Spot<ClickPanda>(map, "Panda", -300);
            Spot<ClickBooks>(map, "Books", -200);
            Spot<ClickSkillBook>(map, "SkillBook", -100);
            Spot<ClickPot>(map, "Pot", 0);
            Spot<ClickMarket>(map, "Market", 100);
            Spot<ClickPVP>(map, "PVP", 200);
            // The Bar's old map collider object is destroyed, and its field now holds the collider
            // of the WorldMap spot at x 400.
            Object.Destroy(bar.mMapCollider.gameObject);
            bar.mMapCollider = Spot<GoToWorldMap>(map, "WorldMap", 400).GetComponent<BoxCollider>();
            for (int i = 1; i <= bar.chapterLocks.Length; i++)
            {
                // Chapter ids start at 1 and continue past WorldMap; for example, chapter 3 has
                // mID 3 at x 700.
                Spot<ClickChapter>(map, "Chapter" + i, 400 + 100 * i).mID = i;
            }
            // The panda spot is found by its name, so the bubble button on the canvas calls that
            // spot's ClickBack.
            ClickPanda panda = map.Find("Panda").GetComponent<ClickPanda>();
            Tap(bar.mCanvasObj.transform, "BtnBubble", panda.ClickBack);
            Tap(bar.mBubble.transform, "BtnTask", bar.ClickTask);
            Tap(bar.mBubble.transform, "BtnMarket", bar.ClickMarket);
            Tap(bar.mBubble.transform, "BtnEmail", bar.ClickEmail);
            // The bubble with its task, market and email buttons starts hidden, as does the back
            // button.
            bar.mBubble.SetActive(false);
            bar.mBackBtn.GetComponent<Button>().onClick.AddListener(bar.ClickBack);
            bar.mBackBtn.SetActive(false);
            Animator camera = bar.selfCamera.GetComponent<Animator>();
            // Each of the four hub views gets its listener type on the Bar camera's Animator.
            camera.AddBehaviour<BarBubbleStateListener>("Bubble", "ToBubble");
            camera.AddBehaviour<BarMapStateListener>("Map", "ToMap");
            camera.AddBehaviour<BarHeroStateListener>("HeroMenu", "ToHeroMenu");
            camera.AddBehaviour<BarPVPStateListener>("PVP", "ToPVP");
            FirstBuy firstBuy = Prefab("FirstBuy", bar.mCanvasObj.transform).AddComponent<FirstBuy>();
            bar.button_FirstBuy.GetComponent<Button>().onClick.AddListener(firstBuy.ClickButtonFB);
            // The first-buy window's buy and back buttons are wired, and the window starts hidden;
            // the Bar's first-buy button calls ClickButtonFB.
            Tap(firstBuy.window_FirstBuy.transform, "BtnBuy", firstBuy.ClickBuy);
            Tap(firstBuy.window_FirstBuy.transform, "BtnBack", firstBuy.ClickBack);
            firstBuy.window_FirstBuy.SetActive(false);
            Prefab("ToturialMgr").AddComponent<ToturialMgr>();
            // This extra camera is tagged "Scroll".
            Add<Camera>("ScrollCamera").tag = "Scroll";

            UIHero hero = menu.systemUIs[(int)UIID.HERO].GetComponent<UIHero>();
            // Asset destroys the scene child in each field and returns the Resources prefab of the
            // given name carrying HeroChosseItems.
            hero.heroPrefabZhou = Asset<HeroChosseItems>(hero.heroPrefabZhou, "heroPrefabZhou");
            hero.heroPrefabShalin = Asset<HeroChosseItems>(hero.heroPrefabShalin, "heroPrefabShalin");
            hero.heroPrefabStan = Asset<HeroChosseItems>(hero.heroPrefabStan, "heroPrefabStan");
            // The three hero backgrounds load as HeroBG0 to HeroBG2, in list order.
            for (int i = 0; i < 3; i++)
            {
                hero.mList_HeroBG.Add(Resources.Load<Sprite>("HeroBG" + i));
            }
            Tap(hero, "BtnFollowers", hero.ClickFollowers);
            Tap(hero, "BtnElite", hero.ClickElite);
            Tap(hero, "BtnSkill", hero.ClickSkill);
            Tap(hero, "BtnDrug", hero.ClickDrug);
            Tap(hero, "BtnBack", hero.ClickBack);

            UIFollowers followers = menu.systemUIs[(int)UIID.Followers].GetComponent<UIFollowers>();
            Items(followers, "heroName", 3);
            followers.followerPrefab = Asset<Game.GameCardSoldier>(followers.followerPrefab, "Follower");
            Tap(followers, "BtnBack", followers.ClickBack);

            UIDetail detail = menu.systemUIs[(int)UIID.CARDDETAIL].GetComponent<UIDetail>();
            foreach (string texts in new[] { "curInfoTitle", "nextInfoTitle", "curInfo", "nextInfo" })
            {
                // Each of the four text arrays gets three entries.
                Items(detail, texts, 3);
            }
            // Each value sits under its label (the skill lines a level deeper), the skill text under its panel's caption.
            foreach (Component value in new Component[] { detail.curQ, detail.nextQ, detail.curInfo[0], detail.nextInfo[0], detail.curInfo[1], detail.nextInfo[1] })
            {
                value.transform.SetParent(Prefab("Label", detail.transform).transform);
            }
            foreach (Text value in new[] { detail.curInfo[2], detail.nextInfo[2] })
            {
                // The skill lines get Label, then Line, then the value, so their label sits two
                // levels above the value.
                value.transform.SetParent(Prefab("Line", Prefab("Label", detail.transform).transform).transform);
            }
            // The current and the next values' labels sit in their panels (the next title too), the card count under its label, the cost in its row.
            Under(Prefab("Current", detail.transform).transform, detail.curQ.transform.parent, detail.curInfo[0].transform.parent, detail.curInfo[1].transform.parent, detail.curInfo[2].transform.parent.parent);
            Under(Prefab("Next", detail.transform).transform, detail.nextQ.transform.parent, detail.nextInfo[0].transform.parent, detail.nextInfo[1].transform.parent, detail.nextInfo[2].transform.parent.parent,
                detail.nextInfoTitle[0]);
            detail.cardNumber.transform.SetParent(Prefab("Label", detail.transform).transform);
            // The upgrade cost ends up as Cost, then Label, then the value.
            detail.upgradeCost.transform.SetParent(Prefab("Label", Prefab("Cost", detail.transform).transform).transform);
            Transform panel = Prefab("SkillPanel", detail.transform).transform;
            // The caption is created before skillInfo is moved in, so the caption comes first in
            // the panel.
            Prefab("Caption", panel);
            detail.skillInfo.transform.SetParent(panel);
            detail.mButton_Upgrade.GetComponent<Button>().onClick.AddListener(detail.ClickUpgrade);
            detail.mButton_Dicompose.GetComponent<Button>().onClick.AddListener(detail.ClickDicompose);
            Tap(detail, "BtnBack", detail.ClickBack);

            UIDrug drug = menu.systemUIs[(int)UIID.DRUG].GetComponent<UIDrug>();
            Items(drug, "heroName", 3);
            drug.prefab_DrugCard = Asset<Game.GameCardDrug>(drug.prefab_DrugCard, "DrugCard");
            // Slot swaps each scene child for its EliteItems prefab with a drop area tagged
            // "EquipItem" or "OwnItem".
            drug.prefab_Equip = Slot(drug.prefab_Equip, "EquipItem");
            drug.prefab_Own = Slot(drug.prefab_Own, "OwnItem");
            // The owned list's content is moved 300 below its parent.
            drug.content_Own.localPosition = new Vector3(0f, -300f, 0f);
            Tap(drug, "BtnBack", drug.ClickBack);
            Tap(drug, "BtnCompose", drug.ClickCompose);

            UICompose compose = menu.systemUIs[(int)UIID.Compose].GetComponent<UICompose>();
            // Compose reuses the potion screen's prefab, so both screens copy the same asset.
            compose.mPrefab_DrugCard = drug.prefab_DrugCard;
            ComposeDetailItems recipe = compose.mDetailItems;
            recipe.mButton_Compose.onClick.AddListener(recipe.OnClickComposeButton);
            Tap(recipe, "BtnBack", recipe.ClickBack);
            // The recipe detail starts hidden.
            recipe.gameObject.SetActive(false);
            Tap(compose.mCompose.transform, "BtnBack", compose.ClickBack);

            // The skill tree: four branches of three slots; each detail value under its bar or caption; the
            // older skill screen, which the detail asks for a leaf skill's base.
            UISkill skill = menu.systemUIs[(int)UIID.SKILL].GetComponent<UISkill>();
            for (int i = 0; i < 4; i++)
            {
                Transform branch = Prefab("Branch" + (i + 1), skill.mContent_SkillTree).transform;
                for (int j = 0; j < 3; j++)
                {
                    // The object created here must already carry SkillItems and a Button, or the
                    // next line throws. Items are named Skill1_0 to Skill4_2, and each opens its
                    // own detail.
                    SkillItems item = Prefab("Skill" + (i + 1) + "_" + j, branch).GetComponent<SkillItems>();
                    item.GetComponent<Button>().onClick.AddListener(item.ShowDetail);
                }
            }
            // The skill card prefab carries GameCardSkill.
            skill.mPrefab_SkillCard = Asset<Game.GameCardSkill>(skill.mPrefab_SkillCard, "SkillCard");
            SkillDetailItems skillDetail = skill.mSkillDetail;
            Transform slider = Prefab("Slider", skillDetail.transform).transform;
            // The bar's fill image, the slider's first child, before the percent label.
            Prefab("Fill", slider).AddComponent<Image>();
            skillDetail.mSliderPercent.transform.SetParent(slider);
            // The upgrade cost and the upgrade info each get a holder object of their own.
            skillDetail.mUpgradeCostNum.transform.SetParent(Prefab("Cost", skillDetail.transform).transform);
            skillDetail.mUpgradeInfo.transform.SetParent(Prefab("Info", skillDetail.transform).transform);
            Tap(skill, "BtnBack", skill.ClickBack);
            // Adding SkillUI.Skill runs its Awake, which stores the static instance that
            // GetInstance returns to the skill detail.
            Add<SkillUI.Skill>("Skill");

            // The elite screen: its slots and card as the potion screen's, a filter button per cost with its highlight.
            UIElite elite = menu.systemUIs[(int)UIID.Elite].GetComponent<UIElite>();
            Items(elite, "heroName", 3);
            elite.prefab_EliteCard = Asset<Game.GameCardNeutra>(elite.prefab_EliteCard, "EliteCard");
            // The elite slots are built the same way as the potion slots, and the elite card
            // prefab carries GameCardNeutra.
            elite.prefab_EliteCard_Equip = Slot(elite.prefab_EliteCard_Equip, "EquipItem");
            elite.prefab_EliteCard_Own = Slot(elite.prefab_EliteCard_Own, "OwnItem");
            elite.content_Own.localPosition = new Vector3(0f, -300f, 0f);
            // A negative value gets "BtnAll" and any other value gets "BtnCost" plus its number;
            // the loop stops at the enum's member count minus one. Each button's highlight starts
            // hidden.
            for (int cost = (int)SerchType.All; cost < System.Enum.GetValues(typeof(SerchType)).Length - 1; cost++)
            {
                Prefab("Highlight", Prefab(cost < 0 ? "BtnAll" : "BtnCost" + cost, elite.serchButtons).transform).SetActive(false);
            }
            Tap(elite, "BtnOwnLeft", elite.ClickOwnLeft);
            Tap(elite, "BtnOwnRight", elite.ClickOwnRight);
            Tap(elite, "BtnBack", elite.ClickBack);

            // The bag, opened from the hub's menu list: a pack to drag onto the table, the result
            // window with five card places, its confirm and open-another buttons; the UI camera.
            UIBag bag = menu.systemUIs[(int)UIID.Bag].GetComponent<UIBag>();
            // The bag opens from the menu list's settings through SwitchToSubUIByID, not from a
            // button of its own.
            Tap(UIMenuList.Instance.mAllSettings.transform, "BtnBag", () => menu.SwitchToSubUIByID(UIID.Bag));
            bag.mPrefab_Package = Asset<PackageItems>(bag.mPrefab_Package, "Package");
            // The pack's drop target is cardPos, placed 200 below with a collider on the DeskPos
            // layer.
            bag.cardPos.gameObject.AddComponent<BoxCollider>();
            bag.cardPos.gameObject.layer = LayerMask.NameToLayer("DeskPos");
            bag.cardPos.localPosition = new Vector3(0f, -200f, 0f);
            for (int i = 0; i < 5; i++)
            {
                // The result window gets five card places, Place0 to Place4.
                Prefab("Place" + i, bag.mContent_Result);
            }
            bag.mPrefab_FollowersCard = Asset<Game.GameCardSoldier>(bag.mPrefab_FollowersCard, "FollowerCard");
            bag.mPrefab_EliteCard = Asset<Game.GameCardNeutra>(bag.mPrefab_EliteCard, "EliteCard");
            // The bag reuses the potion screen's card prefab.
            bag.mPrefab_DrugCard = drug.prefab_DrugCard;
            bag.mPrefab_MaterialCard = Asset<Game.GameCardMaterial>(bag.mPrefab_MaterialCard, "MaterialCard");
            foreach (GameObject button in new[] { bag.mButtons_Confirm, bag.mButton_BuyAnother })
            {
                // The confirm and open-another buttons are moved into the result window, so they
                // hide with it.
                button.transform.SetParent(bag.mWindow_Result.transform);
            }
            bag.mButtons_Confirm.GetComponent<Button>().onClick.AddListener(bag.ClickSure);
            bag.mButton_BuyAnother.GetComponent<Button>().onClick.AddListener(bag.ClickOpenAnotherOne);
            bag.mWindow_Result.SetActive(false);
            Tap(bag, "BtnBack", bag.ClickBack);
            // The UI camera is tagged "ui".
            Add<Camera>("UICamera").tag = "ui";
        }

        /// <summary>
        /// A card slot prefab (EliteItems): a locked mark and, below its card, a drop area tagged as the code's raycast expects.
        /// </summary>
        static GameObject Slot(GameObject filled, string tag)
        {
            // Object.Destroy takes effect at the end of the frame, so filled.name can still be
            // read on the next line to load the same-named prefab.
            Object.Destroy(filled);
            EliteItems slot = Resources.Load<GameObject>(filled.name).GetComponent<EliteItems>();
            // When FirstWiring is false, the prefab is returned as loaded, with no lock mark or
            // drop area added.
            if (!FirstWiring(slot.gameObject))
            {
                return slot.gameObject;
            }
            Items(slot, "locking", 1);
            GameObject desk = Prefab("Desk", slot.transform);
            // The drop area sits 100 below the slot on the DeskPos layer, tagged with the caller's
            // tag.
            desk.transform.localPosition = new Vector3(0f, -100f, 0f);
            desk.AddComponent<BoxCollider>();
            desk.tag = tag;
            desk.layer = LayerMask.NameToLayer("DeskPos");
            return slot.gameObject;
        }

        /// <summary>
        /// A prefab the screen copies, in place of the scene child its field filled with: a
        /// tappable 3D object (a collider) carrying T.
        /// </summary>
        static GameObject Asset<T>(GameObject filled, string name) where T : Component
        {
            // Destroys the scene child and loads the same-named prefab, which gets a collider and
            // T only when FirstWiring returns true.
            Object.Destroy(filled);
            GameObject prefab = Resources.Load<GameObject>(name);
            if (FirstWiring(prefab))
            {
                prefab.AddComponent<BoxCollider>();
                prefab.AddComponent<T>();
            }
            return prefab;
        }

        static T Spot<T>(Transform map, string name, float x) where T : Component
        {
            // The new spot sits at x along the map, with a collider for taps. The script is
            // returned so that a caller can set fields such as ClickChapter.mID.
            GameObject go = Prefab(name, map);
            go.transform.localPosition = new Vector3(x, 0f, 0f);
            go.AddComponent<BoxCollider>();
            return go.AddComponent<T>();
        }
    }
}

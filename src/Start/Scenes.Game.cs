/*
 * Builds the battle scene in code, setting every field before anything runs: the camera clip
 * events, one inactive root holding GameLogic and its components, both players, ten desk slots and
 * the hand slot, the Ready, Game and Result state objects with six stages, the battle menu, the
 * result layers and the guide overlay. CardPrefab and Player wire a loaded prefab only when it has
 * no GameCardBase, so a later build reuses it as it is. The stage and state arrays are indexed by
 * their enums, so their order must follow EGameStage and Ready, Game, Result. The root is
 * activated only as the last step.
 */
using System.Collections.Generic;
using Game;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace CardGame.Start
{
    public static partial class Scenes
    {
        /// <summary>
        /// The battle scene: GameLogic with its players, desk slots (0-9 and the hand slot), state
        /// objects and stages, the card managers and prefabs, the menu, the result layers and the
        /// camera whose clips' events start the match and lay out the prizes.
        /// </summary>
        static partial void WireGame()
        {
            // Each clip name maps to the methods to call and their times in the clip, built with
            // Clip; "Pve1" and "PvpStart1" share one array instance, and "prize" calls Hideedge at
            // 0.5 before ShowCardOver at 1.
            Animator.Events["Pve1"] = Animator.Events["PvpStart1"] = new[] { Clip("GameStart", 1f) };
            Animator.Events["win"] = new[] { Clip("ShowPrizeCard", 1f) };
            Animator.Events["prize"] = new[] { Clip("Hideedge", 0.5f), Clip("ShowCardOver", 1f) };
            Add<EventSystem>("EventSystem");
            Tips();
            GameObject root = new GameObject("Battle");
            // Everything below is built under this inactive root, and root.SetActive(true) at the
            // end activates it only after all fields are set.
            root.SetActive(false);
            Prefab("Control", root.transform).AddComponent<Control>().IsConnectUI = true;
            GameObject logicObj = Prefab("GameLogic", root.transform);
            GameLogic logic = logicObj.AddComponent<GameLogic>();
            // These four prefabs are shared by GameCardMgr, the place-card effects and the PvE win
            // layer, so each card type comes from one wired asset.
            GameObject card = CardPrefab<GameCardSoldier>(EGameObjType.Soldier), neutral = CardPrefab<GameCardNeutra>(EGameObjType.Neutra),
                skill = CardPrefab<GameCardSkill>(EGameObjType.Skill), potion = CardPrefab<GameCardDrug>(EGameObjType.Potion);
            GameCardMgr cards = logicObj.AddComponent<GameCardMgr>();
            cards.solderCardPrefabs = card;
            cards.NeutraCardPrefabs = neutral;
            cards.skillCardPrefabs = skill;
            cards.DrugCardPrefabs = potion;
            // These ten components are added to GameLogic with no fields set here.
            foreach (System.Type t in new[] { typeof(GameCardBox), typeof(HandCardTouchMgr), typeof(GameRobot), typeof(GameHeartBeat), typeof(VoiceMgr),
                typeof(PrestrainEffect), typeof(ShowBigCard), typeof(EnjoyMgr), typeof(EffectTransfer), typeof(CenterEffect) })
            {
                logicObj.AddComponent(t);
            }
            PlayRecordsMgr records = logicObj.AddComponent<PlayRecordsMgr>();
            records.CardCoinPrefab = Resources.Load<GameObject>("CardCoin");
            // The coin gets two backgrounds: index 0 is LocalCoin and index 1 is EnemyCoin.
            records.CardCoinPrefab.AddComponent<CardCoin>().cardbg = new[] { Resources.Load<Sprite>("LocalCoin"), Resources.Load<Sprite>("EnemyCoin") };
            DealCardID deal = logicObj.AddComponent<DealCardID>();
            // Each of the three heroes gets two card ids.
            deal.zhouxinglong = new[] { 100001, 100002 };
            deal.shalin = new[] { 100101, 100102 };
            deal.sitan = new[] { 100201, 100202 };
            GameRobotScore score = logicObj.AddComponent<GameRobotScore>();
            // Each weight's min and max are set equal, so it has one value: player hero and
            // follower HP -1, AI HP and both desk card counts 1, player follower deaths 5, AI
            // follower deaths -5.
            score.PlayerHeroHpMin = score.PlayerHeroHpMax = score.PlayerFollowHpMin = score.PlayerFollowHpMax = -1f;
            score.AiHeroHpMin = score.AiHeroHpMax = score.AiFollowHpMin = score.AiFollowHpMax = score.AIDeskCardNum = score.playerDeskCardNum = 1f;
            score.PlayerfollowDieMin = score.PlayerfollowDieMax = 5f;
            score.AiFollowDieMin = score.AiFollowDieMax = -5f;

            // The last argument places each first hand card: the local one at y -3, the enemy's at
            // y 3.
            Player(logic.localPlayer, true, -3f);
            Player(logic.enemyPlayer, false, 3f);
            logic.Camera.AddComponent<Animator>();
            logic.Camera.AddComponent<ShakeCamera>();
            logic.Camera.AddComponent<CameraEffect>();
            // Six ScenePos entries, as many as the sky materials loaded next.
            Items(logic, "ScenePos", 6);
            for (int i = 0; i < 6; i++)
            {
                logic.skyBoxMaterial.Add(Resources.Load<Material>("Sky" + i));
            }

            // The desk: own slots 0-3 and 8 (hero), the enemy's 4-7 and 9, over the DeskPos plane;
            // the hand slot under the own hand.
            GameObject desk = new GameObject("Desk");
            desk.transform.SetParent(root.transform);
            desk.layer = LayerMask.NameToLayer("DeskPos");
            // A 20 by 20 collider on the DeskPos layer covers the board plane, so a raycast over
            // the board hits it.
            desk.AddComponent<BoxCollider>().size = new Vector3(20f, 20f, 1f);
            logic.deskIndx = new GameObject[10];
            for (int i = 0; i < 10; i++)
            {
                // Enemy index: 0-3 map to 4-7, 4-7 map back to 0-3, and 8 and 9 swap (17 - i).
                // Slots 0-7 sit in rows of four at x -2.25, -0.75, 0.75, 2.25, with own slots at y
                // -1 and the enemy's at 1; the heroes sit at (-4, ∓1.5). For example, slot 6 gets
                // enemy index 2 and position (0.75, 1, 0).
                logic.deskIndx[i] = Slot("Slot" + i, desk.transform, (byte)i, (byte)(i < 4 ? i + 4 : i < 8 ? i - 4 : 17 - i),
                    i < 8 ? new Vector3(i % 4 * 1.5f - 2.25f, i < 4 ? -1f : 1f, 0f) : new Vector3(-4f, i == 8 ? -1.5f : 1.5f, 0f));
            }
            // The hand slot uses the same index for both sides, and its collider is stretched to
            // 12 by 1 along the local hand row at y -3.
            Slot("HandSlot", root.transform, (byte)SlotIdx.HandDeskSlot, (byte)SlotIdx.HandDeskSlot, new Vector3(0f, -3f, 0f)).GetComponent<BoxCollider>().size = new Vector3(12f, 1f, 1f);

            // The state objects and the stages in EGameStage order.
            GameObject states = Prefab("States", root.transform);
            // The state enums line up one-to-one with gameStateList below: Ready, Game, Result.
            logic.gameStateEnumList = new[] { EGameState.Ready, EGameState.Game, EGameState.Result };
            logic.firstGameState = EGameState.Ready;
            GameObject ready = Prefab("Ready", states.transform);
            ready.AddComponent<GameState>();
            GS_Game game = Prefab("Game", states.transform).AddComponent<GS_Game>();
            GS_Result result = Prefab("Result", states.transform).AddComponent<GS_Result>();
            logic.gameStateList = new[] { ready, game.gameObject, result.gameObject };
            foreach (GameObject state in logic.gameStateList)
            {
                // Every state object starts inactive.
                state.SetActive(false);
            }
            System.Type[] stageTypes = { typeof(StageGameStart), typeof(StartTurnAndDealCard), typeof(StagePlaceCard), typeof(StageSettleResult), typeof(StageEnemyTurn), typeof(StageGameEnd) };
            game.stages.stages = new StageBase[stageTypes.Length];
            for (int i = 0; i < stageTypes.Length; i++)
            {
                // Each stage's enum value is its index, so stageTypes must follow EGameStage
                // order; the casts through EGameStage.PlaceCard and SettleResult below depend on
                // it.
                game.stages.stages[i] = (StageBase)Prefab(stageTypes[i].Name, game.stages.transform).AddComponent(stageTypes[i]);
                game.stages.stages[i].stage = (EGameStage)i;
            }
            StagePlaceCard place = (StagePlaceCard)game.stages.stages[(int)EGameStage.PlaceCard];
            CardActionAndEffect actions = place.cardeffect;
            // The place-card stage's CardActionAndEffect moves under the Game state object and is
            // also handed to the settle stage.
            actions.transform.SetParent(game.transform);
            actions.placecard = place;
            actions.SoliderCardPrefab = card;
            actions.NeutraCardPrefab = neutral;
            // The settle stage's own effect object is destroyed, so both stages work through one
            // effect object and one end-turn button.
            UnityEngine.Object.Destroy(((StageSettleResult)game.stages.stages[(int)EGameStage.SettleResult]).cardeffect.gameObject);
            ((StageSettleResult)game.stages.stages[(int)EGameStage.SettleResult]).cardeffect = actions;
            ((StageSettleResult)game.stages.stages[(int)EGameStage.SettleResult]).endButton = place.endButton;
            // The end-turn button calls place.Endturn and starts hidden.
            Button(place.endButton, place.Endturn).SetActive(false);
            place.endButton.AddComponent<BtnEffect>();

            // The battle menu and the result layers.
            BtnMgr buttons = logicObj.AddComponent<BtnMgr>();
            // The battle menu button starts hidden, as do the menu layer and the KeepOutCube.
            Button(place.MenuBtn, buttons.MenuBtn).SetActive(false);
            buttons.MenuLayer.SetActive(false);
            buttons.KeepOutCube.SetActive(false);
            Button(Prefab("BtnContinue", buttons.MenuLayer.transform), buttons.ContinueGame);
            Button(Prefab("BtnSurrender", buttons.MenuLayer.transform), buttons.Surrender);
            Button(Prefab("BtnBack", buttons.MenuLayer.transform), buttons.BackBtnCallback);
            foreach (GameObject sound in new[] { buttons.GameAudioOn, buttons.GameAudioOff })
            {
                sound.transform.SetParent(buttons.MenuLayer.transform);
                // Both the audio-on and the audio-off objects call the same ChangeGameVoice.
                Button(sound, buttons.ChangeGameVoice);
            }
            buttons.Gamebgm.transform.SetParent(buttons.MenuLayer.transform);
            // The background-music slider reports each value change to VolumeChanged.
            buttons.Gamebgm.AddComponent<Slider>().onValueChanged.AddListener(buttons.VolumeChanged);
            result.pveWinLayer.gameObject.SetActive(false);
            result.pveWinLayer.SoldierCardPrefab = card;
            result.pveWinLayer.NeutralCard = neutral;
            result.pveWinLayer.SkillCardPrefab = skill;
            result.pveWinLayer.DrugCardPrefab = potion;
            result.pveWinLayer.MaterialCard = CardPrefab<GameCardMaterial>(EGameObjType.Material);
            // The win layer's confirm button calls the same back callback as the menu's back
            // button.
            Button(result.pveWinLayer.SureBtn, buttons.BackBtnCallback).SetActive(false);
            Items(result.pveWinLayer, "Cardpos", 5);
            foreach (GameObject pos in result.pveWinLayer.Cardpos)
            {
                // All five prize card positions start hidden.
                pos.SetActive(false);
            }
            result.pveFailLayer.gameObject.SetActive(false);
            Button(Prefab("BtnBack", result.pveFailLayer.transform), buttons.BackBtnCallback);
            result.pvpResultLayer.gameObject.SetActive(false);
            WirePvpGame(result.pvpResultLayer, buttons);

            // The beginner guide's overlay: a screen tap moves its battle steps on.
            ToturialMgr guide = Prefab("Toturial", root.transform).AddComponent<ToturialMgr>();
            // The guide gets five card positions and five animations; tapping its screen backdrop
            // calls ClickScreenHaveArrow.
            Items(guide, "mCardPos", 5);
            Items(guide, "mAnimation", 5);
            Button(guide.mToturialScreenBack, guide.ClickScreenHaveArrow);
            root.SetActive(true);
        }

        /// <summary>
        /// Pairs a method name with its time, the entry type of Animator.Events.
        /// </summary>
        static KeyValuePair<string, float> Clip(string method, float time)
        {
            return new KeyValuePair<string, float>(method, time);
        }

        /// <summary>
        /// The same GameObject is returned, so a caller can chain SetActive or GetComponent onto
        /// it.
        /// </summary>
        static GameObject Button(GameObject go, UnityEngine.Events.UnityAction click)
        {
            go.AddComponent<Button>().onClick.AddListener(click);
            return go;
        }

        /// <summary>A card prefab: its view, touch (in hand when dealt), effects and collider.</summary>
        static GameObject CardPrefab<T>(EGameObjType type) where T : GameCardBase
        {
            // The resource name is "Card" plus the enum name, so Soldier loads "CardSoldier". The
            // GameCardBase check returns an already wired prefab unchanged, so repeated calls for
            // one type add no second set of components.
            GameObject go = Resources.Load<GameObject>("Card" + type);
            if (go.GetComponent<GameCardBase>() == null)
            {
                go.AddComponent<T>().cardType = type;
                GameCardTouch touch = go.AddComponent<GameCardTouch>();
                touch.CardType = type;
                touch.TouchState = CardTouchState.OnHand;
                go.AddComponent<SkillEffect>();
                go.AddComponent<BoxCollider>();
            }
            return go;
        }

        static void Player(GameObject go, bool local, float handY)
        {
            GamePlayer player = go.AddComponent<GamePlayer>();
            player.islocal = local;
            // Each player gets a fresh DeskCard list, while both share the one HeroCard prefab,
            // which is wired only once by the check below.
            player.DeskCard = new List<GameObject>();
            player.HeroCardPrefabs = Resources.Load<GameObject>("HeroCard");
            if (player.HeroCardPrefabs.GetComponent<GameCardBase>() == null)
            {
                player.HeroCardPrefabs.AddComponent<GameCardHero>().cardType = EGameObjType.Hero;
                player.HeroCardPrefabs.AddComponent<SkillEffect>();
                player.HeroCardPrefabs.AddComponent<BoxCollider>();
            }
            player.firstHandCard.transform.position = new Vector3(0f, handY, 0f);
            // The cost background starts hidden.
            player.costBg.SetActive(false);
        }

        static GameObject Slot(string name, Transform parent, byte local, byte enemy, Vector3 position)
        {
            GameObject go = new GameObject(name);
            go.transform.SetParent(parent);
            // Slots use the DeskSlot layer, separate from the DeskPos layer of the board plane.
            go.layer = LayerMask.NameToLayer("DeskSlot");
            go.transform.position = position;
            go.AddComponent<BoxCollider>();
            DeskSlot slot = go.AddComponent<DeskSlot>();
            // mSlotIdx and the local index are always equal, and only the enemy index differs.
            slot.mSlotIdx = slot.localSlotIndx = local;
            slot.enemySlotIndx = enemy;
            return go;
        }
    }
}

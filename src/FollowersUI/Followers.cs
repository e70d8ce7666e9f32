/*
 * Builds the followers panel, a scrolling grid of 3D cards for the player's owned cards that can
 * be filtered by cost. OnRestart calls InitInfo, which loads the owned cards and starts
 * initBigCardsPanel. That coroutine rebuilds the empty slot objects, sizes the content, waits one
 * frame, fits the 3D card camera, and then lets CreateAllCards put one card in each needed slot.
 * showUniCards is the list on show, and showUniCardsObj holds the created card objects in the same
 * order. Scrolling updates the page markers and moves the cards back onto their slots one frame
 * later.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using ClientNetMsg;
using DevelopEngine;
using Game;
using LitJson;
using NewResourceSolution;
using UnityEngine;
using UnityEngine.UI;
using ClientNetMsg.DataDef;

namespace FollowersUI
{
	/// <summary>
	/// A click event for a Button that flips chosen on each click and passes the button's id and
	/// the new state to handler; ClickChoseByCostBtn clears chosen on the button that was chosen
	/// before.
	/// </summary>
	internal class ChoseByCostClick : Button.ButtonClickedEvent{
		public delegate void ClickHandler(int a, bool chosenFlag);
		public int mId;
		public bool chosen;
		public ClickHandler handler;
		public ChoseByCostClick() {
			AddListener(OnClick);
		}
		void OnClick() {
			chosen = !chosen;
			handler.Invoke(mId, chosen);
            BgmCtrl.instance.effectCtrl.PlayEffect("switchTab");
        }
    }
	
	public class Followers : MonoBehaviour,IUIBase
	{
		public static Followers instance;

		private int topPadding = 3;
		private int cellSizeH = 115;
		private int groupCellH = 103;
		private int addGroupCellH = 75;
		int cardsCount;//实际卡牌数量
		int posCount; //填充列数
		public GameObject cardSV;
		public GameObject cardsContent;

		int cardStartIndex;
		float startXPoint;
		int spacingY;
		float tmpCardsHeight;//当前卡片整体高度

		List<ClientNetMsg.DataDef.CDItemCard> uniCards;
		List<ClientNetMsg.DataDef.CDItemCard> showUniCards;
		public Image mBackgroud;
		Color mOriginBackgroudColor;
		bool touchable = true;
		//碰撞节点
		public GameObject minPObj;
		public GameObject maxPObj;
		public GameObject mCard3dPrefab;
		Canvas selfCanvas;

		public Camera mCamera3dCard;
		float cardScaleFactor;

		public Text mHeroTxt;
		public Text mTip;

		public Transform pageTags;
		private List<GameObject> showUniCardsObj = new List<GameObject>();
		/// <summary>
		/// Filter buttons are indexed by the cost id they filter on; chosenID -1 means no filter is
		/// active.
		/// </summary>
		private GameObject[] choseBtns = new GameObject[6];
		private int chosenID = -1;

		/// <summary>
		/// The refresh event is handled only while the panel is enabled.
		/// </summary>
		void OnEnable() {
			EventMgr.AddEventHandler("FreshCardInfo", FreshCardInfo);
		}

		void OnDisable() {
			EventMgr.RemoveEventHandler("FreshCardInfo", FreshCardInfo);
		}

		void Awake()
		{
			// Set in Awake so CardItem can reach the panel through Followers.instance.
			instance = this;
			mOriginBackgroudColor = mBackgroud.color;
			Color tmpColor = mOriginBackgroudColor;
			// The background is shown at 70% alpha, and its original colour is kept.
			tmpColor.a = 0.7f;
			mBackgroud.color = tmpColor;

			selfCanvas = GetComponent<Canvas>();
		}

		// Use this for initialization
		void Start()
		{
			mTip.text = StrMgr.Get(646);
		}

		// Update is called once per frame
		void Update()
		{

		}

		public void OnRestart(int tabIndex = 0, UIID fromUI = UIID.EMPTY, int fromTabIndex = 0)
		{

			InitInfo();

		}

		private void InitInfo()
		{
			TopMenuUI.TopMenu.instance.SwitchMenuBtn(TopMenuUI.TopMenu.TabBtnType.FOLLOWERS);
			// A current hero must exist, and its proto ID must be in the hero table.
			HeroConfigData tmpData = StaticDataMgr.mInstance.heroConfigDataMap[HeroMgr.GetInstance().GetCurHero().mProtoID];
			mHeroTxt.text = tmpData.Name + " Lv." + HeroMgr.GetInstance().GetCurHero().mLevel;

			uniCards = ItemMgr.GetInstance().GetOwnUniCards();
			// With no filter, showUniCards is the same list object as uniCards; only filtering
			// makes a new list.
			showUniCards = uniCards;
			StartCoroutine(initBigCardsPanel());
		}

		private void EnterAnim()
		{
		}

		private void ExitAnim()
		{
		}


		public GameObject GetCanvasObj()
		{
			return gameObject;
		}

		/// <summary>
		/// When a new cost is chosen, the old button is reset and only cards whose config cost
		/// equals the id are kept (id 3 keeps cost-3 cards). When the chosen button is clicked
		/// again, the full list comes back. Both paths rebuild the panel.
		/// </summary>
		private void ClickChoseByCostBtn(int id, bool mChosen) {
			if(mChosen) {//之前没有选中
				if(chosenID != -1 && chosenID != id) {//选择新的
					choseBtns[chosenID].GetComponent<Image>().sprite = Resources.Load("Images/UI/Followers/shaixuan01", typeof(Sprite)) as Sprite;
					ChoseByCostClick tmp = choseBtns[chosenID].GetComponent<Button>().onClick as ChoseByCostClick;
					tmp.chosen = false;
				}
				choseBtns[id].GetComponent<Image>().sprite = Resources.Load("Images/UI/Followers/shaixuan02", typeof(Sprite)) as Sprite;
				chosenID = id;
				showUniCards = new List<ClientNetMsg.DataDef.CDItemCard>();
				foreach(var x in uniCards) {
					if(StaticDataMgr.mInstance.cardConfigDataMa[x.mProtoID].mCost == id) {
						showUniCards.Add(x);
					}
				}
				StartCoroutine(initBigCardsPanel());
            } else {//之前选中
				choseBtns[id].GetComponent<Image>().sprite = Resources.Load("Images/UI/Followers/shaixuan01", typeof(Sprite)) as Sprite;
				chosenID = -1;

				showUniCards = uniCards;
				StartCoroutine(initBigCardsPanel());
			}
		}

		public void CreateBigCard(int index, Transform parent) {
			GameObject cardObj = GameObject.Instantiate(mCard3dPrefab) as GameObject;
			cardObj.transform.SetParent(parent);

			// Destroy takes effect at the end of the frame, so GameCardTouch is removed later,
			// while CardItem is added right away.
			Destroy(cardObj.GetComponent<GameCardTouch>());
			CardItem cardItem = cardObj.AddComponent<CardItem>();
			cardItem.SetCDItemCard(showUniCards[index]);
			showUniCardsObj.Add(cardObj);

			GameCardBase baseCard = cardObj.GetComponent<GameCardBase>();
			GameCardObj gameCard = new GameCardObj();
			gameCard.mProtoID = showUniCards[index].mProtoID;
			gameCard.mType = EGameObjType.Neutra;
			baseCard.SetCardInfo(gameCard);
			baseCard.ReceiveSkill();

			CardUIUPEffect(cardObj, showUniCards[index]);
			UIUtil.GetInstance().TraverseObjAllChildernAndSetUILayer(cardObj, "UI3dCard");
			// The scale factor fits the card into a 145 by 230 box as seen by the 3D card camera.
			cardScaleFactor = UIUtil.GetInstance().GetCardScaleFactorForNuetral(cardObj, mCamera3dCard, selfCanvas, 145f, 230f);
			cardObj.transform.localScale = new Vector3(cardScaleFactor, cardScaleFactor, cardScaleFactor);

			if (!MenuMgr.instance.isVRFlagf) {
				// The slot's screen point under the canvas camera is turned back into a world
				// point through the 3D card camera, so the card appears over its slot.
				cardObj.transform.position = mCamera3dCard.ScreenToWorldPoint(selfCanvas.worldCamera.WorldToScreenPoint(parent.position));
			} else {
				cardObj.transform.position = parent.position;
				cardObj.transform.localRotation = Quaternion.Euler(Vector3.zero);
				// In VR the card sits on the slot itself with a fixed scale of 320.
				cardObj.transform.localScale = new Vector3(320, 320, 320);
			}

			if (HeroMgr.GetInstance().JudgeCurHeroEquipElite(showUniCards[index].mID)) {
				cardObj.GetComponent<SkillEffect>().ShowEquip();
			} else {
				cardObj.GetComponent<SkillEffect>().CloseEquip();
			}
		}


		/// <summary>
		/// The upgrade marker shows only if the money covers the coin cost, there are enough
		/// material cards, and the quality is below the highest. For example, money 500 against
		/// cost 400, with 3 of 3 materials and quality 2 of 5, shows it.
		/// </summary>
		public void CardUIUPEffect(GameObject card, ClientNetMsg.DataDef.CDItemCard cdItem)
		{
			CardConfigData data = StaticDataMgr.mInstance.cardConfigDataMa[cdItem.mProtoID];
			int curMatCount = cdItem.mMaterialCardCount;//当前对应的升级卡片数目
			int needMatCount = data.UpgradeBaseCnt;//所需升级卡牌数目
			if (PlayerMgr.GetInstance().mLocalPlayer.GetAccount().mMoney >= data.UpgradeCoinCnt &&
				curMatCount >= needMatCount  && data.mQuality < data.mHighestQuality) {
				card.GetComponent<SkillEffect>().ShowCardUp();
			} else {
				card.GetComponent<SkillEffect>().CloseCardUp();
			}
		}

		public void FreshElitePanelUpEffect() {
			// Indexes showUniCardsObj with showUniCards.Count, so both lists must be the same
			// length, as they are once CreateAllCards has finished.
			for(int i = 0; i < showUniCards.Count; i++) {
				CardUIUPEffect(showUniCardsObj[i], showUniCardsObj[i].GetComponent<CardItem>().GetCDItemCard());
			}
		}

		public void ClickCard()
		{
		}

		void MoveAction(GameObject obj, GameObject to, string endCallBack, float time)
		{
			Hashtable moveArgs = new Hashtable();
			moveArgs.Add("position", to.transform.position);
			moveArgs.Add("time", time);
			// An oncomplete message is added only for a callback name that is not empty, and it
			// goes to this panel's object.
			if (!(string.Empty == endCallBack) && endCallBack != null)
			{
				moveArgs.Add("oncomplete", endCallBack);
				moveArgs.Add("oncompletetarget", this.gameObject);
			}

			iTween.MoveTo(obj, moveArgs);
		}

		int GetCardGroupId(int mProtoID) {
			return StaticDataMgr.mInstance.cardConfigDataMa[mProtoID].mCardGroup;
		}

		public void ShowCardDetail(GameObject cardObj)
		{
		}

		public void OnQuit()
		{

			MenuMgr.instance.SubUIAnimEnd();
		}

		public void SpecifyCardCameraVPort()
		{
			Set3DCardCameraViewPort();
		}

		private void Set3DCardCameraViewPort()
		{
			UIUtil.SetCameraViewport(mCamera3dCard, selfCanvas.worldCamera, minPObj, maxPObj);

		}
		IEnumerator initBigCardsPanel()
		{
			UIUtil.ClearAllChildren(cardsContent.transform);
			cardsCount = showUniCards.Count;
			// There are always at least 10 slots: 4 cards give 10 slots, 13 cards give 13.
			if (cardsCount <= 10) {
				posCount = 10;
			} else {
				posCount = cardsCount;
			}

			//填充空的位置
			for (int i = 0; i < posCount; i++) {
				GameObject cardObj = new GameObject();
				cardObj.AddComponent<RectTransform>();
				cardObj.transform.SetParent(cardsContent.transform);
			}

			RectTransform mcontentRect = cardsContent.transform as RectTransform;
			// Width is 8 + 184 for each of ceil(posCount / 2) columns, minus 14; 10 slots give 5
			// columns and a width of 8 + 920 - 14 = 914.
			mcontentRect.sizeDelta = new Vector2(8f + 184f * Mathf.Ceil(posCount / 2f) - 14f, 0);
			// Waiting one frame lets layout place the new slots before the camera viewport and the
			// card positions are read from them.
			yield return null;
			//重新设置3d卡片摄像机的位置
			SpecifyCardCameraVPort();
			CreateAllCards();
		}

		void CreateAllCards() {
			showUniCardsObj.Clear();
			for (int i = 0; i < cardsCount; i++) {
				int position = 0;
				// Even indices fill the first half of the slot children and odd ones the second
				// half; with 10 slots, cards 0, 1, 2, 3 go to slots 0, 5, 1, 6.
				if (i % 2 == 0) {
					position = i / 2;
				} else {
					position = Mathf.CeilToInt(posCount / 2f) + i / 2;
				}

				CreateBigCard(i, cardsContent.transform.GetChild(position));
			}
		}

		public void ScrollChange(Vector2 param)
		{
			// The horizontal scroll value is split into five pages of 0.2 each and clamped to
			// 0..4: 0.45 gives page 2, and 1.0 gives 5, clamped to 4.
			int curPage = Mathf.FloorToInt(param.x / 0.2f);
			if (curPage < 0) {
				curPage = 0;
			} else if (curPage > 4) {
				curPage = 4;
			}

			for (int i = 0; i < pageTags.childCount; i++) {
				if (i == curPage) {
					pageTags.GetChild(i).GetChild(0).gameObject.SetActive(true);
				} else {
					pageTags.GetChild(i).GetChild(0).gameObject.SetActive(false);
				}
			}

			// The cards are drawn by a separate camera, so after scrolling their positions are
			// worked out again from the slots' screen positions.
			StartCoroutine(ResetCardPosition());
		}

		IEnumerator ResetCardPosition() {
			//一个牌一个牌的遍历
			yield return null;
			for (int i = 0; i < cardsContent.transform.childCount; i++) {
				Transform tmpPos = cardsContent.transform.GetChild(i);
				// Only the first child of each slot is treated as its card; empty slots are
				// skipped.
				if (tmpPos.childCount > 0) {
					Transform card = tmpPos.GetChild(0);
					if(!MenuMgr.instance.isVRFlagf) {
						card.position = mCamera3dCard.ScreenToWorldPoint(selfCanvas.worldCamera.WorldToScreenPoint(tmpPos.position));
					} else {
						card.position = tmpPos.position;
					}
				}
			}
		}

		void FreshCardInfo(System.Object mNewCDItemCard)
		{

			UIUtil.Log("=followers=刷新原系统界面的卡牌=负责刷新小牌===========");
			ClientNetMsg.DataDef.CDItemCard temp = mNewCDItemCard as ClientNetMsg.DataDef.CDItemCard;

			if (cardSV.activeInHierarchy)
			{
				for (int i = 0; i < cardsContent.transform.childCount-1; i++) {
				}
			}
		}
	}
}

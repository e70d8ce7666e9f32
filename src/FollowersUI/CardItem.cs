/*
 * Drives one card in the followers and elite panels: it holds the card's network record and its
 * static config, and turns pointer input into either a drag or a click. OnMouseDown records the
 * press point and a grab offset, OnMouseDrag turns on drag mode once the pointer has moved and
 * makes the card follow it, and OnMouseUp either drops the card by raycasting onto desk slots or,
 * on a plain click over the card, opens the detail UI. A drop on an unlocked elite slot runs
 * EquipElite, which clones the card into the slot. A drop on an owned-card area runs
 * UnloadEliteForCurHero, which sends the hero's new elite list to the server and destroys the
 * clone. OnMouseDown, OnMouseDrag and OnMouseUp all use the camera that Start looks up.
 */
using DevelopEngine;
using System.Collections.Generic;
using UnityEngine.UI;
using UnityEngine;
using Game;
using NewResourceSolution;


namespace FollowersUI
{
	public class CardItem : MonoBehaviour, ICardDetailBaseData
	{
		GameObject tmpObj = null;
		GameObject tmpSmallCard;
		string tmpCardDes = null;
		Vector2 tmpStartP;
		CardConfigData cardConfig;
		public int mProtoID;
		ClientNetMsg.DataDef.CDItemCard mCDItemCard;

		bool touchdown = false;
		bool touchin = false;
		bool touchdrag = false;  //左键拖拽，弹出放大图标
		Vector3 startPos; //原点点击位置
		Vector3 cardStartPos;

		public bool isHero = true;
		public bool canDrag = true;
		public bool isOwn = true;

		GameObject floatCard;//拖出调用的

		Camera c;//用调用摄像机坚持射线

		bool dragMode = false;

		void Start()
		{
			// The camera of the first object tagged "Scroll" is used for every screen/world
			// conversion and for the drop raycast.
			c = GameObject.FindGameObjectWithTag("Scroll").GetComponent <Camera>();
		}

		void Update()
		{
		
		}

		public void SetConfig(CardConfigData config)
		{
			cardConfig = config;
		}

		public CardConfigData GetConfig()
		{
			return cardConfig;
		}

		public void SetCDItemCard(ClientNetMsg.DataDef.CDItemCard item)
		{
			mCDItemCard = item;
			// The config is always reloaded from the static table by the record's proto ID, so the
			// record and the config stay in step.
			SetConfig(StaticDataMgr.mInstance.cardConfigDataMa[mCDItemCard.mProtoID]);
		}

		public ClientNetMsg.DataDef.CDItemCard GetCDItemCard()
		{
			return mCDItemCard;
		}

		/// <summary>
		/// Both are set on press and read on every drag frame; offset keeps the grab point under
		/// the pointer so the card does not jump to centre on it.
		/// </summary>
		Vector3 ScreenSpace;
		Vector3 offset;
		public void OnMouseDown()//点击卡牌(拖拽开始)
		{
			startPos = Input.mousePosition;
			cardStartPos = transform.position;
			// The card's screen depth is kept so later pointer positions map onto the card's own
			// depth plane; a press exactly over the card's centre gives an offset of zero.
			ScreenSpace = c.WorldToScreenPoint(transform.position);
			offset = transform.position - c.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, ScreenSpace.z));
		}

		void OnMouseDrag()//卡牌拖拽(拖出放大图标)
		{
			// While the card detail UI is open, dragging is ignored, so dragMode stays false.
			if(MenuMgr.instance.UIIsActive(UIID.CARDDETAIL)) {
				return;
			}
			// A move of more than 0.33 pixels on either axis from the press point turns drag mode
			// on; it is cleared only in OnMouseUp's drop branch.
			if (Mathf.Abs(Input.mousePosition.x - startPos.x) > 0.33f ||
				Mathf.Abs(Input.mousePosition.y - startPos.y) > 0.33f ) {
				dragMode = true;
			}
			if (dragMode && canDrag && isOwn) {
				// The dragged card goes onto the "MostTopUI" layer so it draws above the panel;
				// the drop branch puts it back on "UIScrollViewCardCamera".
				UIUtil.GetInstance().TraverseObjAllChildernAndSetUILayer(gameObject, "MostTopUI");
				Vector3 curScreenSpace = new Vector3(Input.mousePosition.x, Input.mousePosition.y, ScreenSpace.z);
				Vector3 curPosition = c.ScreenToWorldPoint(curScreenSpace) + offset;
				transform.position = curPosition;
			}
		
		}

		public void OnMouseUp()
		{
			touchdown = false;
			// A release after the pointer moved, with drag mode never turned on (for example
			// because the detail UI was open), does nothing: no drop and no click.
			if (Mathf.Abs(Input.mousePosition.x - startPos.x) > 0.33f ||
				Mathf.Abs(Input.mousePosition.y - startPos.y) > 0.33f ) {
				if (!dragMode) {
					return;
				}
			}
			if (dragMode && canDrag) {
				UIUtil.GetInstance().TraverseObjAllChildernAndSetUILayer(gameObject, "UIScrollViewCardCamera");
				dragMode = false;
				Ray ray = c.ScreenPointToRay(Input.mousePosition);
				RaycastHit hit;
				// The ray only hits colliders on the "DeskPos" layer, up to 1000 units away.
				LayerMask mask = LayerMask.GetMask("DeskPos");
				if (Physics.Raycast(ray, out hit, 1000, mask.value)) {
					print(hit.collider.gameObject.name);
					if (hit.collider.tag == "EquipItem") {
						// If the slot's first lock marker is active, the slot counts as locked and
						// the card animates back to where the press started.
						if (!hit.transform.parent.GetComponent<EliteItems>().locking[0].activeSelf) {
							switch (MenuMgr.instance.GetCurSubSysID()) {
								case UIID.Elite:
									if (hit.transform.parent.GetComponent<EliteItems>() != null) {
										EquipElite(hit.transform.parent.GetComponent<EliteItems>().cardPos);
									}
									break;
								case UIID.DRUG:
									break;
							}
						} else {
							iTween.MoveTo(gameObject, cardStartPos, 0.1f);
						}
					} else if (hit.collider.tag == "OwnItem") {
						UnloadEliteForCurHero();
					} else {
						iTween.MoveTo(gameObject, cardStartPos, 0.1f);
					}
				} else {
					iTween.MoveTo(gameObject, cardStartPos, 0.1f);
				}
			} else if(touchin){
				// While a tutorial is running, clicks are accepted only when the tutorial manager
				// expects a mouse-up.
				if (ToturialMgr.mInstance.mTouchType != ToturialMgr.MOUSE_TYPE.MT_UP) {
					return;
				}
                BgmCtrl.instance.effectCtrl.PlayEffect("commonClick");
                // An already open detail UI is not opened a second time.
                if (MenuMgr.instance.GetCardDetailUIEnable()) {
					return;
				}
				MenuMgr.instance.ActiveCardDetailUI();
				if (isHero) {
					if (MenuMgr.instance.GetCurSubSysID() == UIID.Elite) {
						// transform.parent.parent must hold the EliteItems that this card belongs
						// to.
						UIElite.Instance.AddChangeNew(mCDItemCard, transform.parent.parent.GetComponent<EliteItems>());


					}
					GetCDItemCard().mIsNew = false;
					UIDetail.Instance.ShowFollowerCard(gameObject, mCDItemCard, L_Type.CARD, isOwn, true);

				} else {
					DetailUI.CardDetail.instance.MarketShowDetail(gameObject, MarketUI.Market.instance.camerafor3DBox);
				}
			}
		}


		/// <summary>
		/// Runs the same steps as the click branch of OnMouseUp, but skips the tutorial and hover
		/// checks and keeps the card's mIsNew flag; guide flows call it directly.
		/// </summary>
		public void GuideLevelUpOnMouseUp() {
            BgmCtrl.instance.effectCtrl.PlayEffect("commonClick");
            if (MenuMgr.instance.GetCardDetailUIEnable()) {
				return;
			}
			MenuMgr.instance.ActiveCardDetailUI();
			if (MenuMgr.instance.GetCurSubSysID() == UIID.Elite) {
				UIElite.Instance.AddChangeNew(mCDItemCard, transform.parent.parent.GetComponent<EliteItems>());

			}
			UIDetail.Instance.ShowFollowerCard(gameObject, mCDItemCard, L_Type.CARD, isOwn, true);

		}

		void EquipElite(Transform pos) {
			// A card that is already equipped on the current hero is not equipped again; it slides
			// back instead.
			if (HeroMgr.GetInstance().JudgeCurHeroEquipElite(mCDItemCard.mID)) {
				iTween.MoveTo(gameObject, cardStartPos, 0.1f);
				return;
			}

			// Only an empty slot accepts the card. The hero manager records the equip, a clone is
			// placed in the slot, and the original goes back to its start position.
			if (pos.childCount == 0) {
				HeroMgr.GetInstance().EquipEliteForCurHero(mCDItemCard.mID);
				GameObject newObj = Instantiate(this.gameObject);
				newObj.transform.SetParent(pos);
				newObj.transform.position = transform.position;
				newObj.transform.localScale = new Vector3(1, 1, 1);
				// The clone gets its own record, with only the proto ID and the ID copied over, so
				// SetCDItemCard reloads its config while every other field keeps its default.
				ClientNetMsg.DataDef.CDItemCard tmpCDItemCard = new ClientNetMsg.DataDef.CDItemCard();
				tmpCDItemCard.mProtoID = mCDItemCard.mProtoID;
				tmpCDItemCard.mID = mCDItemCard.mID;
				newObj.GetComponent<CardItem>().SetCDItemCard(tmpCDItemCard);
				iTween.MoveTo(newObj.gameObject, pos.position, 0.1f);

				// The original snaps back at once while the clone slides into the slot.
				transform.position = cardStartPos;

				// The guide event fires only in guide group 3 on stage 1.
				if (PlayerMgr.GetInstance().mLocalPlayer.GetCurrentGuideGroupID() == 3 && StageMgr.GetInstance().mCurStageID == 1) {
					EventMgr.FireEvent("Event_GuideHerosTop", "Event_GuideHerosTop");
				}

				transform.parent.parent.GetComponent<EliteItems>().equip.SetActive(true);
				// The original can't be dragged while its copy is equipped; UnloadEliteForCurHero
				// turns dragging back on for the owned card with the same ID.
				canDrag = false;
				UIElite.Instance.showEliteCardsObj_Equip.Add(newObj);
			} else {
				iTween.MoveTo(gameObject, cardStartPos, 0.1f);
			}
	
		}

		/// <summary>
		/// Called on the equipped clone. If the hero does not have the card equipped, the clone
		/// just slides back. Otherwise the request is sent, the clone leaves the equipped list, and
		/// it is destroyed.
		/// </summary>
		public void UnloadEliteForCurHero() {
			if (!HeroMgr.GetInstance().JudgeCurHeroEquipElite(mCDItemCard.mID)) {
				iTween.MoveTo(gameObject, cardStartPos, 0.1f);
			} else {
				ClientNetMsg.DataDef.CDHero curCDHero = HeroMgr.GetInstance().GetCurHero();
				if (curCDHero != null) {
					// Builds the request from the hero's current list with the matching slot set
					// to -1; for example, a list [7, 12, 9] with card 12 gives [7, -1, 9].
					for (int i = 0; i < curCDHero.mEliteCardList.Length; i++) {
						if (curCDHero.mEliteCardList[i] == mCDItemCard.mID) {
							ClientNetMsg.MsgChooseHeroEliteCardsRequest msgEliteCards = new ClientNetMsg.MsgChooseHeroEliteCardsRequest();
							for (int j = 0; j < msgEliteCards.mCardIDList.Length; j++) {
								if (j == i) {
									msgEliteCards.mCardIDList[j] = -1;
								} else {
									msgEliteCards.mCardIDList[j] = curCDHero.mEliteCardList[j];
								}
							}
							// Only the request is sent here; the hero's local list is not changed
							// in this method.
							ServerDataHandler.instance.SendMsg(msgEliteCards, true, true, true, 0);

							GameObject tmpRemoveObj = null;
							// There is no break, so if several clones share the ID, the last one
							// is removed.
							foreach (GameObject tmpEliteCardShow in UIElite.Instance.showEliteCardsObj_Equip) {
								if (mCDItemCard.mID == tmpEliteCardShow.GetComponent<CardItem>().GetCDItemCard().mID) {
									tmpRemoveObj = tmpEliteCardShow;
								}
							}
							if (tmpRemoveObj != null) {
								UIElite.Instance.showEliteCardsObj_Equip.Remove(tmpRemoveObj);
							}
							break;
						}
					}
				} else {
					UIUtil.Log("======curCDHero is null=======");
				}

				GameObject tmpObj = null;
				// The first owned card with the same ID gets its equip marker hidden and becomes
				// draggable again.
				foreach (GameObject tmpOwn in UIElite.Instance.showEliteCardsObj_Own) {
					if (mCDItemCard.mID == tmpOwn.GetComponent<CardItem>().GetCDItemCard().mID) {
						tmpObj = tmpOwn;
						break;
					}
				}
				if (tmpObj != null) {
					if (tmpObj.transform.parent.parent.GetComponent<EliteItems>()) {
						tmpObj.transform.parent.parent.GetComponent<EliteItems>().equip.SetActive(false);
					}
					tmpObj.GetComponent<CardItem>().canDrag = true;
				}
				// The clone is destroyed even when no current hero was found.
				Destroy(gameObject);
			}
		}

		void SetSmallCardPosition() {

			Canvas mCanvas = Followers.instance.gameObject.GetComponent<Canvas>();
			Camera mCamera = mCanvas.worldCamera;
			Vector3 pos = Input.mousePosition;
			// The pointer position is given the screen depth of the Followers canvas, so the small
			// card lands on the canvas plane.
			pos.z = mCamera.WorldToScreenPoint(mCanvas.transform.position).z;
			Vector3 wallPosition = mCamera.ScreenToWorldPoint(pos);
			tmpSmallCard.transform.position = wallPosition;
		}

		void VRSetSmallCardPosition(Vector3 pos) {

			// In VR the small card sits 0.5 units further along z than the pointer hit, and its
			// local rotation is reset.
			tmpSmallCard.transform.position = new Vector3(pos.x, pos.y, pos.z + 0.5f);
			tmpSmallCard.transform.localRotation = Quaternion.Euler(Vector3.zero);
		}

		/// <summary>
		/// Resets the drag-out state, clears and closes the card detail view, and destroys the
		/// small card.
		/// </summary>
		void DragEndClear()
		{
			touchdrag = false;
			floatCard = null;
			if(DetailUI.CardDetail.instance != null) {
				DetailUI.CardDetail.instance.ClearData();
			}
			MenuMgr.instance.CloseCardDetail();
			Destroy(tmpSmallCard);
			tmpSmallCard = null;
		}

		public void OnMouseEnter()
		{
			touchin = true;
		}

		public void OnMouseExit()
		{
			touchin = false;
		}

		/// <summary>
		/// In VR, only the press position is recorded.
		/// </summary>
		public void VROnPointerDown(Vector3 pos) {
			
			startPos = pos;

		}


		public void VROnPointerClick(Vector3 pos) {
			
			if (MenuMgr.instance.GetCardDetailUIEnable()) {
				return;
			}
			MenuMgr.instance.ActiveCardDetailUI();
			// In VR, a click shows the detail with the ELITE type through the Followers 3D card
			// camera.
			DetailUI.CardDetail.instance.ShowDetail(gameObject, Followers.instance.mCamera3dCard, mCDItemCard, L_Type.ELITE);
		}

		public void VROnPointerUp(Vector3 pos) {
			touchdown = false;
		}

		public void VROnPointerEnter() {

		}

		public void VROnPointerExit() {

		}

		/// <summary>
		/// Children 0 to 3 must carry Text components in this order: name, attack, hp, cost.
		/// </summary>
		public void RenderCard() {
			transform.GetChild(0).GetComponent<Text>().text = cardConfig.Name; 
			transform.GetChild(1).GetComponent<Text>().text = cardConfig.mAttack.ToString();
			transform.GetChild(2).GetComponent<Text>().text = cardConfig.mHp.ToString();
			transform.GetChild(3).GetComponent<Text>().text = cardConfig.mCost.ToString();
			GetComponent<Image>().sprite = H.GetResourceSprite(cardConfig.GetBigIconPath(), string.Empty); 
		}

	}
}

/*
 * Turns mouse or first-touch input into hand-card actions. Pressing a card on a non-hand slot only
 * shows a desk preview. Pressing a hand card selects it and tweens it into an enlarged pose. While
 * the card is held it follows the pointer over other slots. On release it either goes to
 * StagePlaceCard for a matching slot or is tweened back to its recorded pose. Update and the
 * Unselect coroutine share the hold flags and willPlacecard.
 */
using UnityEngine;
using System.Collections;

namespace Game
{
    public class HandCardTouchMgr : MonoBehaviour
    {
        public static HandCardTouchMgr mInstance;

        /// <summary>
        /// The card held from the hand; it is set on press and cleared once the card is placed or
        /// returned.
        /// </summary>
        public GameObject willPlacecard;
        /// <summary>
        /// This pose is recorded at press so that Unselect can tween the card back to it.
        /// </summary>
        public Vector3 initcardPos;
        public Vector3 initcardEuler;
        public Vector3 initScale;
        public bool istouch;
        public Camera mCamera;
         [HideInInspector]
        public GameObject chooseCard;

        private int DeskLayer;
        private int NormalLayer;
        private int PosLayer;
        /// <summary>
        /// Cleared when a failed release starts the return and set again by CardCanTouch, so no
        /// card can be picked or dragged during that time.
        /// </summary>
        public bool isCanBeTouch = true;
        /// <summary>
        /// Stops the enlarge tweens from restarting every frame while the card stays over the hand
        /// slot.
        /// </summary>
        private bool isShowBigCard;
        private Vector3 HandBigCardPos;
        private Vector3 HandBigCarders;
        private float HandBigCardScale;
        /// <summary>
        /// Set once the card is dragged onto a non-hand slot, so the hand branch does not enlarge
        /// it again before release.
        /// </summary>
        private bool isfold;
        void Awake()
        {
            mInstance = this;

            // Single-layer bit masks, passed as the layerMask argument of the raycasts below.
            DeskLayer = 1 << LayerMask.NameToLayer("DeskSlot");
            NormalLayer = 1 << LayerMask.NameToLayer("Default");
            PosLayer = 1 << LayerMask.NameToLayer("DeskPos");

            HandBigCardPos = new Vector3(0, 0, -6.64f);
            HandBigCarders = new Vector3(78.24f, 0, 0);
            HandBigCardScale = 3f;
            isfold = false;
        }

        // Update is called once per frame
        void Update()
        {
            // A single ray from the mouse position each frame serves the press, release and drag
            // tests.
            Ray ray = mCamera.ScreenPointToRay(Input.mousePosition);

            RaycastHit hit;
            RaycastHit deskhit;
            RaycastHit hit2;

            if (Input.GetMouseButtonDown(0) || (Input.touchCount > 0 && Input.GetTouch(0).phase==TouchPhase.Began))
            {
                // A press counts only when the ray hits both a Default-layer object and a
                // DeskSlot-layer object within 10 units.
                if (Physics.Raycast(ray, out hit, 10, NormalLayer) && Physics.Raycast(ray, out deskhit, 10, DeskLayer))
                {
                    GameCardTouch mCardTouch = hit.transform.gameObject.GetComponent<GameCardTouch>();
                    DeskSlot mDeskSlot = deskhit.transform.gameObject.GetComponent<DeskSlot>();
                    if (mCardTouch != null && mCardTouch.TouchState != CardTouchState.CantChoose && mDeskSlot != null)
                    {
                        // Cards on any slot other than the hand only get a desk preview and are
                        // not picked up.
                        if (mDeskSlot.mSlotIdx != (int)SlotIdx.HandDeskSlot)
                        {
                            ShowBigCard.mInstance.ShowDeskBigCard(hit.transform.gameObject);
                        }
                        else
                        {
                            if (isCanBeTouch)
                            {
                                willPlacecard = hit.transform.gameObject;
                                istouch = true;
                                willPlacecard.GetComponent<GameCardTouch>().SelectThisCard();
                                initcardPos = willPlacecard.transform.position;
                                initcardEuler = willPlacecard.transform.eulerAngles;
                                // The card is moved, turned and scaled to 3 over 0.05 s, and only
                                // once per hold.
                                if (!isShowBigCard)
                                {

                                    ShowBigCard.mInstance.ShowHandBigcard(hit.transform.gameObject);
                                    isShowBigCard = true;
                                    iTween.MoveTo(hit.transform.gameObject, HandBigCardPos, (float)0.05);
                                    iTween.RotateTo(hit.transform.gameObject, HandBigCarders, (float)0.05);
                                    iTween.ScaleTo(hit.transform.gameObject, new Vector3(3, 3, 3), (float)0.05);
                                }
                            }
                        }
                    }
                }
            }

            else if (Input.GetMouseButtonUp(0) || (Input.touchCount > 0 && Input.GetTouch(0).phase == TouchPhase.Ended))
            {
                // Every release resets the hold flags and closes the preview, whether or not a
                // card was held.
                istouch = false;
                isShowBigCard = false;
                isfold = false;
                ShowBigCard.mInstance.closeBigCard();

                if (Physics.Raycast(ray, out deskhit, 10, DeskLayer) && willPlacecard != null)
                {
                    DeskSlot mDeskSlot = deskhit.transform.gameObject.GetComponent<DeskSlot>();
                    if (mDeskSlot != null)
                    {
                        // The drop is valid only if the card's cardslot list holds a slot with the
                        // same mSlotIdx as the slot under the pointer; otherwise Find gives null.
                        GameObject mslot = willPlacecard.GetComponent<GameCardTouch>().cardslot.Find(mObj => mObj.GetComponent<DeskSlot>().mSlotIdx == mDeskSlot.mSlotIdx);
                        if (mslot != null)
                        {
                            // The card info takes the target slot index before it is handed over,
                            // and willPlacecard is cleared so no return tween runs.
                            GameCardObj temp = willPlacecard.GetComponent<GameCardBase>().CardInfo();
                            temp.mSlotIdx = mslot.GetComponent<DeskSlot>().mSlotIdx;
                            willPlacecard.GetComponent<GameCardTouch>().UnselectThisCard();
                            StagePlaceCard.mInstance.OnPlayerOutOftheCard(temp);
                            willPlacecard = null;
                        }
                        else
                        {
                            // A slot the card cannot use sends it back, the same as a release off
                            // the desk.
                            isCanBeTouch = false;
                            StartCoroutine(Unselect(true));
                        }
                    }

                }
                else if (willPlacecard != null)
                {
                    isCanBeTouch = false;
                    StartCoroutine(Unselect(true));
                }
            }

            // Drag handling runs each frame while a card is held, but only when the ray hits both
            // a DeskPos surface and a DeskSlot.
            if (istouch && isCanBeTouch && (Physics.Raycast(ray, out hit2, 10, PosLayer) && willPlacecard != null && Physics.Raycast(ray, out deskhit, 10, DeskLayer) && deskhit.transform.gameObject.GetComponent<DeskSlot>() != null))
            {
                if (deskhit.transform.gameObject.GetComponent<DeskSlot>().mSlotIdx == (int)SlotIdx.HandDeskSlot)
                {
                    // Hovering over the hand slot enlarges the card again, unless it has already
                    // been dragged out during this hold.
                    if (!isShowBigCard && !isfold)
                    {
                        ShowBigCard.mInstance.ShowHandBigcard(willPlacecard);
                        isShowBigCard = true;
                        iTween.MoveTo(willPlacecard, HandBigCardPos, (float)0.05);
                        iTween.RotateTo(willPlacecard, HandBigCarders, (float)0.05);
                        iTween.ScaleTo(willPlacecard, new Vector3(3, 3, 3), (float)0.05);
                    }
                }
                else
                {
                    if (isCanBeTouch)
                    {
                        // Over another slot the card sits at the DeskPos hit point at scale 2 and
                        // the preview closes.
                        isfold = true;
                        willPlacecard.SetActive(true);
                        willPlacecard.transform.position = hit2.point;
                        willPlacecard.transform.localScale = new Vector3(2, 2, 2);
                        ShowBigCard.mInstance.closeBigCard();
                        isShowBigCard = false;
                    }
                       
                }
            }
        }

        /// <summary>
        /// Unmarks the held card; because isplaceend is false, the coroutine skips the return tween
        /// and leaves willPlacecard set.
        /// </summary>
        public void UnSelect()
        {
            if (willPlacecard != null)
            {
                willPlacecard.GetComponent<GameCardTouch>().UnselectThisCard();
            }           
            StartCoroutine(Unselect(false));
        }

        IEnumerator Unselect(bool isplaceend)
        {
            yield return new WaitForSeconds((float)0.05);
            if (isplaceend == true)
            {
                // Touch comes back 0.2 s after this point, about 0.25 s after release.
                Invoke("CardCanTouch", (float)0.2);
                if (willPlacecard != null)
                {
                    // Any running iTween is removed first so that it stops driving the card
                    // alongside the return tweens.
                    if (willPlacecard.GetComponent<iTween>() != null)
                    Destroy(willPlacecard.GetComponent<iTween>());
                }
                if (willPlacecard != null)
                {
                    // The card goes back to its recorded position and angles at scale 1.5 over
                    // 0.05 s, and then the hold is cleared.
                    iTween.MoveTo(willPlacecard, initcardPos, (float)0.05);
                    iTween.ScaleTo(willPlacecard, new Vector3(1.5f, 1.5f, 1.5f), (float)0.05);
                    iTween.RotateTo(willPlacecard, initcardEuler, (float)0.05);
                    willPlacecard.SetActive(true);
                    willPlacecard.GetComponent<GameCardTouch>().UnselectThisCard();
                    willPlacecard = null;
                }
            }
                
        }

        /// <summary>
        /// Unselect calls this by name through Invoke, so renaming it breaks that call.
        /// </summary>
        private void CardCanTouch()
        {
            isCanBeTouch = true;
        }
    }
}

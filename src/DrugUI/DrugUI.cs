/*
 * Drives potion items in the drug UI. BreakdownDrugItem keeps a chosen count between 1 and the
 * owned count, shows it as text, and sends a Resolve request with that count. DropDrug lets a
 * potion icon be dragged with the pointer or through VR calls taking world positions. Dropped
 * outside its starting slot, the icon destroys itself and calls
 * Drug.instance.PotionHookinHeroRequest; dropped inside, it snaps back. DrugCompositeClick is a
 * button event that forwards a stored id and flag to a delegate.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using ClientNetMsg;
using ClientNetMsg.DataDef;
using UnityEngine.Events;

namespace DrugUI
{
    public class BreakdownDrugItem : MonoBehaviour
    {
        private int mID;
        private int mCount;
        private int mBreakdownCount;



        private Text cntinfo;
        public int MID
        {
            get
            {
                return mID;
            }

            // The setter is empty, so mID changes only through InitInfo.
            private set
            {
            }
        }

        public GameObject window_Confirm;
        
        void Start()
        {
            window_Confirm.SetActive(false);

        }

        void Update()
        {

        }
        //初始化
     public   void InitInfo(int id,int count)
        {
          
       mID = id;
       mCount = count;
       mBreakdownCount = 1;
            // The text is the first child of the second child. InitInfo must run before the +/-
            // handlers, since FreshNumText writes through cntinfo.
            cntinfo = transform.GetChild(1).GetChild(0).GetComponent<Text>();
            RenderSelf();


        }
        //+1
        public void ClickAddBreakdownCount()
        {
            // Keeps the count within 1..mCount. With mCount 3, two clicks from 1 reach 3 and a
            // third click is ignored.
            if(mBreakdownCount< mCount)
            {
                mBreakdownCount += 1;
                FreshNumText();
            }
        }
        //-1
        public void ClickSubBreakdownCount()
        {
            if(mBreakdownCount> 1)
            {
                mBreakdownCount -= 1;
                FreshNumText();
            }

        }
        //点击分解
        public void ClickBreakdown()
        {
            
            print("-------------clickbreakdown---id:" + mID + "---count:" + mBreakdownCount);
            // The row is registered on the shared Drug instance before the request goes out.
            Drug.instance.breakTagItem = this;
           
            MsgMetallurgyRequest msg = new MsgMetallurgyRequest();
            msg.mRequestType = MsgMetallurgyRequest.ERequestType.Resolve;
            msg.mDrugProtoID = mID;
            // The request carries the chosen count, not the owned count mCount.
            msg.mCount = mBreakdownCount;

            ServerDataHandler.instance.SendMsg(msg, true, true, true, 0);

          
        }

        public void ClickBreakDownConfirm()
        {


            window_Confirm.SetActive(false);
        }


        public void ClickBreakDownCancel()
        {

            window_Confirm.SetActive(false);
        }

        void RenderSelf()
        {
            FreshNumText();
        }

        void FreshNumText()
        {
            // Rendered as chosen/owned, for example "2/5".
            cntinfo.text = mBreakdownCount + "/" + mCount;

        }
    }
}



public class CompositionDrugItem : MonoBehaviour
{
   [HideInInspector]
    public int mID;



    void Start()
    {

    }

    void Update()
    {

    }
}

namespace DrugUI
{

    //药水拖拽2016.4.25
    public class DropDrug : MonoBehaviour, IBeginDragHandler, IDragHandler, IEndDragHandler//药品拖拽
    {
        private Vector3 tmpStartP;
        private GameObject tmpDrug;

        /// <summary>
        /// Captured when a drag starts. It serves both as the slot to snap back into and as the
        /// region tested by CheckDeleteValid.
        /// </summary>
        private RectTransform parent;                    //药品初始Parent

        private ClientNetMsg.DataDef.CDItemPotion mCDItem;            //药品基础信息

        private DrugConfigData mConfig;                  //Item配置

        public ClientNetMsg.DataDef.CDItemPotion MCDItem
        {
            get
            {
                return mCDItem;
            }

            set
            {
                mCDItem = value;
                // Assigning null leaves the previous mConfig in place. A proto id missing from the
                // map makes the dictionary indexer throw.
                if (mCDItem != null)
                {
                    mConfig = StaticDataMgr.mInstance.drugConfigDataMap[mCDItem.mProtoID];
                }
            }
        }

        void Start()
        {
        }

        void Update()
        {
        }

        //2D engine
        void IBeginDragHandler.OnBeginDrag(PointerEventData eventData)
        {
            // Read before any reparenting, so it still holds the original slot.
            parent = transform.parent as RectTransform;
            tmpStartP = eventData.position;
        }
        // The event system sends begin and end drag only to an object that also takes the drag.
        void IDragHandler.OnDrag(PointerEventData eventData)
        {
        }
        void IEndDragHandler.OnEndDrag(PointerEventData eventData)
        {
            //search invalid  destory self and request    or   set  to the startpos  
            if (CheckDeleteValid(eventData.position))
            {
                Destroy(gameObject);
                Drug.instance.PotionHookinHeroRequest();
            }
            else
            {
                // Returns the icon to the centre of its original slot.
                transform.SetParent(parent);
                transform.localPosition = new Vector3(0, 0, 0);
            }
        }
        //2D engine
        private bool CheckDeleteValid(Vector3 position)
        {
            // Projects the slot's world position to screen space through the Drug canvas camera
            // and tests a box of the slot's rect size centred there. Example: slot at (400,300),
            // size 100x80. A release at (430,320) is inside, returns false and snaps back. A
            // release at (460,300) is outside, returns true and deletes.
            Vector3 recpos = Drug.instance.GetComponent<Canvas>().worldCamera.WorldToScreenPoint(parent.position);
            if (position.x < recpos.x + parent.rect.width / 2)
            {
                if (position.x > recpos.x - parent.rect.width / 2)
                {
                    if (position.y < recpos.y + parent.rect.height / 2)
                    {
                        if (position.y > recpos.y - parent.rect.height / 2)
                        {
                            return false;
                        }
                    }
                }
            }
            return true;
        }

        // rendSelf
        public void RenderSelf()
        {
            if (mConfig != null)
            {
                // Runs only once MCDItem has set a config; otherwise the sprite is left unchanged.
                GetComponent<Image>().sprite = Resources.Load(mConfig.GetSmalllDrugIconPath(), typeof(Sprite)) as Sprite;
            }
        }

        // 2D engine
        //drug VR  //beginDrag
        public void OnBeginDragVR(Vector3 pos)
        {
            parent = transform.parent as RectTransform;
            tmpStartP = pos;
        }
        //2D engine
        //drug VR  //dragging
        public void OnDragVR(Vector3 pos)
        {
            // A dead zone of 5 units on each axis. Smaller movements leave the icon in its slot.
            // Larger ones move it under Drug so it can travel freely, 0.5 further along z than the
            // pointer.
            if (Mathf.Abs(tmpStartP.x - pos.x) > 5 || Mathf.Abs(tmpStartP.y - pos.y) > 5)
            {
                transform.SetParent(Drug.instance.transform);
                Vector3 newpos = new Vector3();
                newpos.x = pos.x;
                newpos.y = pos.y;
                newpos.z = pos.z + 0.5f;
                transform.position = newpos;
            }
        }
        //2D engine
        //drug VR //endDrag
        public void OnEndDragVR(Vector3 pos)
        {
            // CheckDeleteValid compares screen coordinates, so the world position is projected
            // first.
            if (CheckDeleteValid(Drug.instance.GetComponent<Canvas>().worldCamera.WorldToScreenPoint(pos)))//delete
            {
                Destroy(gameObject);
                Drug.instance.PotionHookinHeroRequest();
            }
            else
            {
                transform.SetParent(parent);
                transform.localPosition = new Vector3(0, 0, 0);
                // SetParent keeps the world rotation by default, so the local rotation is reset to
                // match the slot again.
                transform.localRotation = Quaternion.Euler(Vector3.zero);
            }
        }

        // 2D vr Drag
        //VR
        //VR-OnPoint
        public void VROnPointerDown(Vector3 pos)
        {
            // Same bookkeeping as OnBeginDragVR, so either entry point can start a VR drag.
            parent = transform.parent as RectTransform;
            tmpStartP = pos;
        }
        //VR-OnDrag
        public void VROnDrag(Vector3 pos)
        {
            if (Mathf.Abs(tmpStartP.x - pos.x) > 5 || Mathf.Abs(tmpStartP.y - pos.y) > 5)
            {
                transform.SetParent(Drug.instance.transform);
                Vector3 newpos = new Vector3();
                newpos.x = pos.x;
                newpos.y = pos.y;
                newpos.z = pos.z + 0.5f;
                transform.position = newpos;
            }
        }
        //VR-OnEnd
        public void VROnPointerUp(Vector3 pos)
        {
            //search invalid  destory self and request    or   set  to the startpos
            if (CheckDeleteValid(Drug.instance.GetComponent<Canvas>().worldCamera.WorldToScreenPoint(pos)))//delete
            {
                Destroy(gameObject);
                Drug.instance.PotionHookinHeroRequest();
            }
            else
            {
                transform.SetParent(parent);
                transform.localPosition = new Vector3(0, 0, 0);
                transform.localRotation = Quaternion.Euler(Vector3.zero);
            }
        }

    }

    /// <summary>
    /// Registers its own OnClick in the constructor, so invoking the event calls handler with mID
    /// and mCanCom. handler must be assigned first, or the call throws NullReferenceException.
    /// </summary>
    class DrugCompositeClick : Button.ButtonClickedEvent
    {
        public int mID;
        public bool mCanCom;
        public delegate void ClickHandler(int mID, bool canCom);
        public ClickHandler handler;

        public DrugCompositeClick()
        {
            AddListener(OnClick);
        }
        private void OnClick()
        {
            handler(mID, mCanCom);
        }
    }
}

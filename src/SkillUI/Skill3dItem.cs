/*
 * Holds one skill card shown in a 3D view, links it to its server-side item and static config, and
 * opens the shared card-detail popup when it is clicked. Mouse callbacks and VR pointer callbacks
 * update the same touch flags. A mouse click counts only when the button is released while the
 * pointer is still over the card and no drag is flagged. Every path that opens the popup first
 * asks MenuMgr whether it is already open and backs out if so, so only one detail view is shown at
 * a time. SetCDItem must run before any click so that the item and config passed to the popup are
 * set.
 */
using UnityEngine;
using DetailUI;
using ClientNetMsg.DataDef;

namespace SkillUI
{
    public class Skill3dItem : MonoBehaviour
    {
        /// <summary>
        /// Static card data; SetCDItem fills it by looking up the item's proto ID in
        /// skillCardDataMap.
        /// </summary>
        private SkillCardData mConfig;
        private CDItemSkill mCDItem;
        private bool touchdown = false;
        /// <summary>
        /// Set by enter events and cleared by exit events; OnMouseUp needs it true to treat a
        /// release as a click.
        /// </summary>
        private bool touchin = false;
        private bool touchdrag = false;
        private Vector3 startPos;
        private GameObject floatCard;

        // Use this for initialization
        void Start()
        {

        }

        // Update is called once per frame
        void Update()
        {
        }

        public void SetConfig(SkillCardData config)
        {
            mConfig = config;

        }

        public SkillCardData GetConfig()
        {
            return mConfig;
        }

        public void SetCDItem(ClientNetMsg.DataDef.CDItemSkill item)
        {
            mCDItem = item;
            // The config is taken from the item's mProtoID, so the item and its config match after
            // this call.
            SetConfig(StaticDataMgr.mInstance.skillCardDataMap[mCDItem.mProtoID]);
        }

        public CDItemSkill GetCDItemCard()
        {
            return mCDItem;
        }

        public void OnMouseDown()
        {
            touchdown = true;
            startPos = Input.mousePosition;
        }

        public void OnMouseUp()
        {
            touchdown = false;
            // Releasing after the pointer has left the card does nothing, so moving off the card
            // cancels a press.
            if (touchin && !touchdrag)
            {
                if (MenuMgr.instance.GetCardDetailUIEnable())
                    return;

                MenuMgr.instance.ActiveCardDetailUI();

                CardDetail.instance.ShowSkillDetail(this.gameObject, Skill.GetInstance().mCamera3dCard, mCDItem, mConfig, L_Type.SKILL);
            }
        }

        /// <summary>
        /// 升级引导处理卡牌特殊的弹出层
        /// </summary>
        public void GuideLevelUpOnMouseUp()
        {
            // Unlike OnMouseUp, this skips the touch-flag checks so a guide step can open the
            // popup directly.
            if (MenuMgr.instance.GetCardDetailUIEnable())
                return;

            MenuMgr.instance.ActiveCardDetailUI();

            CardDetail.instance.ShowSkillDetail(this.gameObject, Skill.GetInstance().mCamera3dCard, mCDItem, mConfig, L_Type.SKILL);
        }

        private void VRSetSmallCardPosition(Vector3 pos)
        {
        }

        void DragEndClear()
        {
            touchdrag = false;
            floatCard = null;

            //清数据
            if (CardDetail.instance != null)
            {
                CardDetail.instance.ClearData();
            }
            MenuMgr.instance.CloseCardDetail();

        }

        public void OnMouseEnter()
        {
            touchin = true;
        }

        public void OnMouseExit()
        {
            touchin = false;
        }

        public void VROnPointerDown(Vector3 pos)
        {
            touchdown = true;
            startPos = pos;
        }

        public void VROnPointerClick(Vector3 pos)
        {
            if (MenuMgr.instance.GetCardDetailUIEnable())
                return;
            MenuMgr.instance.ActiveCardDetailUI();
            // The VR click passes L_Type.ELITE, where the mouse paths pass L_Type.SKILL.
            CardDetail.instance.ShowSkillDetail(this.gameObject, Skill.GetInstance().mCamera3dCard, mCDItem, mConfig, L_Type.ELITE);
        }

        public void VROnPointerUp(Vector3 pos)
        {
            touchdown = false;
        }

        public void VROnPointerEnter()
        {
            touchin = true;
        }

        public void VROnPointerExit()
        {
            touchin = false;
        }
    }
}

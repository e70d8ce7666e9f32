/*
 * Click event that registers its own listener on construction, forwarding the stored mId to
 * handler and then playing the common click sound.
 */
using ClientNetMsg;
using ClientNetMsg.DataDef;
using UnityEngine;
using UnityEngine.UI;

namespace HeroChooseUI
{
    class HeroBtnClick : Button.ButtonClickedEvent
    {
        public long mId;
        public delegate void ClickHandler(long a);
        public ClickHandler handler;
        public HeroBtnClick()
            : base()
        {
            AddListener(this.OnClick);
        }

        private void OnClick()
        {
            // handler must be set before any click fires.
            handler(mId);
            BgmCtrl.instance.effectCtrl.PlayEffect("commonClick", false, 1f);
        }

        
    }
}

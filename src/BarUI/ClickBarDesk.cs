/*
 * Opens the settings menu when the bar desk collider is clicked, unless a UI element was under the
 * pointer or a menu is already showing.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

namespace BarUI
{
	public class ClickBarDesk : MonoBehaviour
	{
		// Use this for initialization
		void Start()
		{
		}

		// Update is called once per frame
		void Update()
		{
		}

        void OnMouseUp()
        {
            // Ignores clicks that land on a UI element covering the desk.
            if (UIUtil.IsPointerOverGameObject())
            {
                return;
            }
            // Opens only when neither the set menu nor any sub UI is showing.
            if (!MenuMgr.instance.GetSetMenuUIEnable() && !MenuMgr.instance.IsSubUIExist())
            {
                BgmCtrl.instance.effectCtrl.PlayEffect("commonClick", false, 1);
                PopSet();
            }
        }

        public void PopSet()
		{
            MenuMgr.instance.OpenSetMenu();
        }
	}
}

/*
 * Lets a 3D hero card on the creation screen pick its hero. touchin follows the mouse entering and
 * leaving the collider. A release while still over the card plays the click sound and passes
 * heroIndex to CreatePlayer.ChoseHero.
 */
using UnityEngine;

namespace CreatePlayerUI
{
    public class HeroIcon : MonoBehaviour
    {
        private bool touchin;
        public int heroIndex;

        // Use this for initialization
        void Start()
        {

        }

        // Update is called once per frame
        void Update()
        {
        }

        public void OnMouseEnter()
        {
            touchin = true;
        }

        public void OnMouseExit()
        {
            touchin = false;
        }

        public void OnMouseDown()
        {
        }

        public void OnMouseUp()
        {
            if (touchin)
            {
                BgmCtrl.instance.effectCtrl.PlayEffect("commonClick", false, 1.0f);
                CreatePlayer.instance.ChoseHero(heroIndex);

            }
        }
    }
}

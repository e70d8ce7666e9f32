/*
 * Fades the attached Image's alpha up to 0.8 once the object starts, and back down to 0 when it is
 * clicked. Start caches the current color and raises the fade-in flag. Update then advances
 * whichever flag is set, once per frame. The click handler clears fade-in before raising fade-out,
 * so the two fades never run in the same frame.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;


namespace DetailUI
{
    public class CardDetailClickEvent : MonoBehaviour, IPointerClickHandler
    {
        private Image bgImage;
        private Color bgColor;
        private float alphaV;
        private float fadeInDest = 0.8f;
        private bool fadeInFlag;
        private bool fadeOutFlag;
        /// <summary>
        /// Alpha change per second. At 60 fps each step adds about 0.05, so a fade from 0 reaches
        /// the 0.8 target in roughly 16 frames.
        /// </summary>
        private float fadeSpeed = 3;

        void Start()
        {
            bgImage = GetComponent<Image>();
            bgColor = bgImage.color;
            alphaV = bgColor.a;
            fadeInFlag = true;
        }
        void Update()
        {
            if (fadeInFlag)
            {
                FadeIn();
            }
            if (fadeOutFlag)
            {
                FadeOut();
            }
        }

        void FadeIn()
        {
            if (alphaV < fadeInDest)
            {
                alphaV = alphaV + Time.deltaTime * fadeSpeed;
                bgColor.a = alphaV;
                bgImage.color = bgColor;
            }
            else
            {
                // The last step can overshoot the target, so alpha is clamped to it before the
                // flag is cleared and Update stops calling this.
                alphaV = fadeInDest;
                bgColor.a = alphaV;
                bgImage.color = bgColor;
                fadeInFlag = false;
            }
        }

        void FadeOut()
        {
            if (alphaV > 0)
            {
                alphaV = alphaV - Time.deltaTime * fadeSpeed;
                bgColor.a = alphaV;
                bgImage.color = bgColor;
            }
            else
            {
                // Mirrors the fade-in clamp: a step can drive alpha below 0, so it is pinned to 0
                // here.
                alphaV = 0;
                bgColor.a = alphaV;
                bgImage.color = bgColor;
                fadeOutFlag = false;
            }
        }

        void IPointerClickHandler.OnPointerClick(PointerEventData eventData)
        {
            fadeInFlag = false;
            fadeOutFlag = true;
        }

        void DestorySelf()
        {
            GameObject.Destroy(gameObject);
        }
    }

}

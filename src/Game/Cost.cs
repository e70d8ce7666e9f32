/*
 * Shows a player's cost value as text, changes a background sprite picked by that value, and loads
 * a head portrait. InitCost sets both the current text and the initial text. UpdateCostNum changes
 * only the current text, and switches on an effect object when the change came from a skill.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace Game
{
    public class Cost : MonoBehaviour
    {
        public GameObject mCostText;
        public GameObject mInitCostText;

        public List<Sprite> costbg;
        public GameObject Headportrait;

        public GameObject AddCostEffect;

        public void InitCost(int num)
        {
            UpdateCostBg(num);
            string cost = num.ToString();
            mCostText.GetComponent<Text>().text = cost;
            mInitCostText.GetComponent<Text>().text = cost;
        }
        public void UpdateCostNum(int num, bool isskilladd)
        {
            string cost = num.ToString();
            mCostText.GetComponent<Text>().text = cost;
            UpdateCostBg(num);
            if (isskilladd)
            {
                AddCostEffect.SetActive(true);
            }
        }

        /// <summary>
        /// The resource name is the head name with "S" in front. If no texture comes back, the
        /// current portrait stays.
        /// </summary>
        public void SetPortrait(String headName)
        {
            if (Headportrait != null)
            {
                string url = "S" + headName;
                Texture2D temp = (Texture2D)H.GetResource(url, "Images/BattleUi/SmallCardPeople");
                if (temp != null)
                {
                    Sprite tempSprite = Sprite.Create(temp, new Rect(0f, 0f, temp.width, temp.height), new Vector2(0.5f, 0.5f));
                    Headportrait.GetComponent<Image>().sprite = tempSprite;
                }
            }
        }

        /// <summary>
        /// The value is used directly as a list index, so num must be between 0 and costbg.Count -
        /// 1. A null or empty list leaves the sprite unchanged. SetNativeSize resizes the Image to
        /// fit the new sprite.
        /// </summary>
        public void UpdateCostBg(int num)
        {
           if (costbg != null && costbg.Count > 0)
           {
               base.gameObject.GetComponent<Image>().sprite = costbg[num];         
               base.gameObject.GetComponent<Image>().SetNativeSize();     
           }
        }
    }
}

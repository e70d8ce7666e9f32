/*
 * Shows attack and hit-point numbers on a card's text meshes and fades its dividing line.
 */
using UnityEngine;
namespace Game
{
    /// <summary>
    /// 我方
    /// 0 1 2 
    /// 3 4 5 
    /// 
    /// 敌方
    /// 2 1 0
    /// 5 4 3
    /// </summary>
    public class ShowCard : MonoBehaviour
    {
        public GameObject AtkText;            
        public GameObject HpText;              
        public GameObject DividingLine;        

        public byte mSlot; 

        public void SetShowCardValue(int atk,int hp)
        {
            AtkText.GetComponent<TextMesh>().text=atk.ToString();    
            HpText.GetComponent<TextMesh>().text=hp.ToString();    
        }

        /// <summary>
        /// dt uses a 0–255 scale and is divided into Color's 0–1 alpha, so 128 gives about 0.502.
        /// Only the dividing line's alpha changes; its RGB is kept.
        /// </summary>
        public void SetCardAlpha(float dt)
        {
            float val = dt/255;    
            Color c = DividingLine.GetComponent<SpriteRenderer>().color; 
            DividingLine.GetComponent<SpriteRenderer>().color = new Color(c.r,c.g,c.b,val);
        }

    }
}

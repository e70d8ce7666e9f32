/*
 * Updates the head area of the battle HUD and keeps itself in a static instance. It sets the
 * portrait sprite from a texture in Resources, a fill bar capped at 1, and a level number, which
 * AddCostEffect pairs with a new effect object under CostBg.
 */
using UnityEngine;

using UnityEngine.UI;
using Game;


namespace Game
{
    public class GameHeadMgr : MonoBehaviour
    {
        public static GameHeadMgr mInstance;

        public GameObject Head;
        public GameObject nuli;
        public GameObject Level;

        public GameObject CostBg;
        public GameObject CostEffect;


        void Awake()
        {
            mInstance = this;

        }

        /// <summary>
        /// The portrait path comes from the hero config entry for mProtoID and is looked up under
        /// "Images/BattleUi/".
        /// </summary>
        public void HeadProtraitInit(int mProtoID)
        {
            string ProtraitPath = StaticDataMgr.mInstance.heroConfigDataMap[mProtoID].mCardpath;

            SetHeadPic(ProtraitPath);
        }

        public void ShowCostBg()
        {
            CostBg.SetActive(true);
        }

        public void SetCostNum(int LevelNum)
        {
            GameTool.Log("费！！！！" + LevelNum);
            Level.GetComponent<Text>().text = LevelNum.ToString();
        }

        /// <summary>
        /// Values above 1 are capped at 1. Values at or below 1 pass to fillAmount unchanged, and
        /// Unity clamps fillAmount to 0-1.
        /// </summary>
        public void SetNuli(float num)
        {
            if (num <= 1)
            {
                nuli.GetComponent<Image>().fillAmount = num;
            }
            else
            {
                nuli.GetComponent<Image>().fillAmount = 1;
            }
        }

        public void SetHeadPic(string name)
        {

            string trpath = "Images/BattleUi/" + name;

            Texture2D temp = (Texture2D)Resources.Load(trpath);
            Sprite tempSprite = Sprite.Create(temp, new Rect(0f, 0f, temp.width, temp.height), new Vector2(0.5f, 0.5f));
            Head.GetComponent<Image>().sprite = tempSprite;
        }

        /// <summary>
        /// Each call creates a new copy of the effect at CostBg's local origin; nothing here
        /// destroys those copies.
        /// </summary>
        public void AddCostEffect(int LevelNum)
        {
            Level.GetComponent<Text>().text = LevelNum.ToString();
            GameObject effectcost = GameObject.Instantiate(CostEffect, new Vector3(0, 0, 0), Quaternion.identity) as GameObject;
            effectcost.transform.SetParent(CostBg.transform);
            effectcost.transform.localPosition = new Vector3(0, 0, 0);
        }
    }
}

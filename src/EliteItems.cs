/*
 * Holds the references for one potion slot tile, which the potion screen switches between card,
 * count, equipped, locked, new and upgrade states.
 */
using UnityEngine;
using UnityEngine.UI;
using ClientNetMsg.DataDef;

public class EliteItems : MonoBehaviour
{
    public Transform cardPos;//卡牌的显示位置

    public GameObject canEquip;//可以装备的状态，显示一个小吉祥物（拥有/未装备）
    public GameObject[] locking;//无法装备的状态，显示一个大吉祥物（未拥有）        

    public GameObject newCard;//新卡

    public GameObject equip;//已装备的状态

    public Text cardNum;//当前牌库存数
    public GameObject upgrade;//升级提示牌

    void Awake()
    {
        // The check lets tile prefabs without a canEquip object skip the label text.
        if (canEquip != null)
        {
            canEquip.GetComponent<Text>().text = StrMgr.Get(1327);
        }
    }

    public void ShowCantEquipTip()
    {
        ShowTip.mInstance.Show(StrMgr.Get(1348), 1);
    }
}

/*
 * Backs one hero portrait in the hero picker. A press and release at the same point, or a direct
 * ClickChooseHero call, switches to this hero through UIHero when the player owns it. Otherwise it
 * closes the current sub-menu and opens the first-purchase offer. UIHero fills the public fields
 * when it builds the list.
 */
using UnityEngine;
using UnityEngine.UI;


public class HeroChosseItems : MonoBehaviour 
{    
    /// <summary>
    /// Dynamic hero ID set by UIHero.CreateHeroIcons; GetCDHeroByDynamicID returns null for it when
    /// the player does not own the hero.
    /// </summary>
    public int heroID;
    public GameObject choose;
    public GameObject shade;
    public Text lvl;
    public GameObject locking;
    //英雄搜索添加
    public Image heroIcon;
    public Image lvlIcon;
    public Text rankScore;
    public Text playerName;

    #region 点击坐标判断
    Vector2 posDown = new Vector2();
    Vector2 posUp = new Vector2();
    public void OnMouseUp()
    {
        posUp = Input.mousePosition;
        // Exact equality is required, so any pointer movement between press and release, such as
        // dragging the list, picks nothing.
        if (posDown == posUp)
        {
            if (HeroMgr.GetInstance().GetCDHeroByDynamicID(heroID) != null)
            {
                UIHero.Instance.curChooseHeroID = heroID;
                UIHero.Instance.ClickSwitchHero();
            }
            else
            {
                MenuMgr.instance.DisableCurSubUI(UIID.EMPTY);
                FirstBuy.instance.ClickButtonFB();
            }
        }
    }

    public void OnMouseDown()
    {
        posDown = Input.mousePosition;
    }
    #endregion

    //英雄搜索添加
    public void ClickChooseHero()
    {
        if (HeroMgr.GetInstance().GetCDHeroByDynamicID(heroID) != null)
        {
            UIHero.Instance.curChooseHeroID = heroID;
            UIHero.Instance.ClickSwitchHero();
        }
        else
        {
            MenuMgr.instance.DisableCurSubUI(UIID.EMPTY);
            FirstBuy.instance.ClickButtonFB();
        }
    }
}

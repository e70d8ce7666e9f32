/*
 * Tutorial welcome panel: it shows its text on enable, and a click hides the text's grandparent
 * object and enables the 2D box colliders of the heroes listed on the UICreatePlayer component
 * beside it.
 */
using UnityEngine;
using UnityEngine.UI;

public class ToturialWelcome : MonoBehaviour {
    public Text mWelcomText;

    void OnEnable()
    {
        mWelcomText.text = StrMgr.Get(639);
    }

    public void OnClick()
    {
        mWelcomText.transform.parent.parent.gameObject.SetActive(false);

        /****** 在新游戏隐藏相机的同时，将晃动的锚点启动 ********************/
        foreach (GameObject hero in GetComponent<UICreatePlayer>().prefab_HeroList)
        {
            if (hero.GetComponent<BoxCollider2D>() != null)
            {
                hero.GetComponent<BoxCollider2D>().enabled = true;
            }
        }
    }
}

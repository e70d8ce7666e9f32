/*
 * Opens a pack card once on mouse release: it plays the elite sound when both GameCardNeutra and
 * GameCardDrug are present and the normal sound otherwise, then turns the card face up. The flip,
 * its effects and the bag's open-card count happen only when the card's Y rotation is not exactly
 * zero.
 */
using UnityEngine;
using DevelopEngine;
using Game;

public class PackageCard:MonoBehaviour
{
    /// <summary>
    /// Set on the first release so later clicks do nothing.
    /// </summary>
    bool isOpen;

    void OnMouseUp()
    {
        if (isOpen)
        {
            return;
        }

        isOpen = true;
        if(GetComponent<GameCardNeutra>()!=null&&GetComponent<GameCardDrug>()!=null)
        {
            BgmCtrl.instance.effectCtrl.PlayEffect("BuyCardElite", false, 1f);
        }
        else
        {
            BgmCtrl.instance.effectCtrl.PlayEffect("BuyCardNormal", false, 1f);
        }
        RotateToFront();
    }

    void RotateToFront()
    {
        if (transform.localEulerAngles.y != 0f)
        {
            // Cards that are neither soldier nor material get the flame effect, and neutral ones
            // also show their edge.
            if (gameObject.GetComponent<GameCardSoldier>() == null && gameObject.GetComponent<GameCardMaterial>() == null)
            {
                gameObject.GetComponent<SkillEffect>().FloatFlame(2.8f);
                if (GetComponent<GameCardNeutra>() != null)
                {
                    GetComponent<GameCardNeutra>().ShowCardEdge();
                }
            }
            iTween.RotateTo(gameObject, new Vector3(0f, 0f, 0f), 0.5f);
            MonoSingleton<UIBag>.Instance.SetOpenCardNum();
        }
    }
}

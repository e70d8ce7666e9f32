/*
 * Flips a card object from its back to its face. A mouse release plays a sound chosen by which
 * card component is present and turns the card at once, while the two coroutine overloads wait a
 * delay first. mState records the side facing up, 0 for back and 1 for face, and SetBackside sets
 * it back to 0 by turning the card 180 degrees about Y. Each flip method ends by asking CardDetail
 * to check all cards, even when the card was already face up.
 */
using System.Collections;
using System.Collections.Generic;
using DetailUI;
using Game;
using ClientNetMsg.Data;
using ClientNetMsg.DataDef;
using UnityEngine;

public class Card3DItem : MonoBehaviour
{
    /// <summary>
    /// 0 背  1  正面
    /// </summary>
	public int mState;
	public static class CardState { public const int G_BACK = 0; }

	void Start ()
	{
		
	}

	void Update () {
		
	}

    void OnMouseUp()
    {
        // While CardDetail is in its discover-all mode, clicks neither play a sound nor flip the
        // card.
        if (CardDetail.instance.allDiscoverMode)
        {
            return;
        }
        if (GetComponent<GameCardNeutra>() != null)
        {
            BgmCtrl.instance.effectCtrl.PlayEffect("BuyCardElite", false, 1f);

        }
        else if (GetComponent<GameCardSoldier>() != null)
        {
            BgmCtrl.instance.effectCtrl.PlayEffect("BuyCardNormal", false, 1f);
        }


	    RotateToFront();
    }

    private void NoticeFront()
    {
        CardDetail.instance.CheckAllFront();
    }

    public void RotateToFront()
    {
        if (mState == 0)
        {
            if (gameObject.GetComponent<GameCardSoldier>() == null
                && gameObject.GetComponent<GameCardMaterial>() == null)
            {
                // Only cards with neither a soldier nor a material component get the floating
                // flame effect.
                gameObject.GetComponent<SkillEffect>().FloatFlame(3.2f);
            }
            iTween.RotateTo(gameObject, new Vector3(0,0,0), 0.2f);
            mState = 1;
        }
        NoticeFront();
    }

    public IEnumerator RotateToFront(float time)
    {
        yield return new WaitForSeconds(time);
        if (mState == 0)
        {
            iTween.RotateTo(gameObject, new Vector3(0, 0, 0), 0.2f);
            mState = 1;
        }
        NoticeFront();
    }

    public IEnumerator RotateToFront(float time,float floatCardScalefactor)
    {

        yield return new WaitForSeconds(time);
        if (mState == 0)
        {
            if (gameObject != null)
            {
                if (gameObject.GetComponent<GameCardBase>() != null)
                {
                    if (gameObject.GetComponent<GameCardBase>().cardType != EGameObjType.Soldier && gameObject.GetComponent<GameCardBase>().cardType != EGameObjType.Material)
                    {
                        // The scale argument is divided by 100, so passing 320 gives the same 3.2
                        // that the parameterless flip uses.
                        gameObject.GetComponent<SkillEffect>().FloatFlame(floatCardScalefactor / 100);
                    }
                    iTween.RotateTo(gameObject, new Vector3(0, 0, 0), 0.2f);
                    mState = 1;
                }
            }
        }
        NoticeFront();
    }

    public void SetBackside()
    {
        mState = 0;
        transform.localRotation = Quaternion.Euler(new Vector3(0, 180, 0));
    }
}

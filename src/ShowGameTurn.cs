/*
 * Fades the attached Image in or out, keeping the alpha in offest between 0 and 1.
 */
using UnityEngine;

using UnityEngine.UI;

public class ShowGameTurn : MonoBehaviour
{
    public bool isShow = false;
    public bool isHide = false;
    public float offest = 0;

    /// <summary>
    /// Starts only from fully hidden, offest exactly 0; HideTurn starts only from exactly 1. A call
    /// made mid-fade is ignored.
    /// </summary>
    public void ShowTurn()
    {
        if (offest == 0)
        {
            isShow = true;
            isHide = false;
        }
    }

    public void HideTurn()
    {
        if (offest == 1)
        {
            isShow = false;
            isHide = true;
        }
    }

    void Update()
    {


        if (isShow)
        {
            // At deltaTime 0.016 the alpha rises about 0.032 per frame and reaches 1 in about half
            // a second. It is then set to exactly 1 so that HideTurn can start.
            offest += Time.deltaTime * 2;
            this.gameObject.GetComponent<Image>().color = new Color(255, 255, 255, offest);
            if (offest > 1)
            {
                offest = 1;
                isShow = false;
            }
        }
        
        if(isHide)
        {
            offest -= Time.deltaTime * 2;
            this.gameObject.GetComponent<Image>().color = new Color(255, 255, 255, offest);
            if (offest <= 0)
            {
                offest = 0;
                isHide = false;
            }
        }
    }
}

/*
 * Pulses the Image's renderer alpha between 1 and roughly 0.4, fading down over four seconds and
 * back up over two, ignoring time scale.
 */
using UnityEngine;
using UnityEngine.UI;

public class ChangeAlpha : MonoBehaviour
{
    Image image;

    
    private void Awake()
    {
        image = GetComponent<Image>();
    }

    // Update is called once per frame
    void Update()
    {
        if(image != null)
        {
            if(image.canvasRenderer.GetAlpha() >= 1.0f)
            {
                // The fade aims at 0, but the 0.4 check below reverses it partway.
                image.CrossFadeAlpha(0f, 4f, true);
            }
            else if(image.canvasRenderer.GetAlpha() <= 0.4f)
            {
                image.CrossFadeAlpha(1f, 2f, true);
            }
        }
     }
}

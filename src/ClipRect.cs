/*
 * On Start, makes this object's sprite fully transparent, then measures its screen area and passes
 * it to clipRootObj as a rectangle in fractions of the screen size. A GUITexture is measured if
 * one exists; otherwise the SpriteRenderer's world bounds are projected through the main camera.
 * If clipRootObj is null, the rectangle is computed but not passed on.
 */
using UnityEngine;

public class ClipRect : MonoBehaviour 
{
    public ClipObj clipRootObj;
    private bool disableUpdateFromStart = false;

    // Use this for initialization
    void Start()
    {
        SpriteRenderer sprite = gameObject.GetComponent<SpriteRenderer>();
        if (sprite != null)
        {
            // White with zero alpha hides the sprite, while its bounds can still be measured
            // below.
            sprite.color = new Color(1, 1, 1, 0); 
        }


        // UpdateClipRect sets this flag, so if it has already run before Start, Start does not run
        // it again.
        if (!disableUpdateFromStart)
        {
            UpdateClipRect();
        }
    }

    void  UpdateClipRect ()
    {
        disableUpdateFromStart = true;
        float ScreenWidth = Screen.width;
        float ScreenHight = Screen.height;

        GUITexture guiTexture = gameObject.GetComponent<GUITexture>();
        if (guiTexture != null)
        {
            Rect screenRect = guiTexture.GetScreenRect();
            // Pixel values are divided by the screen size. For example, on a 1920x1080 screen, x =
            // 480 and width = 960 become 0.25 and 0.5.
            Rect screenRectTemp = new Rect(screenRect.x / ScreenWidth, screenRect.y / ScreenHight
                   , screenRect.width / ScreenWidth, screenRect.height / ScreenHight);

            if (clipRootObj != null)
                clipRootObj.SetClipScreenRect(screenRectTemp);
        }
        else
        {
            Vector3 max;
            Vector3 min;
            SpriteRenderer spriteRenderer = gameObject.GetComponent<SpriteRenderer>();

            if (spriteRenderer != null)
            {
                // Projects both world-space corners to pixels. The min corner gives the origin and
                // the difference gives the size, then both are normalized the same way as above.
                max = Camera.main.WorldToScreenPoint(spriteRenderer.bounds.max);
                min = Camera.main.WorldToScreenPoint(spriteRenderer.bounds.min);

                Rect screenRectTemp = new Rect();

                screenRectTemp.x = min.x / ScreenWidth;
                screenRectTemp.y = min.y / ScreenHight;
                screenRectTemp.width = (max.x - min.x) / ScreenWidth;
                screenRectTemp.height = (max.y - min.y) / ScreenHight;

                if (clipRootObj != null)
                    clipRootObj.SetClipScreenRect(screenRectTemp);
            }
        }
    }
}

using UnityEngine;

/// <summary>
/// Root of content clipped to a screen area; ClipRect gives it the area as fractions of the
/// screen.
/// </summary>
public class ClipObj : MonoBehaviour
{
    public Rect clipScreenRect;

    public void SetClipScreenRect(Rect rect)
    {
        clipScreenRect = rect;
    }
}

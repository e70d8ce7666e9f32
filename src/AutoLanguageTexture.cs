using UnityEngine;

/// <summary>
/// Holds the Chinese and English sprites of an image for each button state; screens pick the one
/// matching StrMgr.language.
/// </summary>
public class AutoLanguageTexture : MonoBehaviour
{
    public Sprite spriteCN;
    public Sprite spriteEN;
    public Sprite spriteHilightedCN;
    public Sprite spriteHilightedEN;
    public Sprite spriteDisabledCN;
    public Sprite spriteDisabledEN;
    public Sprite spritePressedCN;
    public Sprite spritePressedEN;
}

/*
 * Holds three static folder prefixes for hero images, each ending in a slash so that a file name
 * can be appended.
 */
using Table = System.Collections.Generic.Dictionary<string, int>;
using System.Collections.Generic;

// 英雄
internal struct HeroImagePathPrefix
{
    public static string mCardUIImagePath = "Images/Hero/HeroCardUI/";
    public static string mUICenterPath = "Images/Hero/HeroUICenter/";
    public static string mSmallFramePath = "Images/Hero/InSmallFrame/";
}

using UnityEngine;
using UnityEngine.UI;
using ClientNetMsg;

/// <summary>
/// Holds references to the text and image fields of a hero level-up panel.
/// </summary>
public class HeroLevelUpItems : MonoBehaviour
{
    public Text heroTitle;
    public Text heroQualityText;
    public Image heroQuality;
    public Text heroLvL;
    public Text heroHP;
    public Text heroEliteNum;
    public Text heroDrugNum;
    public Transform heroCardPos;
    /// <summary>
    /// Unity does not construct MonoBehaviours through new, so this instance is taken from the
    /// component on a scene object when it wakes.
    /// </summary>
    static HeroLevelUpItems mInstance;
    private HeroLevelUpItems() { }

    void Awake()
    {
        mInstance = this;
    }

    public static HeroLevelUpItems instance
    {
        get
        {
            return mInstance;
        }
    }

}

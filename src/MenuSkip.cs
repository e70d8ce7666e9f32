using UnityEngine;

/// <summary>
/// Holds the menu's skip-tutorial button, shown when a tutorial step starts.
/// </summary>
public class MenuSkip : MonoBehaviour
{
    public static MenuSkip mInstance;
    public GameObject mToturialBtn;

    void Awake()
    {
        mInstance = this;
    }

    public void ToturialBtnShow()
    {
        mToturialBtn.SetActive(true);
    }
}

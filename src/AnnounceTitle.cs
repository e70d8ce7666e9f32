using UnityEngine;

/// <summary>
/// Sets the announcement heading text from string table entry 805 once, on start.
/// </summary>
public class AnnounceTitle : MonoBehaviour
{
    public UnityEngine.UI.Text title;

    // Use this for initialization
    void Start()
    {
        title.text = StrMgr.Get(805);
    }

}

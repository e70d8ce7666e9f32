/*
 * Shows the Chinese or English result text at start, according to StrMgr.language; other languages
 * leave both objects unchanged.
 */
using UnityEngine;


public class ResultText : MonoBehaviour
{
    public GameObject Chtext;
    public GameObject Entext;
    void Start()
    {
        switch (StrMgr.language)
        {
            case ELanType.ELT_CN:
                Chtext.SetActive(true);
                break;
            case ELanType.ELT_EN:
                Entext.SetActive(true);
                break;
        }
    }
    void Update()
    {

    }
}

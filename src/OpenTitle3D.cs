/*
 * Once on Awake, shows the Chinese title object and hides the English one when StrMgr.language is
 * Chinese, otherwise the reverse.
 */
using UnityEngine;

public class OpenTitle3D : MonoBehaviour 
{
	public GameObject title_cn;
    public GameObject title_en;

    void Awake()
    {
        if (StrMgr.language == Language.Chinese)
        {
            title_cn.SetActive(true);
            title_en.SetActive(false);
        }
        else
        {
            title_cn.SetActive(false);
            title_en.SetActive(true);
        }
    }    
}

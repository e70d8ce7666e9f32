using UnityEngine;
using System.Collections.Generic;
using System;

//语言
public enum ELanType : int
{
	ELT_CN = 0,
	ELT_EN = 1,
}

/// <summary>
/// Static string table keyed by numeric id. Inst is only valid after this component's Awake has
/// run.
/// </summary>
public class StrMgr : MonoBehaviour
{
    public static StrMgr Inst;

    void Awake()
    {
        Inst = this;

        // This overrides the static initial value of ELT_CN. Chinese system languages get CN;
        // everything else gets EN.
        language = ELanType.ELT_EN;

			if(Application.systemLanguage == SystemLanguage.Chinese
				|| Application.systemLanguage == SystemLanguage.ChineseSimplified
				|| Application.systemLanguage == SystemLanguage.ChineseTraditional)
			{
                    language = ELanType.ELT_CN;
			}
			else {
				    language = ELanType.ELT_EN;
				}
    }

    /// <summary>
    /// Filled from outside. Each entry carries both the Chinese and the English text.
    /// </summary>
    public static Dictionary<int, StringData> S = new Dictionary<int, StringData>();

    public static ELanType language = ELanType.ELT_CN;

    /// <summary>
    /// Returns an empty string when the id is unknown or the current language has no case below, so
    /// callers never get null from here.
    /// </summary>
    public static string Get(int strtype)
	{
		if (S.ContainsKey(strtype))
		{
			switch (language)
			{
				case ELanType.ELT_CN:
					return StrMgr.S[strtype].mStr_cn;
					case ELanType.ELT_EN:
					return StrMgr.S[strtype].mStr_en;
			}
		}
		return string.Empty;
	}

    /// <summary>
    /// The string of a key (or of a numeric id written as text); see GetValueByStrKey.
    /// </summary>
    public static string Get(string strKey)
    {
        return Get(GetValueByStrKey(strKey));
    }

    public static Dictionary<string, int> strKeyMap = new Dictionary<string, int>();
    /// <summary>
    /// get strid from strkey,if not,
    /// we take eky as strid or 0,
    /// this func get strid by strkey or ...,0
    /// </summary>

    public static int GetValueByStrKey(string sKey)
	{
		sKey = sKey.Trim();
		int retValue = 0;
		if (sKey != string.Empty)
		{
			try
			{
				retValue = int.Parse(sKey);
			}
			catch (Exception)
			{
				if (strKeyMap.ContainsKey(sKey))
				{
					retValue = strKeyMap[sKey];
				}
			}
		}
		return retValue;
    }
   
}

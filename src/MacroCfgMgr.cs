/*
 * Loads integer macros from a text config into a name-to-value map and serves lookups. Awake
 * publishes the component through the static mInstance. LoadCfg must run before GetValue can
 * return anything other than -1, and each LoadCfg call rebuilds the map from scratch.
 */
using UnityEngine;
using System.Collections.Generic;
using System.IO;

public class MacroCfgMgr : MonoBehaviour
{
    /// <summary>
    /// Set by Awake, so it stays null until the component has awoken, and a later instance's Awake
    /// overwrites it.
    /// </summary>
    public static MacroCfgMgr mInstance = null;
    public Dictionary<string, int> macroMap = new Dictionary<string, int>();

    void Awake()
    {
        mInstance = this;
    }

    public void LoadCfg()
    {
        macroMap.Clear();
        // The path is relative, so it resolves against the process working directory; a missing
        // file throws from this constructor, which sits outside the try block.
        FileStream macroFile = new FileStream("Assets/_UpdateAssets/Xml/" + "macro.cfg", FileMode.Open, FileAccess.Read);
        StreamReader srd = new StreamReader(macroFile);
        try
        {
            string _readLine = string.Empty;
            string _readKey = string.Empty;
            int _readValue = 0;
            while ((_readLine = srd.ReadLine()) != null)
            {
                if (_readLine.Contains("POSTFIX") || _readLine.Contains("DATAPATH"))
                {
                    continue;
                }
                if (_readLine.StartsWith("//"))
                {
                    continue;
                }
                if (_readLine.Length < 2)
                {
                    continue;
                }
                // Tabs and spaces both become separators, so "KEY\t 100 extra" splits into KEY and
                // 100, and any tokens after the second are ignored.
                _readLine = _readLine.Replace("\t", "|");
                _readLine = _readLine.Replace(" ", "|");
                string[] tempStringArr = _readLine.Split("|".ToCharArray(), System.StringSplitOptions.RemoveEmptyEntries);
                if (tempStringArr.Length >= 2)
                {
                    _readKey = tempStringArr[0];
                    // A non-numeric value throws FormatException, which the catch below does not
                    // handle, so loading stops there; the finally block still closes both streams
                    // and the entries added so far stay in the map.
                    _readValue = int.Parse(tempStringArr[1]);
                    if (_readKey.Length > 0)
                    {
                        // On a duplicate key the first value read is kept and later ones are only
                        // logged.
                        if (macroMap.ContainsKey(_readKey))
                        {
						    Debug.LogError("Macro file have more than one of this key:" + _readKey);
                        }
                        else
                        {
                            macroMap.Add(_readKey, _readValue);
                        }
                    }
                }
            }
        }
        catch (EndOfStreamException _eofe)
        {
            Debug.Log(_eofe.Message);
        }
        finally
        {
            srd.Close();
            macroFile.Close();
        }
    }

    public int GetValue(string key)
    {
        if (macroMap.ContainsKey(key))
        {
            return macroMap[key];
        }
        Debug.LogError("Didn't find Macro:" + key);
        return -1;
    }


}

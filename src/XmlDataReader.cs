/*
 * Reads rows from an XML spreadsheet workbook on disk and copies each row into a BaseDataObject.
 * OpenFile loads the file and picks a worksheet: the one named before an "@" in the argument,
 * otherwise the first. It then counts data rows past two header rows. FillObject consumes one row
 * per call, keeping mCurRow as the cursor. CloseFile resets the cursor and count. The call order
 * is OpenFile, then FillObject up to rowCount times.
 */
using UnityEngine;
using System;
using System.Xml;
using UnityEngine.UI;
using System.IO;

public class XmlDataReader : MonoBehaviour
{
    private int mCurRow = 0;
    private XmlDocument doc = null;
    private XmlNamespaceManager nsmgr;
    private XmlNodeList rows = null;
    public int rowCount = 0;
    XmlNodeList sheets = null;

    public void OpenFile(string filename, AssetBundle assetBundle)
    {
        // Reopening first resets the cursor and count, so the new file starts at its first data
        // row.
        if (doc != null)
        {
            CloseFile();
        }

        string subsheet = string.Empty;
        string finalstr = string.Empty;
        if (filename.Contains("@"))  //如果带了sheet名字
        {
            int index = filename.IndexOf("@");    //sheet名和表名之间由"@"分割
            subsheet = filename.Substring(0, index);
            finalstr = filename.Substring(index + 1);
        }
        else {
            finalstr = filename;
        }

        doc = new XmlDocument();
        // A null resolver stops the loader from fetching external DTDs or entities named in the
        // file.
        doc.XmlResolver = null;

        // The path is relative to the process's working directory. If the file is missing, doc
        // stays an empty document.
        if (File.Exists("Assets/_UpdateAssets/Xml/" + finalstr))
        {
            doc.Load("Assets/_UpdateAssets/Xml/" + finalstr);
        }

        nsmgr = new XmlNamespaceManager(doc.NameTable);
        // The "default" prefix binds the spreadsheet namespace. The workbook elements live in that
        // namespace, and unprefixed XPath names would match only elements with no namespace.
        nsmgr.AddNamespace("default", "urn:schemas-microsoft-com:office:spreadsheet");

        sheets = doc.SelectNodes("//default:Workbook/default:Worksheet", nsmgr);

            if (subsheet.Length > 1)  
            {
                for (int i = 0; i < sheets.Count; ++i)
                {
                    // The lookup is by qualified name, so it matches only attributes that the file
                    // writes with the literal ss prefix.
                    XmlAttribute nameAtt = sheets[i].Attributes["ss:Name"];
                    if (nameAtt != null && nameAtt.InnerText == subsheet)
                    {
                        rows = sheets[i].SelectNodes("default:Table/default:Row", nsmgr);
                        break;
                    }
                }
            }
            else if (sheets.Count > 0)
            {
                rows = sheets[0].SelectNodes("default:Table/default:Row", nsmgr);
            }

            // For example, 12 Row nodes give 10 data rows. An absent file has no rows.
            rowCount = rows == null ? 0 : rows.Count - 2; //第一行是文件名，第二行是字段名，都不是数据
            // This only logs. Callers still receive rowCount as computed, possibly zero or
            // negative.
            if (rowCount <= 0)
                Debug.LogWarning("No data or reading error for:" + filename);
        }

    public void CloseFile()
    {
        rowCount = 0;
        mCurRow = 0;
        doc = null;
    }

    /// <summary>
    /// Fills obj from the current data row, with columns numbered from 1, and moves to the next
    /// row. It returns false for a row that looks blank, so callers should stop at the first false.
    /// </summary>
    public bool FillObject(BaseDataObject obj)
    {

        // A cursor of 0 maps to Row node 2, the first row after the title and field-name rows. The
        // cursor advances even when the row turns out blank or past the end.
        int row = mCurRow + 2; //跳过前两个表名和变量名
        mCurRow += 1;
        // Past the last row nothing is filled and the method still returns true, so loops must
        // also be bounded by rowCount.
        if (row < rows.Count)
        {
            XmlNodeList cell_list = rows[row].SelectNodes("default:Cell", nsmgr);
            int index = 1;
            if (cell_list.Count == 0)
            {
                return false;
            }
            for (int col = 0; col < cell_list.Count; ++col)
            {
                //Cell节点比较麻烦，如果该列是空的话，它可能不存在，这要通过读取标签
                //ss:Index="18"的数值来获取当前列数。
                XmlNode data_node = cell_list[col].SelectSingleNode("default:Data", nsmgr);
                // ss:Index gives the 1-based column of a cell that follows skipped empty cells.
                // For example, a first cell followed by one with ss:Index="4" fills columns 1 and
                // 4.
                XmlAttribute AttIndex = cell_list[col].Attributes["ss:Index"];
                if (AttIndex != null)
                {
                    int current_col = int.Parse(AttIndex.InnerText);
                    // If the first cell already jumps past column 1, column 1 is empty, and the
                    // row is treated as blank.
                    if (index == 1 && current_col > 1)
                    {//如果第一个元素就失去了，该行肯定是空的
                        return false;
                    }
                    index = current_col;
                }
                if (data_node != null)
                {//如果第一个元素是空的或者没有元素，很有可能是空行
                    if (index == 1 && data_node.InnerText.Length <= 0)
                    {
                        return false;
                    }
                    // OnSetValue receives the 1-based column and the raw cell text; converting the
                    // text is left to the object.
                    obj.OnSetValue(index, data_node.InnerText);
                }
                else if (index == 1)
                {
                    //如果数据为空，又是第一个元素，那该行就可以当空行抛弃
                    return false;
                }
                // A cell without ss:Index is assumed to sit directly after the previous one.
                index++;
            }
        }
        return true;
    }

}

// Stand-in game server: reads the game's SpreadsheetML data tables and macro.cfg, the rules a real server took from its own database.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Xml;

namespace GameServer
{
    /// <summary>
    /// One data row: cells by 1-based column, as the client's XmlDataReader numbers them.
    /// </summary>
    public class Row
    {
        public readonly Dictionary<int, string> Cells = new Dictionary<int, string>();

        public string Str(int col)
        {
            string s;
            return Cells.TryGetValue(col, out s) ? s : string.Empty;
        }

        public int Int(int col)
        {
            int v;
            string s = Str(col);
            if (int.TryParse(s, NumberStyles.Integer, CultureInfo.InvariantCulture, out v))
            {
                return v;
            }
            return Tables.Macros.TryGetValue(s, out v) ? v : 0;
        }

        public List<int> Ints(int col)
        {
            return Str(col).Split('|', StringSplitOptions.RemoveEmptyEntries).Select(x => int.Parse(x, CultureInfo.InvariantCulture)).ToList();
        }
    }

    public static class Tables
    {
        public static readonly Dictionary<string, int> Macros = new Dictionary<string, int>();
        static readonly Dictionary<string, List<Row>> mTables = new Dictionary<string, List<Row>>();
        static string mDir;

        public static void Load(string dir)
        {
            mDir = dir;
            string cfg = Path.Combine(dir, "macro.cfg");
            if (!File.Exists(cfg))
            {
                Console.WriteLine("No data tables in " + Path.GetFullPath(dir) + ": answers that need them fail");
                return;
            }
            foreach (string line in File.ReadAllLines(cfg))
            {
                if (line.StartsWith("//") || line.Contains("POSTFIX") || line.Contains("DATAPATH"))
                {
                    continue;
                }
                string[] parts = line.Split(new[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
                int v;
                if (parts.Length >= 2 && int.TryParse(parts[1], out v) && !Macros.ContainsKey(parts[0]))
                {
                    Macros.Add(parts[0], v);
                }
            }
        }

        /// <summary>
        /// The rows of a table from row 3 on, up to the first row without a first cell; a missing
        /// file gives no rows.
        /// </summary>
        public static List<Row> Get(string name)
        {
            List<Row> rows;
            if (mTables.TryGetValue(name, out rows))
            {
                return rows;
            }
            rows = new List<Row>();
            string path = Path.Combine(mDir, name + ".xml");
            if (File.Exists(path))
            {
                XmlDocument doc = new XmlDocument();
                doc.XmlResolver = null;
                doc.Load(path);
                XmlNamespaceManager ns = new XmlNamespaceManager(doc.NameTable);
                ns.AddNamespace("s", "urn:schemas-microsoft-com:office:spreadsheet");
                XmlNodeList xmlRows = doc.SelectNodes("//s:Worksheet[1]/s:Table/s:Row", ns);
                for (int r = 2; r < xmlRows.Count; r++)
                {
                    Row row = new Row();
                    int col = 1;
                    foreach (XmlNode cell in xmlRows[r].SelectNodes("s:Cell", ns))
                    {
                        XmlAttribute index = cell.Attributes["ss:Index"];
                        if (index != null)
                        {
                            col = int.Parse(index.Value);
                        }
                        XmlNode data = cell.SelectSingleNode("s:Data", ns);
                        if (data != null)
                        {
                            row.Cells[col] = data.InnerText;
                        }
                        col++;
                    }
                    if (row.Str(1).Length == 0)
                    {
                        break;
                    }
                    rows.Add(row);
                }
            }
            mTables[name] = rows;
            return rows;
        }

        public static Row Find(string name, int id)
        {
            return Get(name).FirstOrDefault(r => r.Int(1) == id);
        }
    }
}

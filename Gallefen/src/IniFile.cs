/*
 * Keeps an INI file in memory as a list of trimmed lines, loaded once by the constructor. Each
 * lookup finds the first line equal to "[section]" and scans the lines after it up to the next
 * header; WriteString, EraseSection and DeleteKey edit the list in place. Nothing reaches the disk
 * until UpdateFile rewrites the whole file from the list. A missing file gives an empty list, so
 * reads return their defaults and the first UpdateFile creates the file.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;

namespace Gallefen
{
    public class IniFile
    {
        string iniFileName;
        /// <summary>
        /// The file's lines in order; every read and edit works on this list.
        /// </summary>
        List<string> iniList = new List<string>();
        public IniFile(string fileName)
        {
            TextReader tr = null;
            String txt = null;

            iniFileName = fileName;
            if (File.Exists(iniFileName))
            {
                try
                {
                    tr = new StreamReader(iniFileName);
                    txt = tr.ReadLine();
                    while (txt != null)
                    {
                        // Lines are trimmed, so indented headers still match "[name]" exactly, and
                        // a value loses trailing spaces.
                        iniList.Add(txt.Trim());
                        txt = tr.ReadLine();
                    }
                }
                catch (Exception e)
                {
                    throw e;
                }
                finally
                {
                    if (tr != null) tr.Close();
                }
            }
        }

        /// <summary>
        /// 取得 Section 內的 key=value 的值
        /// </summary>
        /// <param name="sectionName">Section名</param>
        /// <param name="key">Key名</param>
        /// <param name="defaultValue">預設傳回值</param>
        /// <returns>成功傳回 value, 失敗傳回 defaultValue</returns>
        public string ReadString(string sectionName, string key, string defaultValue = "")
        {
            string s;

            // Header and key matches are exact and case-sensitive, and only the first "[section]"
            // line is used.
            int k, n = iniList.IndexOf("[" + sectionName + "]");
            if (n >= 0)
            {
                n++;
                for (k = n; k < iniList.Count; k++)
                {
                    s = iniList[k];
                    // The key must start the line and be followed by "=", so key Cap does not
                    // match "Caption=x".
                    if (s.IndexOf(key + "=") == 0)
                    {
                        // The value is everything after the first "=": "Caption=A=B" gives "A=B".
                        return s.Substring(key.Length + 1);
                    }
                    else if (s.StartsWith("["))
                    {
                        // Any line starting with "[" ends the section here and in ReadSection,
                        // while the editing methods stop only at lines that also end with "]".
                        break;
                    }
                }
            }
            return defaultValue;
        }

        /// <summary>
        /// 取得Section內的Keys
        /// </summary>
        /// <param name="sectionName">段落名稱</param>
        /// <param name="withValue">False=不含Value True=含有Value</param>
        /// <returns>keys或keys=value</returns>
        public string[] ReadSection(string sectionName, bool withValue = false)
        {
            ArrayList arrayList = new ArrayList();
            string s;
            string[] kv = null;
            int k,
                n = iniList.IndexOf("[" + sectionName + "]");
            if (n >= 0)
            {
                n++;
                for (k = n; k < iniList.Count; k++)
                {
                    s = iniList[k];
                    if (s.StartsWith("["))
                    {
                        break;
                    }
                    else if (!s.Equals(""))
                    {
                        // withValue returns whole "key=value" lines, otherwise only the part
                        // before the first "="; blank lines are skipped.
                        if (withValue)
                        {
                            arrayList.Add(s);
                        }
                        else
                        {
                            kv = s.Split(new char[] { '=' }, 2);
                            arrayList.Add(kv[0]);
                        }
                    }
                }
            }
            return (string[])arrayList.ToArray(typeof(string));
        }

        /// <summary>
        /// 刪除整個section段落
        /// </summary>
        /// <param name="sectionName">Section名稱</param>
        public void EraseSection(string sectionName)
        {
            int n = iniList.IndexOf("[" + sectionName + "]");
            if (n >= 0)
            {
                // The header goes first, then every line up to the next "[...]" line, blank lines
                // included.
                iniList.RemoveAt(n);
                while (n < iniList.Count)
                {       //如果找到下一個分段，則刪除完畢
                    if (iniList[n].StartsWith("[") && iniList[n].EndsWith("]"))
                    {
                        break;
                    }
                    else
                    {
                        iniList.RemoveAt(n);
                    }
                }
            }
        }

        /// <summary>
        /// 新增或更新key=value值
        /// </summary>
        /// <param name="sectionName">section名稱</param>
        /// <param name="key">Key名稱</param>
        /// <param name="value">key的value值</param>
        public void WriteString(string sectionName, string key, string value)
        {
            string s;
            int k, n = iniList.IndexOf("[" + sectionName + "]");
            if (n >= 0)
            {
                n++;
                for (k = n; k < iniList.Count; k++)
                {
                    s = iniList[k];       //找到section內有此key
                    // An existing key is replaced where it is, even past a blank line; otherwise
                    // the new key goes before the first blank line or the next header.
                    if (s.IndexOf(key + "=") == 0)
                    {
                        iniList[k] = key + "=" + value;
                        return;
                    }
                    else if (s.Equals("") && ReadString(sectionName, key, null) == null || s.StartsWith("[") && s.EndsWith("]"))
                    {
                        //找到section內插入此 key=value
                        iniList.Insert(k, key + "=" + value);
                        return;
                    }
                }
                // Reaching here means the section is last with no blank line, so k equals Count
                // and the pair is appended.
                iniList.Insert(k, key + "=" + value);
            }
            else
            {
                // A missing section is appended at the end, holding just this key.
                iniList.Add("[" + sectionName + "]");
                iniList.Add(key + "=" + value);
            }
        }

        /// <summary>
        /// 刪除 key
        /// </summary>
        public void DeleteKey(string sectionName, string key)
        {
            string s;
            int k, n = iniList.IndexOf("[" + sectionName + "]");
            if (n >= 0)
            {
                n++;
                for (k = n; k < iniList.Count; k++)
                {
                    s = iniList[k];
                    if (s.IndexOf(key + "=") == 0)
                    {
                        // Only the first matching line is removed.
                        iniList.RemoveAt(k);
                        break;
                    }
                    else if (s.StartsWith("[") && s.EndsWith("]"))
                    {
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// 此方法需要呼叫以儲存到檔案
        /// </summary>
        public void UpdateFile()
        {  //切勿呼叫覆寫，否則檔案會被清空。
            TextWriter tw = null;
            try
            {
                // StreamWriter replaces the file's contents with the list, one line per entry.
                tw = new StreamWriter(iniFileName);
                for (int i = 0; i < iniList.Count; i++)
                {
                    tw.WriteLine(iniList[i]);
                }
            }
            catch (Exception e)
            {
                throw e;
            }
            finally
            {
                // Closing flushes the written lines to disk.
                if (tw != null) tw.Close();
            }
        }
    }
}

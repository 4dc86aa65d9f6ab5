/*
 * Unrelated helpers: names of installed printers from WMI and of font families, a reflection dump
 * of an object's public properties, key lookup in a list of "key=value" lines, simple HTML entity
 * decoding and tag stripping, reading an XML child's text, and a file's version string. Most
 * swallow errors and return an empty array or string rather than throw.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using System.Management;
using System.Drawing;
using System.Reflection;
using System.IO;
using System.Diagnostics;
using System.Security;

namespace Gallefen
{
    class Utils
    {
        public static string[] GetPrinters()
        {
            List<string> inList = new List<string>();
            try
            {
                using (ManagementObjectSearcher searcher = new ManagementObjectSearcher("SELECT * FROM Win32_Printer"))
                using (ManagementObjectCollection coll = searcher.Get())
                {
                    foreach (ManagementObject printer in coll)
                    {
                        inList.Add(printer.Properties["Name"].Value.ToString());
                    }
                }
            }
            catch { }

            return inList.ToArray();
        }

        public static string[] GetFonts()
        {
            List<string> inList = new List<string>();
            foreach (FontFamily ft in FontFamily.Families)
            {
                inList.Add(ft.Name);
            }

            return inList.ToArray();
        }

        /// <summary>
        /// 取得物件所有可顯示屬性名稱及內容
        /// </summary>
        /// <param name="src">物件</param>
        /// <param name="subMember">是否加入子屬性</param>
        /// <param name="level">層級</param>
        /// <param name="parents">the objects that the outer calls list, so a cycle ends</param>
        /// <returns>List(Name=Value)</returns>
        public static string[] GetObjectValueOfMembers(object src, bool subMember = false, int level = 1, List<object> parents = null)
        {
            // Builds "Name=Value" lines, or with subMember XML element lines whose nested objects
            // recurse one level deeper. An int property Count of 3 gives "Count=3" in flat mode,
            // or "  <Count>3</Count>" at level 1 in XML mode.
            List<string> inList = new List<string>();
            try
            {
                Type type = src.GetType();
                MemberInfo[] members = type.GetMembers();

                string value = "";
                // Indentation is two spaces per level, so level 2 indents by 4.
                string space = StrUtil.StringOfChar(' ', level * 2);
                // Each call gets its own copy of the chain of enclosing objects plus src, so
                // siblings do not see each other's objects, and reference equality on this chain
                // stops cycles.
                List<object> path = new List<object>(parents ?? new List<object>()) { src };

                if (level == 1 && subMember)
                {
                    inList.Add("<?xml version=\"1.0\" encoding=\"utf-8\"?>");
                    inList.Add("<" + type.Name + ">");
                }

                foreach (MemberInfo info in members)
                {
                    // Only properties are read; fields, methods and events are skipped by their
                    // runtime member type.
                    if (info.GetType().ToString() != "System.Reflection.RuntimePropertyInfo") continue;

                    try
                    {
                        // A property that needs index arguments, or a name shared by several
                        // properties, throws here and is skipped by the catch below.
                        Object obj = src.GetType().GetProperty(info.Name).GetValue(src, null);
                        // Null values produce no line.
                        if (obj == null) continue;

                        if (obj is string)
                        {
                            value = (string)obj;
                        }
                        else if (obj is int || obj is double)
                        {
                            value = obj.ToString();
                        }
                        else if (obj is DateTime)
                        {
                            value = obj.ToString();
                        }
                        else if (obj is Boolean)
                        {
                            // Booleans are written in lower case, unlike bool.ToString.
                            value = (bool)obj ? "true" : "false";
                        }
                        else
                        {
                            // Other types print their type name in flat mode, and in XML mode when
                            // the object is already on the path; else they recurse one level deeper.
                            value = obj.GetType().ToString();
                            if (subMember && !path.Any(p => ReferenceEquals(p, obj)))
                            {
                                inList.Add(space + "<" + info.Name + ">");
                                string[] subList = GetObjectValueOfMembers(obj, true, level + 1, path);
                                inList.AddRange(subList);
                                inList.Add(space + "</" + info.Name + ">");
                                continue;
                            }
                        }

                        if (subMember)
                        {
                            // XML mode escapes the value, while flat mode writes it raw.
                            inList.Add(space + "<" + info.Name + ">" + SecurityElement.Escape(value) + "</" + info.Name + ">");
                        }
                        else
                        {
                            inList.Add(info.Name + '=' + value);
                        }
                    }
                    catch { }
                }

                if (level == 1 && subMember)
                {
                    inList.Add("</" + type.Name + ">");
                }
            }
            catch (Exception) { }

            return inList.ToArray();
        }

        /// <summary>
        /// 取出List中Key=value字串的Value
        /// </summary>
        /// <param name="inList">字串陣列</param>
        /// <param name="key">查詢KEY</param>
        /// <returns>找到傳回"value", 否則傳回 ""</returns>
        public static string GetListValue(List<string> inList, string key)
        {
            for (int i = 0; i < inList.Count; i++)
            {
                // Including "=" in the match keeps key Size from matching "Sizes=3"; the first
                // match wins, and "Size=12" gives "12".
                if (inList[i].IndexOf(key + "=") == 0)
                {
                    return inList[i].Substring(key.Length + 1);
                }
            }
            return "";
        }

        /// <summary>
        /// HTML 字元實體解碼
        /// </summary>
        public static string HtmlDecode(string text)
        {
            // "&amp;" is decoded last, so "&amp;lt;" stays "&lt;".
            string rt = text.Replace("&lt;", "<");
            // Only these five entities are decoded.
            rt = rt.Replace("&gt;", ">");
            rt = rt.Replace("&nbsp;", " ");
            rt = rt.Replace("&quot;", "\"");
            rt = rt.Replace("&amp;", "&");
            return rt;
        }

        /// <summary>
        /// 取得去除Tag的文字
        /// </summary>
        /// <param name="html">含有HTML格式的文字</param>
        /// <returns>無Tag的純文字</returns>
        public static string GetHtmlText(string html)
        {
            // Only <BR> and <br> become line breaks; other forms such as <br/> are removed below
            // as ordinary tags.
            html = html.Replace("<BR>", "\r\n");
            html = html.Replace("<br>", "\r\n");
            for (int i = html.IndexOf("<"); i >= 0; i = html.IndexOf("<"))
            {
                int end = html.IndexOf(">", i);
                // Each "<" up to the next ">" is cut out, so "a<b>c" gives "ac"; a "<" with no
                // later ">" ends the loop and stays in the text.
                if (end > i) html = html.Remove(i, end - i + 1);
                else break;
            }
            // Ordinary spaces are removed before "&nbsp;" is turned into a space, so only the
            // entities survive as spaces.
            html = html.Replace(" ", "");
            html = html.Replace("&nbsp;", " ");
            return html;
        }

        /// <summary>
        /// 取得XmlNode的值
        /// </summary>
        /// <param name="node">XMLNode資料</param>
        /// <param name="tagName">欄位名稱</param>
        public static string GetXMLNodeValue(XmlNode node, string tagName)
        {
            try
            {
                XmlNode item = node.SelectSingleNode(tagName);
                // A missing child gives "", and so does an empty element, whose null FirstChild
                // throws into the catch.
                return item == null ? "" : item.FirstChild.Value;
            }
            catch (Exception)
            {
                return "";
            }
        }

        /// <summary>
        /// 讀取檔案版本號
        /// </summary>
        /// <param name="fileName">檔名及路徑</param>
        /// <returns>版本號字串 V1.0.4</returns>
        public static string GetFileVersion(string fileName)
        {
            string ver = "";
            if (File.Exists(fileName))
            {
                // A missing file gives ""; otherwise the file's FileVersion resource string is
                // returned as stored.
                FileVersionInfo info = FileVersionInfo.GetVersionInfo(fileName);
                ver = info.FileVersion;
            }
            return ver;
        }
    }
}

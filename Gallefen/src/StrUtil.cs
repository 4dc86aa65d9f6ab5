/*
 * Stateless string helpers: bounded substrings, repeating and width counting, splitting on a
 * string separator, parsing with a fallback, Chinese numerals for 1 to 12, and splitting
 * "key=value" text.
 */
using System;

namespace Gallefen
{
    class StrUtil
    {
        public static string Substring(string value, int Index, int Count)
        {
            // A start at or past the end gives "" instead of an exception, and a count running
            // past the end is cut: ("abc", 1, 5) gives "bc".
            if (Index >= value.Length)
            {
                return "";
            }
            else
            {
                if (Index + Count > value.Length)
                {
                    Count = value.Length - Index;
                }
                return value.Substring(Index, Count);
            }
        }

        public static string Right(string value, int length)
        {
            // length must not exceed value.Length; ("abcd", 2) gives "cd".
            return value.Substring(value.Length - length);
        }

        public static char Chr(int code)
        {
            return (char)code;
        }

        public static string StringOfChar(char c, int count)
        {
            return new String(c, count);
        }

        /// <summary>
        /// string重複aCount次
        /// </summary>
        public static String DupeString(String aText, int aCount)
        {
            String s = "";
            for (int i = 0; i < aCount; i++) s += aText;
            return s;
        }

        public static int StrLen(string value)
        {
            int code;
            int n = value.Length;
            for (int i = 0; i < value.Length; i++)
            {
                code = value[i];
                // Characters above 127 count twice, so "ab" plus one Chinese character gives 4.
                if (code > 127) n++;
            }
            return n;
        }

        public static string[] Split(string value, string separator)
        {
            // Empty pieces are kept: "a#13#10#13#10b" splits into "a", "" and "b".
            return value.Split(new string[] { separator },StringSplitOptions.None);
        }

        public static int StrToIntDef(string value, int Default)
        {
            int n;
            // Parsing follows the current culture, and any failure returns Default.
            if (int.TryParse(value, out n))
            {
                return n;
            }
            else
            {
                return Default;
            }
        }

        public static double StrToFloatDef(string value, double Default)
        {
            double n;
            if (double.TryParse(value, out n))
            {
                return n;
            }
            else
            {
                return Default;
            }
        }

        /// <summary>
        /// 數字轉中文字
        /// </summary>
        /// <param name="value">輸入數字</param>
        public static string Num2CNum(int value)
        {
            string[] cnum = new string[] { "一", "二", "三", "四", "五", "六", "七", "八", "九", "十", "十一", "十二" };
            // Valid input is 1 to 12: 3 gives 三 and 12 gives 十二, while 0 and values above 12 give
            // "".
            if (value == 0 || value > cnum.Length) return "";
            else return cnum[value - 1];
        }

        /// <summary>
        /// Param1=Value1，取得Param1
        /// </summary>
        /// <param name="value">key=value</param>
        public static string KeyName(string value)
        {
            if (value == null) return "";
            int n = value.IndexOf('=');
            // Only an "=" after the first character splits: "a=1" gives "a", while "=1" and "abc"
            // come back whole.
            return n > 0 ? value.Substring(0, n) : value;
        }

        /// <summary>
        /// Param1=Value1，取得Value1
        /// </summary>
        /// <param name="value">key=value</param>
        public static string KeyValue(string value)
        {
            if (value == null) return "";
            int n = value.IndexOf('=');
            // Text without "=" gives "", as does "a="; "a=b=c" gives "b=c".
            return n < 0 ? "" : value.Substring(n + 1);
        }
    }
}

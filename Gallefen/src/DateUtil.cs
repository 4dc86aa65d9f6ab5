/*
 * Measures day or minute differences after dropping the smaller units, and turns month and weekday
 * numbers into three-letter English or one-character Chinese names by slicing fixed strings.
 */
using System;

namespace Gallefen
{
    class DateUtil
    {

        /// <summary>
        /// 傳回兩個日期的天數差數
        /// </summary>
        /// <param name="d1">日期１</param>
        /// <param name="d2">日期２</param>
        /// <returns>天數差數</returns>
        public static int DaysBetween(DateTime d1, DateTime d2)
        {
            // Times are cut to midnight, so 23:59 and 00:01 the next day are 1 day apart; Math.Abs
            // makes argument order irrelevant.
            d1 = new DateTime(d1.Year, d1.Month, d1.Day, 0, 0, 0);
            d2 = new DateTime(d2.Year, d2.Month, d2.Day, 0, 0, 0);
            return (int)Math.Abs(d2.Subtract(d1).TotalDays);
        }

        /// <summary>
        /// 傳回兩個時間的差異分鐘數
        /// </summary>
        /// <param name="d1">日期１</param>
        /// <param name="d2">日期２</param>
        /// <returns>差異分鐘數</returns>
        public static int MinutesBetween(DateTime d1, DateTime d2)
        {
            d1 = new DateTime(d1.Year, d1.Month, d1.Day, d1.Hour, d1.Minute, 0);
            d2 = new DateTime(d2.Year, d2.Month, d2.Day, d2.Hour, d2.Minute, 0);
            // Seconds are dropped before subtracting: 10:00:59 and 10:01:00 differ by 1 minute.
            return (int)Math.Abs(d2.Subtract(d1).TotalMinutes);
        }

        /// <summary>
        /// 取得英文月名縮寫
        /// </summary>
        /// <param name="mon">月份:1~12</param>
        /// <param name="isUpper">True=全部大寫</param>
        /// <returns>Jan~Dec</returns>
        public static string EngMonName(int mon, bool isUpper)
        {
            string _months = "JanFebMarAprMayJunJulAugSepOctNovDec";
            // Each month takes three letters: mon 1 starts at offset 0 (Jan) and mon 12 at 33
            // (Dec); values outside 1 to 12 make Substring throw.
            string mName = _months.Substring((mon - 1) * 3, 3);
            if (isUpper) mName = mName.ToUpper();
            return mName;
        }

        /// <summary>
        /// 取得英文星期名稱縮寫
        /// </summary>
        /// <param name="week">星期號碼0-6</param>
        /// <param name="isUpper">True=全部大寫</param>
        /// <returns>string(3)</returns>
        public static string EWeekName(int week, bool isUpper)
        {
            string _weeks = "SunMonTueWedThuFriSat";
            // week follows DayOfWeek numbering with 0 for Sunday, so week 2 reads offset 6, Tue.
            string wName = _weeks.Substring(week * 3, 3);
            if (isUpper) wName = wName.ToUpper();
            return wName;
        }

        /// <summary>
        /// 取得中文星期幾
        /// </summary>
        /// <param name="week">星期號碼0-6</param>
        /// <returns>星期幾</returns>
        public static string CWeekName(int week)
        {
            return "日一二三四五六".Substring(week, 1);
        }
    }
}

using System;

namespace PRINENOR.Utils
{
    /// <summary>
    /// 日期助手
    /// </summary>
    public static class DateHelper
    {
        /// <summary>
        /// 空日期（表示未设置的日期）
        /// </summary>
        public static readonly DateTime NULL_DATE = new DateTime(1900, 1, 1);

        /// <summary>
        /// 短日期字符串（yyyy-MM-dd）
        /// </summary>
        /// <param name="date">日期</param>
        public static string GetShortDateString(DateTime date)
        {
            return date.ToString("yyyy-MM-dd", System.Globalization.CultureInfo.InvariantCulture);
        }
    }
}

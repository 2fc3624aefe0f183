using System.Text.RegularExpressions;

namespace PRINENOR.Utils
{
    /// <summary>
    /// 数据格式校验
    /// </summary>
    public static class DataValidator
    {
        /// <summary>
        /// 是否为手机号（11位数字，以1开头）
        /// </summary>
        /// <param name="str">待校验的字符串</param>
        public static bool IsMobile(string str)
        {
            return str != null && Regex.IsMatch(str, @"^1\d{10}$");
        }
    }
}

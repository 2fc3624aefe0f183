/*
 * Cuts a string to at most maxLength chars, and null becomes an empty string. For example,
 * ("abcdef", 3) gives "abc", while ("abc", 0) returns "abc" unchanged.
 */
namespace PRINENOR.Utils
{
    /// <summary>
    /// 字符串助手
    /// </summary>
    public static class StringHelper
    {
        /// <summary>
        /// 截取字符串（超出最大长度的部分截去）
        /// </summary>
        /// <param name="str">原字符串</param>
        /// <param name="maxLength">最大长度（小于等于0表示不截取）</param>
        public static string CutString(string str, int maxLength)
        {
            if (string.IsNullOrEmpty(str) || maxLength <= 0 || str.Length <= maxLength)
                return str ?? string.Empty;
            return str.Substring(0, maxLength);
        }
    }
}

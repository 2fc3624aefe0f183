/*
 * Turns a string into pinyin initials. Each non-ASCII char is encoded as GB2312, and the range of
 * AreaCodes its two-byte code falls in gives the letter. ASCII letters and digits pass through
 * upper-cased.
 */
using System.Text;

namespace PRINENOR.Utils
{
    /// <summary>
    /// 编码转换助手
    /// </summary>
    public static class CodeChangeHelper
    {
        //GB2312一级汉字（按拼音排序）中各声母首字的区位码，与Initials一一对应
        private static readonly int[] AreaCodes = { 45217, 45253, 45761, 46318, 46826, 47010, 47297, 47614, 48119, 49062, 49324, 49896, 50371, 50614, 50622, 50906, 51387, 51446, 52218, 52698, 52980, 53689, 54481, 55290 };
        /// <summary>
        /// 23 letters against 24 codes: range i runs from AreaCodes[i] up to AreaCodes[i + 1]. The
        /// last entry only closes the Z range, which keeps i + 1 inside the array.
        /// </summary>
        private const string Initials = "ABCDEFGHJKLMNOPQRSTWXYZ";

        /// <summary>
        /// 取汉字的拼音首字母（大写），如“中文”返回“ZW”；英文字母转为大写，数字保留，其它字符略去
        /// </summary>
        /// <param name="str">中文字符串</param>
        public static string GetPinYinCodeUpper(string str)
        {
            if (string.IsNullOrEmpty(str))
            {
                return "";
            }

            Encoding gb2312 = Encoding.GetEncoding("gb2312");
            StringBuilder sb = new StringBuilder();
            foreach (char c in str)
            {
                if (c < 128)
                {
                    if (char.IsLetterOrDigit(c))
                    {
                        sb.Append(char.ToUpperInvariant(c));
                    }
                    continue;
                }

                byte[] bytes = gb2312.GetBytes(c.ToString());
                // Characters GB2312 cannot encode come back as a single replacement byte and are
                // dropped here.
                if (bytes.Length != 2)
                {
                    continue;
                }

                // The two bytes are combined high byte first. A code of 45217 falls in range 0 and
                // gives A, and 55289 falls in range 22 (54481 up to 55290) and gives Z. Codes
                // below 45217 or from 55290 up match no range and add nothing.
                int code = bytes[0] * 256 + bytes[1];
                for (int i = 0; i < Initials.Length; i++)
                {
                    if (code >= AreaCodes[i] && code < AreaCodes[i + 1])
                    {
                        sb.Append(Initials[i]);
                        break;
                    }
                }
            }

            return sb.ToString();
        }
    }
}

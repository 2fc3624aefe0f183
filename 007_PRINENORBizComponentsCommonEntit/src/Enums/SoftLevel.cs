/*
 * Holds the software level codes as string constants and turns a code into its single-shop edition
 * name, giving an empty string for anything it does not know.
 */
namespace PRINENOR.BizComponents.CommonEntities.Enums
{
    /// <summary>
    /// 软件级别
    /// </summary>
    public class SoftLevel
    {
        /// <summary>
        /// 免费版
        /// </summary>
        public const string Free = "1";
        /// <summary>
        /// 普及版
        /// </summary>
        public const string Basic = "2";
        /// <summary>
        /// 标准版
        /// </summary>
        public const string Standard = "3";
        /// <summary>
        /// 企业版
        /// </summary>
        public const string Enterprise = "4";
        /// <summary>
        /// 旗舰版
        /// </summary>
        public const string Ultimate = "5";
        /// <summary>
        /// 特别版
        /// </summary>
        public const string Special = "99";

        /// <summary>
        /// Matching is exact on the stored string, so "99" gives the special edition name while
        /// "099", " 1", null or any other code falls through the switch.
        /// </summary>
        public static string GetSoftLevelName(string level)
        {
            switch (level)
            {
                case Free:
                    return "单店免费版";
                case Basic:
                    return "单店普及版";
                case Standard:
                    return "单店标准版";
                case Enterprise:
                    return "单店企业版";
                case Ultimate:
                    return "单店旗舰版";
                case Special:
                    return "单店特别版";
            }

            // Reached for every code without a case; callers get "" rather than an exception.
            return "";

        }
    }
}

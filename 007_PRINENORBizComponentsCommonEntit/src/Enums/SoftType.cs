/*
 * Holds the single-shop and chain edition codes as string constants and maps a code to its name.
 */
namespace PRINENOR.BizComponents.CommonEntities.Enums
{
    /// <summary>
    /// 软件类型
    /// </summary>
    public class SoftType
    {
        /// <summary>
        /// 单店版
        /// </summary>
        public const string SingleShop = "1";
        /// <summary>
        /// 连锁版
        /// </summary>
        public const string MultiShop = "2";

        public static string GetSoftTypeName(string softType)
        {
            switch (softType)
            {
                case MultiShop:
                    return "连锁版";
                case SingleShop:
                    return "单店版";

            }

            // Null or any other code, such as "3", yields an empty string rather than an error.
            return "";
        }
    }
}

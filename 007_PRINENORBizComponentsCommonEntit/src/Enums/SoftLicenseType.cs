/*
 * Holds the two license type codes as string constants and turns a code into its display name.
 */
namespace PRINENOR.BizComponents.CommonEntities.Enums
{
    /// <summary>
    /// 软件许可类型
    /// </summary>
    public class SoftLicenseType
    {
        /// <summary>
        /// 试用版
        /// </summary>
        public const string Trial = "1";
        /// <summary>
        /// 正式版
        /// </summary>
        public const string Released = "2";


        public static string GetLicenseTypeName(string licenseType)
        {
            switch (licenseType)
            {
                case Trial:
                    return "体验版";
                case Released:
                    return "正式版";

            }

            // Null, empty or any code other than "1" and "2" ends here with an empty string.
            return "";
        }
    }
}

/*
 * Maps the status codes "1" and "2" to their display labels, optionally wrapped in coloured HTML
 * font tags.
 */
namespace PRINENOR.Modules.Portal.Core.Enums
{
    /// <summary>
    /// 数据状态：1/2
    /// </summary>
    public class DictDataStatusConverter
    {
        //Text转换实现
        public static string Convert_Value_ToText(string value)
        {
            // Any other value, including null, is returned unchanged.
            switch (value)
            {
                case "1":
                    return "正常";
                case "2":
                    return "停用";
            }
            
            return value;
        }

        //Text转换实现
        public static string Convert_Value_ToText(string value,bool showColor)
        {
            // When showColor is false this defers to the plain overload; unknown values are
            // returned without markup.
            if (!showColor)
                return Convert_Value_ToText(value);
            switch (value)
            {
                case "1":
                    return "<font color='green'>正常</font>";
                case "2":
                    return "<font color='#aaaaaa'>停用</font>";
            }

            return value;
        }
    }

}

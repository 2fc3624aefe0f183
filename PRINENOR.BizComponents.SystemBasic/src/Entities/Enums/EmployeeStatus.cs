/*
 * Defines the two employee states and turns a stored status value into its display label.
 */
namespace PRINENOR.BizComponents.SystemBasic.Entities.Enums
{
    /// <summary>
    /// 员工状态枚举
    /// </summary>
    public enum EmployeeStatus
    {
        /// <summary>
        /// 在职
        /// </summary>
        Work = 1,

        /// <summary>
        /// 离职
        /// </summary>
        Leave = 2
    }

    /// <summary>
    /// 员工状态值转换类
    /// </summary>
    public class EmployeeStatusConverter
    {
        /// <summary>
        /// 转换值到文本
        /// </summary>
        /// <param name="value"></param>
        public static string Convert_Value_ToText(string value)
        {
            // Parse accepts a name in any case, such as "leave", or a number such as "2". An
            // undefined number like "7" parses without error and falls to the default branch,
            // which returns the input unchanged; null or unknown names throw.
            EmployeeStatus item = (EmployeeStatus)System.Enum.Parse(typeof(EmployeeStatus), value, true);
            switch (item)
            {
                case EmployeeStatus.Work:
                    return "在职";
                case EmployeeStatus.Leave:
                    return "离职";
                default:
                    return value;
            }
        }
    }
}

using System;

namespace PRINENOR.BizComponents.SystemBasic.Entities.Models
{
    /// <summary>
    /// 员工
    /// </summary>
    [Serializable]
    public class EmployeeInfo
    {
        /// <summary>
        /// 员工编号（工号）
        /// </summary>
        public string Employee_Code { get; set; }

        /// <summary>
        /// 姓名
        /// </summary>
        public string Employee_Name { get; set; }

        /// <summary>
        /// 所属门店代码
        /// </summary>
        public string Shop_Code { get; set; }
    }
}

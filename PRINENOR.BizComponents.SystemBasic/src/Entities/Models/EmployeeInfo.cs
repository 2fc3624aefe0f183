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
        /// 所属门店代码
        /// </summary>
        public string Shop_Code { get; set; }
    }
}

using System;

namespace PRINENOR.BizComponents.SystemBasic.Entities.Models
{
    /// <summary>
    /// 收费项目分类
    /// </summary>
    [Serializable]
    public class ChargeItemCategoryInfo
    {
        /// <summary>
        /// 分类代码
        /// </summary>
        public string Category_Code { get; set; }

        /// <summary>
        /// 分类名称
        /// </summary>
        public string Category_Name { get; set; }

        /// <summary>
        /// 分类路径（如“|01|0101|”）
        /// </summary>
        public string Category_Path { get; set; }

        /// <summary>
        /// 是否末级分类（1 是，0 否）
        /// </summary>
        public string IsLastNode { get; set; }

        /// <summary>
        /// 状态
        /// </summary>
        public string Status { get; set; }
    }
}

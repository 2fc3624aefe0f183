using System;

namespace PRINENOR.BizComponents.SystemBasic.Entities.Models
{
    /// <summary>
    /// 礼品
    /// </summary>
    [Serializable]
    public class GiftInfo
    {
        public int RID { get; set; }

        /// <summary>
        /// 项目类型
        /// </summary>
        public string Item_Type { get; set; }

        /// <summary>
        /// 礼品代码
        /// </summary>
        public string Item_Code { get; set; }

        /// <summary>
        /// 礼品名称
        /// </summary>
        public string Item_Name { get; set; }

        /// <summary>
        /// 输入码（名称拼音首字母）
        /// </summary>
        public string Input_Code { get; set; }

        /// <summary>
        /// 单位
        /// </summary>
        public string Unit { get; set; }

        /// <summary>
        /// 进价
        /// </summary>
        public decimal Purchase_Price { get; set; }

        /// <summary>
        /// 建档日期
        /// </summary>
        public DateTime Create_Date { get; set; }

        /// <summary>
        /// 操作员工号
        /// </summary>
        public string Operator_Code { get; set; }

        /// <summary>
        /// 操作员姓名
        /// </summary>
        public string Operator_Name { get; set; }

        /// <summary>
        /// 分类代码
        /// </summary>
        public string Category_Code { get; set; }

        /// <summary>
        /// 礼品图片
        /// </summary>
        public string Item_Image { get; set; }

        /// <summary>
        /// 兑换所需积分
        /// </summary>
        public int Cost_Points { get; set; }

        /// <summary>
        /// 是否自动库存管理
        /// </summary>
        public string Is_Auto_StockManage { get; set; }

        /// <summary>
        /// 状态
        /// </summary>
        public string Status { get; set; }

        /// <summary>
        /// 门店代码
        /// </summary>
        public string Shop_Code { get; set; }
    }
}

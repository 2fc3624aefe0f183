using System;

namespace PRINENOR.BizComponents.SystemBasic.Entities.Models
{
    /// <summary>
    /// 收费项目（商品、服务等）
    /// </summary>
    [Serializable]
    public class ChargeItemInfo
    {
        public int RID { get; set; }

        /// <summary>
        /// 项目类型
        /// </summary>
        public string Item_Type { get; set; }

        /// <summary>
        /// 项目代码
        /// </summary>
        public string Item_Code { get; set; }

        /// <summary>
        /// 项目名称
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
        /// 售价
        /// </summary>
        public decimal Price { get; set; }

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
        /// 提成方式
        /// </summary>
        public string Commision_Type { get; set; }

        /// <summary>
        /// 提成系数
        /// </summary>
        public decimal Commision_XS { get; set; }

        /// <summary>
        /// 是否参与促销活动
        /// </summary>
        public string Is_Support_SaleActivity { get; set; }

        /// <summary>
        /// 是否系统定义
        /// </summary>
        public string Is_SysDefine { get; set; }

        /// <summary>
        /// 是否自动库存管理
        /// </summary>
        public string Is_Auto_StockManage { get; set; }

        /// <summary>
        /// 库存下限
        /// </summary>
        public decimal Min_Level_Number { get; set; }

        /// <summary>
        /// 库存上限
        /// </summary>
        public decimal Max_Level_Number { get; set; }

        /// <summary>
        /// 是否启用规格
        /// </summary>
        public string Is_Spec_Enabled { get; set; }

        /// <summary>
        /// 会员折扣
        /// </summary>
        public decimal Member_Discount { get; set; }

        /// <summary>
        /// 会员价
        /// </summary>
        public decimal Member_Price { get; set; }

        /// <summary>
        /// 状态
        /// </summary>
        public string Status { get; set; }

        /// <summary>
        /// 星级
        /// </summary>
        public int Stars { get; set; }

        /// <summary>
        /// 订购次数
        /// </summary>
        public int Order_Count { get; set; }

        /// <summary>
        /// 评论数
        /// </summary>
        public int Comment_Count { get; set; }

        /// <summary>
        /// 好评数
        /// </summary>
        public int Haoping_Count { get; set; }

        /// <summary>
        /// 差评数
        /// </summary>
        public int Chaping_Count { get; set; }

        /// <summary>
        /// 分享次数
        /// </summary>
        public int Share_Count { get; set; }

        /// <summary>
        /// 是否允许评论
        /// </summary>
        public string Is_Support_Comment { get; set; }

        /// <summary>
        /// 门店代码
        /// </summary>
        public string Shop_Code { get; set; }

        /// <summary>
        /// 是否支持预约
        /// </summary>
        public string Is_Support_Appointment { get; set; }
    }
}

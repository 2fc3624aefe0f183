/*
 * Holds one delivery method as a serializable record: its name, sort order, remark and status
 * text, an express company code, and the ID of the shipping fee template used to price it.
 * Template_ID carries the same meaning as ShippingFeeTemplateInfo.Template_ID, which is how the
 * two records relate. Every member is a plain get/set property, and each string getter turns null
 * into string.Empty.
 */
using System;

namespace PRINENOR.Modules.Shop.Core.Models.Sale
{
    /// <summary>
    /// 配送方式
    /// </summary>
    [Serializable]
    public class ShippingWayInfo
    {
        #region slot

        private int _Way_ID;
        private string _Way_Name;
        private int _Order_Index;
        /// <summary>
        /// A value type, so an unassigned Template_ID reads as 0 and the link to a template is not
        /// checked here.
        /// </summary>
        private int _Template_ID;
        private string _ExpressCompany_Code;
        private string _Way_Remark;
        private string _Status;

        #endregion

        #region property

        /// <summary>
        /// 配送方式ID
        /// </summary>
        public int Way_ID
        {
            get { return _Way_ID; }
            set { _Way_ID = value; }
        }

        /// <summary>
        /// 配送方式名称
        /// </summary>
        public string Way_Name
        {
            get { if (_Way_Name == null) { return string.Empty; } return _Way_Name; }
            set { _Way_Name = value; }
        }

        /// <summary>
        /// 排序
        /// </summary>
        public int Order_Index
        {
            get { return _Order_Index; }
            set { _Order_Index = value; }
        }

        /// <summary>
        /// 运费模板ID
        /// </summary>
        public int Template_ID
        {
            get { return _Template_ID; }
            set { _Template_ID = value; }
        }

        /// <summary>
        /// 快递公司代码
        /// </summary>
        public string ExpressCompany_Code
        {
            // The express company code is free text; no format or allowed values are enforced by
            // this class.
            get { if (_ExpressCompany_Code == null) { return string.Empty; } return _ExpressCompany_Code; }
            set { _ExpressCompany_Code = value; }
        }

        /// <summary>
        /// 备注
        /// </summary>
        public string Way_Remark
        {
            get { if (_Way_Remark == null) { return string.Empty; } return _Way_Remark; }
            set { _Way_Remark = value; }
        }

        /// <summary>
        /// 状态
        /// </summary>
        public string Status
        {
            // Status is an unconstrained string; no status values are defined here, and an unset
            // status reads as string.Empty.
            get { if (_Status == null) { return string.Empty; } return _Status; }
            set { _Status = value; }
        }

        #endregion
    }
}

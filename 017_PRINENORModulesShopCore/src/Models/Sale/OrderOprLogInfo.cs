/*
 * Records one operation performed on an order: which order, who acted (type, code and name), a
 * description, the source IP and the time. It is a plain serializable set of get/set properties
 * with no validation; the string properties read as empty when null, and the ints read 0 until
 * set.
 */
using System;

namespace PRINENOR.Modules.Shop.Core.Models.Sale
{
    /// <summary>
    /// 订单操作记录
    /// </summary>
    [Serializable]
    public class OrderOprLogInfo
    {
        #region slot

        private int _RID;
        /// <summary>
        /// Order_ID is the only link to the order, since no order object is held, and it reads 0
        /// until it is assigned.
        /// </summary>
        private int _Order_ID;
        private string _Operator_Type;
        private string _Operator_Code;
        private string _Operator_Name;
        private string _Opr_Desc;
        /// <summary>
        /// Opr_IP is free text, and nothing here parses or checks the address format.
        /// </summary>
        private string _Opr_IP;
        /// <summary>
        /// Opr_Date is a non-nullable DateTime, so an entry whose time was never set reads
        /// DateTime.MinValue rather than null. Compare against that value before displaying or
        /// sorting.
        /// </summary>
        private DateTime _Opr_Date;

        #endregion

        #region property

        /// <summary>
        /// 主键
        /// </summary>
        public int RID
        {
            get { return _RID; }
            set { _RID = value; }
        }

        /// <summary>
        /// 订单ID
        /// </summary>
        public int Order_ID
        {
            get { return _Order_ID; }
            set { _Order_ID = value; }
        }

        /// <summary>
        /// 操作人类型
        /// </summary>
        public string Operator_Type
        {
            get { if (_Operator_Type == null) { return string.Empty; } return _Operator_Type; }
            set { _Operator_Type = value; }
        }

        /// <summary>
        /// 操作人编码
        /// </summary>
        public string Operator_Code
        {
            get { if (_Operator_Code == null) { return string.Empty; } return _Operator_Code; }
            set { _Operator_Code = value; }
        }

        /// <summary>
        /// 操作人姓名
        /// </summary>
        public string Operator_Name
        {
            get { if (_Operator_Name == null) { return string.Empty; } return _Operator_Name; }
            set { _Operator_Name = value; }
        }

        /// <summary>
        /// 操作描述
        /// </summary>
        public string Opr_Desc
        {
            get { if (_Opr_Desc == null) { return string.Empty; } return _Opr_Desc; }
            set { _Opr_Desc = value; }
        }

        /// <summary>
        /// 操作IP
        /// </summary>
        public string Opr_IP
        {
            get { if (_Opr_IP == null) { return string.Empty; } return _Opr_IP; }
            set { _Opr_IP = value; }
        }

        /// <summary>
        /// 操作时间
        /// </summary>
        public DateTime Opr_Date
        {
            get { return _Opr_Date; }
            set { _Opr_Date = value; }
        }

        #endregion
    }
}

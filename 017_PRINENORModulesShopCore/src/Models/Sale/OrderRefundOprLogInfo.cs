/*
 * Serializable record of one action taken on a refund: who acted, of what operator type, from
 * which IP, what was done and when. Properties wrap private fields, string getters return empty
 * instead of null, and Clone copies all eight values into a new instance.
 */
using System;
using PRINENOR.Modules.Shop.Core;

namespace PRINENOR.Modules.Shop.Core.Models.Sale
{
    [Serializable]
    public class OrderRefundOprLogInfo
    {
        #region slot

        private int _RID;
        private int _Refund_ID;
        private String _Operator_Type;
        private String _Operator_Code;
        private String _Operator_Name;
        private String _Opr_Desc;
        private String _Opr_IP;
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
        /// 退单编号
        /// </summary>
        public int Refund_ID
        {
            get { return _Refund_ID; }
            set { _Refund_ID = value; }
        }

        /// <summary>
        /// 操作人类型
        /// </summary>
        public String Operator_Type
        {
            // The type is free text; nothing here limits it to a fixed set, and an unset value
            // reads as empty.
            get { if (_Operator_Type == null) { return string.Empty; } return _Operator_Type; }
            set { _Operator_Type = value; }
        }

        /// <summary>
        /// 操作人ID
        /// </summary>
        public String Operator_Code
        {
            get { if (_Operator_Code == null) { return string.Empty; } return _Operator_Code; }
            set { _Operator_Code = value; }
        }

        /// <summary>
        /// 操作人姓名
        /// </summary>
        public String Operator_Name
        {
            get { if (_Operator_Name == null) { return string.Empty; } return _Operator_Name; }
            set { _Operator_Name = value; }
        }

        /// <summary>
        /// 操作描述
        /// </summary>
        public String Opr_Desc
        {
            get { if (_Opr_Desc == null) { return string.Empty; } return _Opr_Desc; }
            set { _Opr_Desc = value; }
        }

        /// <summary>
        /// 操作人IP
        /// </summary>
        public String Opr_IP
        {
            // The address is kept as a plain string with no format check, so any text, in IPv4 or
            // IPv6 form, is accepted as given.
            get { if (_Opr_IP == null) { return string.Empty; } return _Opr_IP; }
            set { _Opr_IP = value; }
        }

        /// <summary>
        /// 操作时间
        /// </summary>
        public DateTime Opr_Date
        {
            // An unset time reads as DateTime.MinValue; the class does not stamp the current time
            // itself.
            get { return _Opr_Date; }
            set { _Opr_Date = value; }
        }


        #endregion

        #region clone method

        /// <summary>
        /// Values pass through the getters, so a source with null strings yields a clone with empty
        /// strings, and the two objects share no mutable state.
        /// </summary>
        public OrderRefundOprLogInfo Clone()
        {
            OrderRefundOprLogInfo clone = new OrderRefundOprLogInfo();
            clone.RID = this.RID;
            clone.Refund_ID = this.Refund_ID;
            clone.Operator_Type = this.Operator_Type;
            clone.Operator_Code = this.Operator_Code;
            clone.Operator_Name = this.Operator_Name;
            clone.Opr_Desc = this.Opr_Desc;
            clone.Opr_IP = this.Opr_IP;
            clone.Opr_Date = this.Opr_Date;
            return clone;
        }


        #endregion
    }
}

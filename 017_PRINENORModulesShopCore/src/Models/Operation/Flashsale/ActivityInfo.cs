/*
 * Describes one flash-sale activity for a single product. It holds the begin and end dates, the
 * total quantity, a price, a limit quantity, the quantity ordered so far, the last order date,
 * creator details and a status. String getters return string.Empty for null. Clone copies all 16
 * properties one by one into a new instance. The class has no lists, so that flat copy is
 * complete.
 */
using System;

namespace PRINENOR.Modules.Shop.Core.Models.Operation.Flashsale
{
    /// <summary>
    /// 抢购活动
    /// </summary>
    [Serializable]
    public class ActivityInfo
    {
        #region GeneratedCode
        private int _Activity_ID;
        public int Activity_ID
        {
            get { return this._Activity_ID; }
            set { this._Activity_ID = value; }
        }

        private string _Activity_Name;
        public string Activity_Name
        {
            get { return this._Activity_Name == null ? string.Empty : this._Activity_Name; }
            set { this._Activity_Name = value; }
        }

        /// <summary>
        /// Both dates are DateTime.MinValue until set. Nothing here checks that Activity_Begin_Date
        /// is not later than Activity_End_Date.
        /// </summary>
        private DateTime _Activity_Begin_Date;
        public DateTime Activity_Begin_Date
        {
            get { return this._Activity_Begin_Date; }
            set { this._Activity_Begin_Date = value; }
        }

        private DateTime _Activity_End_Date;
        public DateTime Activity_End_Date
        {
            get { return this._Activity_End_Date; }
            set { this._Activity_End_Date = value; }
        }

        /// <summary>
        /// A single Product_ID, so each activity names exactly one product.
        /// </summary>
        private int _Product_ID;
        public int Product_ID
        {
            get { return this._Product_ID; }
            set { this._Product_ID = value; }
        }

        /// <summary>
        /// Total_Quantity, Limit_Quantity and Ordered_Quantity are independent ints. Nothing in
        /// this class keeps Ordered_Quantity at or below Total_Quantity or rejects negative
        /// numbers.
        /// </summary>
        private int _Total_Quantity;
        public int Total_Quantity
        {
            get { return this._Total_Quantity; }
            set { this._Total_Quantity = value; }
        }

        /// <summary>
        /// This Price is stored on the activity itself, separate from ProductInfo.Price, and no
        /// relation between the two is enforced here.
        /// </summary>
        private decimal _Price;
        public decimal Price
        {
            get { return this._Price; }
            set { this._Price = value; }
        }

        private int _Limit_Quantity;
        public int Limit_Quantity
        {
            get { return this._Limit_Quantity; }
            set { this._Limit_Quantity = value; }
        }

        /// <summary>
        /// Ordered_Quantity here is its own field; nothing here adds up the Ordered_Quantity of the
        /// ActivityParticipantInfo rows that share this Activity_ID.
        /// </summary>
        private int _Ordered_Quantity;
        public int Ordered_Quantity
        {
            get { return this._Ordered_Quantity; }
            set { this._Ordered_Quantity = value; }
        }

        private string _Activity_Desc;
        public string Activity_Desc
        {
            get { return this._Activity_Desc == null ? string.Empty : this._Activity_Desc; }
            set { this._Activity_Desc = value; }
        }

        private string _Remark;
        public string Remark
        {
            get { return this._Remark == null ? string.Empty : this._Remark; }
            set { this._Remark = value; }
        }

        /// <summary>
        /// DateTime.MinValue until a value is assigned, which distinguishes an activity with no
        /// recorded order time.
        /// </summary>
        private DateTime _Last_Ordered_Date;
        public DateTime Last_Ordered_Date
        {
            get { return this._Last_Ordered_Date; }
            set { this._Last_Ordered_Date = value; }
        }

        private DateTime _Create_Date;
        public DateTime Create_Date
        {
            get { return this._Create_Date; }
            set { this._Create_Date = value; }
        }

        private string _Create_Operator_Code;
        public string Create_Operator_Code
        {
            get { return this._Create_Operator_Code == null ? string.Empty : this._Create_Operator_Code; }
            set { this._Create_Operator_Code = value; }
        }

        private string _Create_Operator_Name;
        public string Create_Operator_Name
        {
            get { return this._Create_Operator_Name == null ? string.Empty : this._Create_Operator_Name; }
            set { this._Create_Operator_Name = value; }
        }

        /// <summary>
        /// Activity_Status is a free string with no allowed values enforced here; it reads as
        /// string.Empty when unset.
        /// </summary>
        private string _Activity_Status;
        public string Activity_Status
        {
            get { return this._Activity_Status == null ? string.Empty : this._Activity_Status; }
            set { this._Activity_Status = value; }
        }
        #endregion
        #region Clone
        /// <summary>
        /// Clone assigns the properties in a different order from their declaration, which has no
        /// effect since each assignment is independent. Null strings arrive as string.Empty on the
        /// copy.
        /// </summary>
        public ActivityInfo Clone()
        {
            ActivityInfo p = new ActivityInfo();
            p.Activity_ID = this.Activity_ID;
            p.Activity_Name = this.Activity_Name;
            p.Activity_Begin_Date = this.Activity_Begin_Date;
            p.Activity_End_Date = this.Activity_End_Date;
            p.Product_ID = this.Product_ID;
            p.Total_Quantity = this.Total_Quantity;
            p.Price = this.Price;
            p.Limit_Quantity = this.Limit_Quantity;
            p.Activity_Desc = this.Activity_Desc;
            p.Ordered_Quantity = this.Ordered_Quantity;
            p.Last_Ordered_Date = this.Last_Ordered_Date;
            p.Remark = this.Remark;
            p.Create_Date = this.Create_Date;
            p.Create_Operator_Code = this.Create_Operator_Code;
            p.Create_Operator_Name = this.Create_Operator_Name;
            p.Activity_Status = this.Activity_Status;
            return p;
        }
        #endregion
    }
}

/*
 * Holds one customer record as plain fields behind properties, one per column of the customer
 * table. The string getters never return null: an unset or null value reads as an empty string.
 * Clone copies each property into a new instance, so changing the copy's fields leaves the source
 * unchanged.
 */
using System;

namespace Dalrora.ProductStat.ClassLibrary.Model
{
    /// <summary>
    /// 模型层:用户基本信息表(va_YingsMember_Customer)
    /// </summary>
    [Serializable]
    public class CustomerInfo
    {
        #region 成员变量
        private int _RID;
        private string _Product_Type;
        private string _Customer_Name;
        private string _Customer_Phone;
        private string _Customer_SiteUrl;
        private DateTime _Register_Date;
        private DateTime _Last_Update_Date;
        #endregion

        #region 属性接口
        public int RID
        {
            get { return _RID; }
            set { _RID = value; }
        }
        public string Product_Type
        {
            // Null is stored as given but read back as "". Callers testing string.IsNullOrEmpty
            // therefore see a missing value and an empty one alike.
            get { return _Product_Type == null ? string.Empty : _Product_Type; }
            set { _Product_Type = value; }
        }
        public string Customer_Name
        {
            get { return _Customer_Name == null ? string.Empty : _Customer_Name; }
            set { _Customer_Name = value; }
        }
        public string Customer_Phone
        {
            get { return _Customer_Phone == null ? string.Empty : _Customer_Phone; }
            set { _Customer_Phone = value; }
        }
        public string Customer_SiteUrl
        {
            get { return _Customer_SiteUrl == null ? string.Empty : _Customer_SiteUrl; }
            set { _Customer_SiteUrl = value; }
        }
        public DateTime Register_Date
        {
            // An unset date reads as DateTime.MinValue.
            get { return _Register_Date; }
            set { _Register_Date = value; }
        }
        public DateTime Last_Update_Date
        {
            get { return _Last_Update_Date; }
            set { _Last_Update_Date = value; }
        }
        #endregion

        #region 实现方法
        /// <summary>
        /// 实体序列克隆
        /// </summary>
        /// <returns></returns>
        public CustomerInfo Clone()
        {
            // Copies through the getters, so a null string in the source becomes "" in the copy;
            // strings are immutable, so sharing them between copies is harmless.
            CustomerInfo entity = new CustomerInfo();
        	
        	
            entity.RID = this.RID;
            entity.Product_Type = this.Product_Type;
            entity.Customer_Name = this.Customer_Name;
            entity.Customer_Phone = this.Customer_Phone;
            entity.Customer_SiteUrl = this.Customer_SiteUrl;
            entity.Register_Date = this.Register_Date;
            entity.Last_Update_Date = this.Last_Update_Date;
            return entity;
        }
        #endregion
    }
}

/*
 * Serializable data holder for one customer record. Each property wraps a private field, and the
 * four string getters return an empty string instead of null. Clone copies every property into a
 * new instance.
 */
using System;

namespace Dalrora.CustomerCenter.ClassLibrary.Model
{
    /// <summary>
    /// CustomerInfo
    /// </summary>
    [Serializable]
    public class CustomerInfo
    {
        /// <summary>
        /// Record key; customer_editlist passes this value as the customer ID when it deletes a
        /// customer's shops.
        /// </summary>
        private int _RID;
        /// <summary>
        /// 表 va_ZenraLix_Customers 的字段
        /// RID
        /// </summary>
        public int RID
        {
            get { return _RID; }
            set
            {
                _RID = value;
            }
        }

        private string _Product_Type;
        /// <summary>
        /// 表 va_ZenraLix_Customers 的字段
        /// Product_Type
        /// </summary>
        public string Product_Type
        {
            // Null is stored as given but read back as an empty string, so callers cannot tell an
            // unset value from an explicit empty one.
            get { if (_Product_Type == null) return string.Empty; return _Product_Type; }
            set
            {
                _Product_Type = value;
            }
        }

        private string _Customer_Name;
        /// <summary>
        /// 表 va_ZenraLix_Customers 的字段
        /// Customer_Name
        /// </summary>
        public string Customer_Name
        {
            get { if (_Customer_Name == null) return string.Empty; return _Customer_Name; }
            set
            {
                _Customer_Name = value;
            }
        }

        private string _Customer_Phone;
        /// <summary>
        /// 表 va_ZenraLix_Customers 的字段
        /// Customer_Phone
        /// </summary>
        public string Customer_Phone
        {
            get { if (_Customer_Phone == null) return string.Empty; return _Customer_Phone; }
            set
            {
                _Customer_Phone = value;
            }
        }

        private string _Customer_SiteUrl;
        /// <summary>
        /// 表 va_ZenraLix_Customers 的字段
        /// Customer_SiteUrl
        /// </summary>
        public string Customer_SiteUrl
        {
            get { if (_Customer_SiteUrl == null) return string.Empty; return _Customer_SiteUrl; }
            set
            {
                _Customer_SiteUrl = value;
            }
        }

        private DateTime _Register_Date;
        /// <summary>
        /// 表 va_ZenraLix_Customers 的字段
        /// Register_Date
        /// </summary>
        public DateTime Register_Date
        {
            // DateTime is a value type, so this holds DateTime.MinValue until it is set.
            get { return _Register_Date; }
            set
            {
                _Register_Date = value;
            }
        }

        private DateTime _Last_Update_Date;
        /// <summary>
        /// 表 va_ZenraLix_Customers 的字段
        /// Last_Update_Date
        /// </summary>
        public DateTime Last_Update_Date
        {
            get { return _Last_Update_Date; }
            set
            {
                _Last_Update_Date = value;
            }
        }

        /// <summary>
        /// The copy reads through the getters, so null text fields become empty strings in the
        /// clone. No deeper copy is needed, because string instances cannot be changed and DateTime
        /// is a value type.
        /// </summary>
        public CustomerInfo Clone()
        {
            CustomerInfo model = new CustomerInfo();

            model.RID = this.RID;
            model.Product_Type = this.Product_Type;
            model.Customer_Name = this.Customer_Name;
            model.Customer_Phone = this.Customer_Phone;
            model.Customer_SiteUrl = this.Customer_SiteUrl;
            model.Register_Date = this.Register_Date;
            model.Last_Update_Date = this.Last_Update_Date;

            return model;
        }

    }
}

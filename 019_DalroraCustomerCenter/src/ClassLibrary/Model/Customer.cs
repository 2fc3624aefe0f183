/*
 * Plain data holders that mirror the columns of the customers and customer shops tables. The DAOs
 * fill them from rows and read them back into SQL parameters. Each property is a direct get/set
 * over a private field, with no validation.
 */
using System;

namespace Dalrora.CustomerCenter.ClassLibrary.Model
{
    /// <summary>
    /// One customer row. RID stays 0 until it is filled from the database key, and the data layer
    /// returns an instance with RID 0 when a lookup finds nothing.
    /// </summary>
    public class CustomerInfo
    {
        private int _RID;
        private string _Product_Type;
        private string _Customer_Name;
        private string _Customer_Phone;
        private string _Customer_SiteUrl;
        /// <summary>
        /// DateTime cannot hold NULL, so a date that was NULL or never set stays DateTime.MinValue.
        /// </summary>
        private DateTime _Register_Date;
        private DateTime _Last_Update_Date;

        #region Public Properties management

        /// <summary>
        /// The key used by the update, delete, exists and get queries.
        /// </summary>
        public int RID
        {
            get { return _RID; }
            set { _RID = value; }
        }
        public string Product_Type
        {
            get { return _Product_Type; }
            set { _Product_Type = value; }
        }
        public string Customer_Name
        {
            get { return _Customer_Name; }
            set { _Customer_Name = value; }
        }
        public string Customer_Phone
        {
            get { return _Customer_Phone; }
            set { _Customer_Phone = value; }
        }
        public string Customer_SiteUrl
        {
            get { return _Customer_SiteUrl; }
            set { _Customer_SiteUrl = value; }
        }
        public DateTime Register_Date
        {
            get { return _Register_Date; }
            set { _Register_Date = value; }
        }
        public DateTime Last_Update_Date
        {
            get { return _Last_Update_Date; }
            set { _Last_Update_Date = value; }
        }
        #endregion
    }
    /// <summary>
    /// One shop row. Customer_ID holds the owning customer's RID, which DeleteByCustomerID matches
    /// on.
    /// </summary>
    public class CustomerShopInfo
    {
        private int _RID;
        /// <summary>
        /// An int defaulting to 0, so a shop built without setting it is saved with Customer_ID 0.
        /// </summary>
        private int _Customer_ID;
        private string _Shop_Name;
        private string _Shop_Phone;
        private string _Shop_Address;

        #region Public Properties management

        public int RID
        {
            get { return _RID; }
            set { _RID = value; }
        }
        public int Customer_ID
        {
            get { return _Customer_ID; }
            set { _Customer_ID = value; }
        }
        /// <summary>
        /// The name that the business layer checks for duplicates across all customers.
        /// </summary>
        public string Shop_Name
        {
            get { return _Shop_Name; }
            set { _Shop_Name = value; }
        }
        public string Shop_Phone
        {
            get { return _Shop_Phone; }
            set { _Shop_Phone = value; }
        }
        public string Shop_Address
        {
            get { return _Shop_Address; }
            set { _Shop_Address = value; }
        }
        #endregion
    }
}

/*
 * Holds one customer shop record as plain fields behind properties. The string getters turn null
 * into an empty string, which is what the data access layer writes to the database. Clone gives an
 * independent copy by copying each property.
 */
using System;

namespace Dalrora.ProductStat.ClassLibrary.Model
{
    /// <summary>
    /// 模型层:客户店铺表(va_YingsMember_CustomerShops)
    /// </summary>
    [Serializable]
    public class CustomerShopInfo
    {
        #region 成员变量
        private int _RID;
        private int _Customer_ID;
        private string _Shop_Name;
        private string _Shop_Phone;
        private string _Shop_Address;
        #endregion

        #region 属性接口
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
        public string Shop_Name
        {
            // Null is kept in the field but read as "". A shop with a null name therefore fails an
            // IsNullOrEmpty check the same as an empty one.
            get { return _Shop_Name == null ? string.Empty : _Shop_Name; }
            set { _Shop_Name = value; }
        }
        public string Shop_Phone
        {
            get { return _Shop_Phone == null ? string.Empty : _Shop_Phone; }
            set { _Shop_Phone = value; }
        }
        public string Shop_Address
        {
            get { return _Shop_Address == null ? string.Empty : _Shop_Address; }
            set { _Shop_Address = value; }
        }
        #endregion

        #region 实现方法
        /// <summary>
        /// 实体序列克隆
        /// </summary>
        /// <returns></returns>
        public CustomerShopInfo Clone()
        {
            // Going through the getters means null strings become "" in the copy.
            CustomerShopInfo entity = new CustomerShopInfo();
        	
        	
            entity.RID = this.RID;
            entity.Customer_ID = this.Customer_ID;
            entity.Shop_Name = this.Shop_Name;
            entity.Shop_Phone = this.Shop_Phone;
            entity.Shop_Address = this.Shop_Address;
            return entity;
        }
        #endregion
    }
}

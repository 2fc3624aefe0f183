/*
 * Serializable data holder for one shop row, which the CustomerShop data-access class maps column
 * by column. Each property wraps a private field, and the three string getters turn null into an
 * empty string. Clone copies all five values into a new instance.
 */
using System;

namespace Dalrora.CustomerCenter.ClassLibrary.Model
{
    [Serializable]
    public class CustomerShopInfo
    {
        private int _RID;
        /// <summary>
        /// RID
        /// 表 va_ZenraLix_CustomerShops 的字段
        /// </summary>
        public int RID
        {
            get { return _RID; }
            set
            {
                _RID = value;
            }
        }

        /// <summary>
        /// Links the shop to a customer; DeleteByCustomerID and the customer_shops page both select
        /// shops by this value.
        /// </summary>
        private int _Customer_ID;
        /// <summary>
        /// Customer_ID
        /// 表 va_ZenraLix_CustomerShops 的字段
        /// </summary>
        public int Customer_ID
        {
            get { return _Customer_ID; }
            set
            {
                _Customer_ID = value;
            }
        }

        private string _Shop_Name;
        /// <summary>
        /// Shop_Name
        /// 表 va_ZenraLix_CustomerShops 的字段
        /// </summary>
        public string Shop_Name
        {
            // Because of this fallback, GetParameters sends '' rather than NULL for unset text
            // columns.
            get { if (_Shop_Name == null) return string.Empty; return _Shop_Name; }
            set
            {
                _Shop_Name = value;
            }
        }

        private string _Shop_Phone;
        /// <summary>
        /// Shop_Phone
        /// 表 va_ZenraLix_CustomerShops 的字段
        /// </summary>
        public string Shop_Phone
        {
            get { if (_Shop_Phone == null) return string.Empty; return _Shop_Phone; }
            set
            {
                _Shop_Phone = value;
            }
        }

        private string _Shop_Address;
        /// <summary>
        /// Shop_Address
        /// 表 va_ZenraLix_CustomerShops 的字段
        /// </summary>
        public string Shop_Address
        {
            get { if (_Shop_Address == null) return string.Empty; return _Shop_Address; }
            set
            {
                _Shop_Address = value;
            }
        }


        /// <summary>
        /// Reading through the getters means null text becomes an empty string in the copy.
        /// </summary>
        public CustomerShopInfo Clone()
        {
            CustomerShopInfo model = new CustomerShopInfo();
            model.RID = this.RID;
            model.Customer_ID = this.Customer_ID;
            model.Shop_Name = this.Shop_Name;
            model.Shop_Phone = this.Shop_Phone;
            model.Shop_Address = this.Shop_Address;

            return model;
        }
    }
}

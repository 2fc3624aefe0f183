/*
 * Manages the member shipping address book in va_Member_ShippingAddresses. Single reads fetch one
 * address by RID with a parameterized query. Paged and full lists come from the DataList helpers
 * using caller-supplied filter and order text. New addresses are added with a parameterized
 * insert. Every read maps rows through ConvertShippingAddressDataRowToEntity, and every public
 * query rethrows errors with the shared CODE_PATH prefix from the Member partial class.
 */
using System;
using System.Collections.Generic;
using System.Data;
using PRINENOR.Utils;
using PRINENOR.FX.Core.Config;
using PRINENOR.BizComponents.SystemBasic.DataInterface;
using PRINENOR.BizComponents.Member.Entities.Models;

namespace PRINENOR.BizComponents.Member.API
{
    /// <summary>
    /// 会员接口：会员收货地址簿（va_Member_ShippingAddresses）
    /// </summary>
    public static partial class Member
    {
        /// <summary>
        /// Table name handed to the DataList helpers for both the paged and the full list.
        /// </summary>
        private const string TB_SHIPPINGADDRESSES = "va_Member_ShippingAddresses";
        private const string SQL_GET_SHIPPINGADDRESS = "SELECT * FROM va_Member_ShippingAddresses WHERE RID=@RID";
        /// <summary>
        /// RID is not in the insert column list, so its value comes from the database. Create_Date
        /// is whatever the caller set on the entity.
        /// </summary>
        private const string SQL_INSERT_SHIPPINGADDRESS = "INSERT INTO va_Member_ShippingAddresses(MemberID,Customer_Name,Customer_Phone,Customer_Mobile,Customer_Email,Province_Code,Province_Name,City_Code,City_Name,District_Code,District_Name,Address,Address_Name,Is_Default,Create_Date)"
            + "VALUES(@MemberID,@Customer_Name,@Customer_Phone,@Customer_Mobile,@Customer_Email,@Province_Code,@Province_Name,@City_Code,@City_Name,@District_Code,@District_Name,@Address,@Address_Name,@Is_Default,@Create_Date)";

        /// <summary>
        /// 取会员收货地址（不存在时返回空实体，其RID为0）
        /// </summary>
        /// <param name="rID">收货地址ID</param>
        public static MemberShippingAddressInfo GetShippingAddressEntity(int rID)
        {
            try
            {
                // Only the first result set is used, and the parameterized RID matches at most the
                // rows with that key.
                DataTable dt = SQLHelper.ExecuteDataset(DBConfig.ConnectionString, CommandType.Text, SQL_GET_SHIPPINGADDRESS, SQLHelper.MakeInParam("@RID", SqlDbType.Int, rID)).Tables[0];
                // No match gives a new empty entity instead of null. Callers test its RID, which
                // is 0 per the summary.
                return dt.Rows.Count == 0 ? new MemberShippingAddressInfo() : ConvertShippingAddressDataRowToEntity(dt.Rows[0]);
            }
            catch (Exception ex)
            {
                throw new Exception(CODE_PATH + "GetShippingAddressEntity(" + rID + "):" + ex.Message);
            }
        }

        /// <summary>
        /// 获取一页会员收货地址
        /// </summary>
        /// <param name="currPage">页码（从1开始）</param>
        /// <param name="pageSize">每页行数</param>
        /// <param name="sqlFilter">条件（不含WHERE）</param>
        /// <param name="orderBy">排序（不含ORDER BY）</param>
        public static DataTable GetShippingAddressDataList(int currPage, int pageSize, string sqlFilter, string orderBy)
        {
            try
            {
                // RID is passed as the key column for paging. sqlFilter and orderBy are passed
                // through as raw text, without the WHERE and ORDER BY keywords.
                return DataList.GetDataList(TB_SHIPPINGADDRESSES, "RID", currPage, pageSize, sqlFilter, orderBy);
            }
            catch (Exception ex)
            {
                throw new Exception(CODE_PATH + "GetShippingAddressDataList(...):" + ex.Message);
            }
        }

        /// <summary>
        /// 获取会员收货地址列表
        /// </summary>
        /// <param name="sqlFilter">条件（不含WHERE）</param>
        /// <param name="orderBy">排序（不含ORDER BY）</param>
        public static List<MemberShippingAddressInfo> GetShippingAddressList(string sqlFilter, string orderBy)
        {
            try
            {
                List<MemberShippingAddressInfo> list = new List<MemberShippingAddressInfo>();
                // Every returned row is converted in result order. An empty result yields an empty
                // list, not null.
                foreach (DataRow row in DataList.GetDataList(TB_SHIPPINGADDRESSES, sqlFilter, orderBy).Rows)
                {
                    list.Add(ConvertShippingAddressDataRowToEntity(row));
                }
                return list;
            }
            catch (Exception ex)
            {
                throw new Exception(CODE_PATH + "GetShippingAddressList(...):" + ex.Message);
            }
        }

        /// <summary>
        /// 添加会员收货地址
        /// </summary>
        /// <param name="entity">收货地址</param>
        /// <param name="errorMsg">返回错误信息</param>
        public static bool AddShippingAddress(MemberShippingAddressInfo entity, out string errorMsg)
        {
            errorMsg = null;
            try
            {
                // The method returns true when the insert affects a row. errorMsg stays null
                // because failures surface as exceptions instead.
                return SQLHelper.ExecuteNonQuery(DBConfig.ConnectionString, CommandType.Text, SQL_INSERT_SHIPPINGADDRESS,
                    SQLHelper.MakeInParam("@MemberID", SqlDbType.VarChar, entity.MemberID),
                    SQLHelper.MakeInParam("@Customer_Name", SqlDbType.VarChar, entity.Customer_Name),
                    SQLHelper.MakeInParam("@Customer_Phone", SqlDbType.VarChar, entity.Customer_Phone),
                    SQLHelper.MakeInParam("@Customer_Mobile", SqlDbType.VarChar, entity.Customer_Mobile),
                    SQLHelper.MakeInParam("@Customer_Email", SqlDbType.VarChar, entity.Customer_Email),
                    SQLHelper.MakeInParam("@Province_Code", SqlDbType.VarChar, entity.Province_Code),
                    SQLHelper.MakeInParam("@Province_Name", SqlDbType.VarChar, entity.Province_Name),
                    SQLHelper.MakeInParam("@City_Code", SqlDbType.VarChar, entity.City_Code),
                    SQLHelper.MakeInParam("@City_Name", SqlDbType.VarChar, entity.City_Name),
                    SQLHelper.MakeInParam("@District_Code", SqlDbType.VarChar, entity.District_Code),
                    SQLHelper.MakeInParam("@District_Name", SqlDbType.VarChar, entity.District_Name),
                    SQLHelper.MakeInParam("@Address", SqlDbType.VarChar, entity.Address),
                    SQLHelper.MakeInParam("@Address_Name", SqlDbType.VarChar, entity.Address_Name),
                    SQLHelper.MakeInParam("@Is_Default", SqlDbType.VarChar, entity.Is_Default),
                    SQLHelper.MakeInParam("@Create_Date", SqlDbType.DateTime, entity.Create_Date)) > 0;
            }
            catch (Exception ex)
            {
                throw new Exception(CODE_PATH + "AddShippingAddress(...):" + ex.Message);
            }
        }

        /// <summary>
        /// 将DataRow转化为会员收货地址实体
        /// </summary>
        public static MemberShippingAddressInfo ConvertShippingAddressDataRowToEntity(DataRow row)
        {
            // This mapper has no try/catch of its own. Its exceptions are wrapped only when a
            // caller such as GetShippingAddressList catches them.
            MemberShippingAddressInfo entity = new MemberShippingAddressInfo();
            // RID must be non-null, because Convert.ToInt32 cannot convert DBNull and throws.
            entity.RID = Convert.ToInt32(row["RID"]);
            // Text columns use ToString, so a DBNull value becomes "" instead of null.
            entity.MemberID = row["MemberID"].ToString();
            entity.Customer_Name = row["Customer_Name"].ToString();
            entity.Customer_Phone = row["Customer_Phone"].ToString();
            entity.Customer_Mobile = row["Customer_Mobile"].ToString();
            entity.Customer_Email = row["Customer_Email"].ToString();
            entity.Province_Code = row["Province_Code"].ToString();
            entity.Province_Name = row["Province_Name"].ToString();
            entity.City_Code = row["City_Code"].ToString();
            entity.City_Name = row["City_Name"].ToString();
            entity.District_Code = row["District_Code"].ToString();
            entity.District_Name = row["District_Name"].ToString();
            entity.Address = row["Address"].ToString();
            entity.Address_Name = row["Address_Name"].ToString();
            entity.Is_Default = row["Is_Default"].ToString();
            // A null Create_Date maps to DateHelper.NULL_DATE, the same placeholder GetEntity uses
            // for DateTime columns.
            entity.Create_Date = row["Create_Date"] == DBNull.Value ? DateHelper.NULL_DATE : Convert.ToDateTime(row["Create_Date"]);
            return entity;
        }
    }
}

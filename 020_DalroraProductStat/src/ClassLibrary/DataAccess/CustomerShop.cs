/*
 * Data-access object for the customer shop table, built like the customer data object. Fixed
 * statements are bound through GetParameters, GetKeyParameter or GetKeyParameterByCustomerID and
 * run by SQLHelper; list and count queries are assembled from caller filter text, and the paged
 * list goes through a stored procedure. A second Insert overload runs on a caller's
 * SqlTransaction, which the business layer's batch add uses to group many rows. The one public
 * delete removes every shop of one customer. Failures are rethrown as plain Exceptions prefixed
 * with CODE_PATH and the method name.
 */
using System;
using System.Data.SqlClient;
using System.Data;

using PRINENOR.Utils;
using Dalrora.ProductStat.ClassLibrary.Config;
using Dalrora.ProductStat.ClassLibrary.Model;

namespace Dalrora.ProductStat.ClassLibrary.DataAccess
{
    /// <summary>
    /// 客户门店数据访问层
    /// </summary>
    public class CustomerShop : DAOBase
    {
        private const string CODE_PATH = "DAL.CustomerShop.";

        /// <summary>
        /// Static so the instance field initializers below can read it; it hides the inherited
        /// property of the same name.
        /// </summary>
        private static string Tb_Prefix = DBConfig.Tb_Prefix;

        /// <summary>
        /// Customer_ID links the shop to its customer. The statement reads back no identity, so
        /// Insert reports only a bool.
        /// </summary>
        private string SQL_INSERT = "INSERT INTO " + Tb_Prefix + "ValnonorMember_Customers_Shops(Customer_ID,Shop_Name,Shop_Phone,Shop_Address)"
                                  + "VALUES(@Customer_ID,@Shop_Name,@Shop_Phone,@Shop_Address)";

        /// <summary>
        /// Removes every shop of one customer in a single statement.
        /// </summary>
        private string SQL_DELETEBY_CUSTOMERID = "DELETE FROM " + Tb_Prefix + "ValnonorMember_Customers_Shops WHERE Customer_ID=@Customer_ID";

        private string SQL_DELETE = "DELETE FROM " + Tb_Prefix + "ValnonorMember_Customers_Shops WHERE RID=@RID";

        /// <summary>
        /// Customer_ID is not in the SET list, so an update keeps the shop's owner.
        /// </summary>
        private string SQL_UPDATE = "UPDATE " + Tb_Prefix + "ValnonorMember_Customers_Shops SET Shop_Name=@Shop_Name,Shop_Phone=@Shop_Phone,Shop_Address=@Shop_Address WHERE RID=@RID";

        private string SQL_GETENTITY = "SELECT * FROM " + Tb_Prefix + "ValnonorMember_Customers_Shops WHERE RID=@RID";

        /// <summary>
        /// Same text as SQL_GETENTITY; existence depends only on whether Read finds a row.
        /// </summary>
        private string SQL_EXISTS_BY_ID = "SELECT * FROM " + Tb_Prefix + "ValnonorMember_Customers_Shops WHERE RID=@RID";
        
        private string SQL_EXISTS_BY_NAME = "SELECT * FROM " + Tb_Prefix + "ValnonorMember_Customers_Shops WHERE Shop_Name=@Shop_Name";

        private string SQL_GETLIST = "SELECT * FROM " + Tb_Prefix + "ValnonorMember_Customers_Shops";

        private string SQL_GETLIST_CNT = "SELECT COUNT(*) FROM " + Tb_Prefix + "ValnonorMember_Customers_Shops";

        private string PRO_GETLIST = Tb_Prefix + "Pager201301";

        /// <summary>
        /// Set by both Insert overloads and by Update; methods that declare a local parms do not
        /// touch it.
        /// </summary>
        SqlParameter[] parms = null;

        /// <summary>
        /// 在添加一个客户门店信息，如果添加成功则返回true，否则为false。
        /// </summary>
        /// <param name="entity"></param>
        /// <returns></returns>
        public bool Insert(CustomerShopInfo entity) 
        {
            try
            {
                //执行插入语句
                parms = GetParameters(entity);
                // The statement returns no result set, so the scalar is discarded. True comes back
                // whenever no exception was raised.
                SQLHelper.ExecuteScalar(DBConfig.ConnectionString, CommandType.Text, this.SQL_INSERT, parms);

                return true;
            }
            catch (Exception ex)
            {
                throw new Exception(CODE_PATH + "CustomerShop.Insert(...):" + ex.Message);
            }
        }

        /// <summary>
        /// 在添加一个客户门店信息，如果添加成功则返回true，否则为false。（事务处理）
        /// </summary>
        /// <param name="entity"></param>
        /// <param name="tran"></param>
        /// <returns></returns>
        public bool Insert(CustomerShopInfo entity, SqlTransaction tran) 
        {
            try
            {
                //执行插入语句
                parms = GetParameters(entity);
                // Uses the SQLHelper overload that takes the SqlTransaction instead of a
                // connection string, so the row joins the caller's transaction. The caller must
                // already have begun that transaction.
                SQLHelper.ExecuteScalar(tran, CommandType.Text, this.SQL_INSERT, parms);

                return true;
            }
            catch (Exception ex)
            {
                throw new Exception(CODE_PATH + "CustomerShop.Insert(...):" + ex.Message);
            }
        }

        /// <summary>
        /// 删除一则指定客户门店信息数据，如果删除成功则返回true，否则为false，根据客户ID。
        /// </summary>
        /// <param name="rID"></param>
        /// <returns></returns>
        public bool DeleteByCustomerID(int rID)
        {
            try
            {
                // Binds @Customer_ID, not @RID, even though the argument is named rID.
                SqlParameter[] parms = GetKeyParameterByCustomerID(rID);
                int r = SQLHelper.ExecuteNonQuery(DBConfig.ConnectionString, CommandType.Text, this.SQL_DELETEBY_CUSTOMERID, parms);
                // r is the number of shops removed: 0 when the customer had none, which returns
                // false.
                return r > 0 ? true : false;
            }
            catch (Exception ex)
            {
                throw new Exception(CODE_PATH + "CustomerShop.DeleteByCustomerID(...):" + ex.Message);
            }
        }

        /// <summary>
        /// 修改一则指定客户门店信息数据，如果修改成功则返回true，否则为false。
        /// </summary>
        /// <param name="entity"></param>
        /// <returns></returns>
        public bool Update(CustomerShopInfo entity)
        {
            try
            {
                // GetParameters also sends @Customer_ID, which the UPDATE text does not reference.
                parms = GetParameters(entity);
                int r = SQLHelper.ExecuteNonQuery(DBConfig.ConnectionString, CommandType.Text, this.SQL_UPDATE, parms);
                return r > 0 ? true : false;
            }
            catch (Exception ex)
            {
                throw new Exception(CODE_PATH + "CustomerShop.Update(...):" + ex.Message);
            }
        }

        /// <summary>
        /// 根据客户门店ID判断系统库中是否存在客户门店信息，如果存在则返回true，否则为false
        /// </summary>
        /// <param name="rID"></param>
        /// <returns></returns>
        public bool ExistsByID(int rID) 
        {
            bool exists = false;
            try
            {
                //创建参数
                SqlParameter[] parms = GetKeyParameter(rID);

                // Any row with this RID makes exists true; only the first Read is checked.
                SqlDataReader sqlDR = SQLHelper.ExecuteReader(DBConfig.ConnectionString, CommandType.Text, this.SQL_EXISTS_BY_ID, parms);
                if (sqlDR.Read())
                {
                    exists = true;
                }
                sqlDR.Close();

                return exists;
            }
            catch (Exception ex)
            {
                throw new Exception(CODE_PATH + "CustomerShop.ExistsByID(...):" + ex.Message);
            }
        }

        /// <summary>
        /// 根据客户门店名称判断系统库中是否存在客户门店信息，如果存在则返回true，否则为false
        /// </summary>
        /// <param name="shop_Name"></param>
        /// <returns></returns>
        public bool ExistsByName(string shop_Name)
        {
            bool exists = false;
            try
            {
                //创建参数
                SqlParameter[] parms = new SqlParameter[]{
                    SQLHelper.MakeInParam("@Shop_Name", SqlDbType.VarChar, shop_Name)
                };

                // Exact match on Shop_Name across every customer's shops.
                SqlDataReader sqlDR = SQLHelper.ExecuteReader(DBConfig.ConnectionString, CommandType.Text, this.SQL_EXISTS_BY_NAME, parms);
                if (sqlDR.Read())
                {
                    exists = true;
                }
                sqlDR.Close();

                return exists;
            }
            catch (Exception ex)
            {
                throw new Exception(CODE_PATH + "CustomerShop.ExistsByName(...):" + ex.Message);
            }
        }

        /// <summary>
        /// 查询一则指定客户门店信息数据，如果存在则返回其对象实例。
        /// </summary>
        /// <param name="rID"></param>
        /// <returns></returns>
        public CustomerShopInfo GetEntity(int rID) 
        {
            // Created before the query, so a missing RID gives this default instance rather than
            // null.
            CustomerShopInfo entity = new CustomerShopInfo();
            try
            {
                //创建参数
                SqlParameter[] parms = GetKeyParameter(rID);

                SqlDataReader sqlDR = SQLHelper.ExecuteReader(DBConfig.ConnectionString, CommandType.Text, this.SQL_GETENTITY, parms);
                if (sqlDR.Read())
                {
                    entity.RID = Convert.ToInt32(sqlDR["RID"]);
                    entity.Customer_ID = Convert.ToInt32(sqlDR["Customer_ID"]);
                    // ToString turns a database NULL into an empty string for the text columns. A
                    // NULL RID or Customer_ID makes Convert.ToInt32 throw.
                    entity.Shop_Name = sqlDR["Shop_Name"].ToString();
                    entity.Shop_Phone = sqlDR["Shop_Phone"].ToString();
                    entity.Shop_Address = sqlDR["Shop_Address"].ToString();
                }

                sqlDR.Close();
                return entity;
            }
            catch (Exception ex)
            {
                throw new Exception(CODE_PATH + "CustomerShop.GetEntity(...):" + ex.Message);
            }
        }

        /// <summary>
        /// 获取客户门店列表
        /// </summary>
        /// <param name="sqlFilter"></param>
        /// <param name="orderBy"></param>
        /// <returns></returns>
        public DataTable GetDataList(string sqlFilter, string orderBy)
        {
            sqlFilter = sqlFilter == null ? string.Empty : sqlFilter;
            // Same rule as the customer list: the trimmed, upper-cased copy only guards against a
            // leading "where" or "and", because the query below supplies "WHERE 1=1 AND " itself.
            string str = sqlFilter.ToUpper().Trim();
            if (str.StartsWith("WHERE"))
            {
                throw new Exception("参数[sqlFilter]的值不能以\"where\"开头！");
            }
            if (str.StartsWith("AND"))
            {
                throw new Exception("参数[sqlFilter]的值不能以\"and\"开头！");
            }

            string strSql = SQL_GETLIST;

            if (!string.IsNullOrEmpty(sqlFilter))
            {
                // Example: filter "Customer_ID=7" with orderBy "Shop_Name" gives "SELECT * FROM
                // va_ValnonorMember_Customers_Shops WHERE 1=1 AND Customer_ID=7 ORDER BY
                // Shop_Name".
                strSql += " WHERE 1=1 AND " + sqlFilter;
            }

            if (!string.IsNullOrEmpty(orderBy))
            {
                strSql += " ORDER BY " + orderBy;
            }
            try
            {
                DataSet ds = SQLHelper.ExecuteDataset(DBConfig.ConnectionString, CommandType.Text, strSql, parms);

                return ds.Tables[0];
            }
            catch (Exception ex)
            {
                throw new Exception(CODE_PATH + "CustomerShop.GetDataList(...):" + ex.Message);
            }
        }

        /// <summary>
        /// 获取客户门店列表
        /// </summary>
        /// <param name="currPage">当前页</param>
        /// <param name="pageSize">页容量</param>
        /// <param name="sqlFilter">筛选条件</param>
        /// <param name="orderBy">排序方式</param>
        /// <returns></returns>
        public DataTable GetDataList(int currPage, int pageSize, string sqlFilter, string orderBy)
        {
            sqlFilter = sqlFilter == null ? string.Empty : sqlFilter;
            string str = sqlFilter.ToUpper().Trim();
            if (str.StartsWith("WHERE"))
            {
                throw new Exception("参数[sqlFilter]的值不能以\"where\"开头！");
            }
            if (str.StartsWith("AND"))
            {
                throw new Exception("参数[sqlFilter]的值不能以\"and\"开头！");
            }

            // Same procedure as the customer list, given the shop table name, RID as key column,
            // the bare filter and the raw order text.
            SqlParameter[] parameters = new SqlParameter[]{
                SQLHelper.MakeInParam("@TableName", SqlDbType.VarChar, Tb_Prefix + "ValnonorMember_Customers_Shops"),
                SQLHelper.MakeInParam("@SqlFilter", SqlDbType.VarChar, sqlFilter),
                SQLHelper.MakeInParam("@KeyFieldName", SqlDbType.VarChar, "RID"),
                SQLHelper.MakeInParam("@OrderBy", SqlDbType.VarChar, orderBy), 
                SQLHelper.MakeInParam("@PageIndex", SqlDbType.Int, currPage),
                SQLHelper.MakeInParam("@PageSize", SqlDbType.Int, pageSize)
            };

            try
            {
                // The inherited ConnectionString field holds DBConfig.ConnectionString, since this
                // class declares no constructor and so runs DAOBase's default one.
                DataSet ds = SQLHelper.ExecuteDataset(ConnectionString, CommandType.StoredProcedure, PRO_GETLIST, parameters);
                return ds.Tables[0];
            }
            catch (Exception ex)
            {
                throw new Exception(CODE_PATH + "CustomerShop.GetDataList(...):" + ex.Message);
            }
        }

        /// <summary>
        /// 获取客户门店数量
        /// </summary>
        /// <returns></returns>
        public int GetDataListCnt(string sqlFilter)
        {
            try
            {
                sqlFilter = sqlFilter == null ? string.Empty : sqlFilter;
                string str = sqlFilter.ToUpper().Trim();
                if (str.StartsWith("WHERE"))
                {
                    throw new Exception("参数[sqlFilter]的值不能以\"where\"开头！");
                }
                if (str.StartsWith("AND"))
                {
                    throw new Exception("参数[sqlFilter]的值不能以\"and\"开头！");
                }
                if (!string.IsNullOrEmpty(sqlFilter))
                {
                    // WHERE is prefixed directly here. An empty filter counts every shop, e.g.
                    // "SELECT COUNT(*) FROM va_ValnonorMember_Customers_Shops " with a trailing
                    // space.
                    sqlFilter = "WHERE " + sqlFilter;
                }

                string strSql = SQL_GETLIST_CNT + " " + sqlFilter;
                // COUNT(*) returns a SQL Server int, which the cast unboxes.
                return (int)SQLHelper.ExecuteScalar(ConnectionString, CommandType.Text, strSql);
            }
            catch (Exception ex)
            {
                throw new Exception(CODE_PATH + "CustomerShop.GetDataListCnt(...):" + ex.Message);
            }
        }

        /// <summary>
        /// 获取参数
        /// </summary>
        /// <param name="entity"></param>
        /// <returns></returns>
        private SqlParameter[] GetParameters(CustomerShopInfo entity)
        {
            // INSERT uses @Customer_ID but not @RID, and UPDATE uses @RID but not @Customer_ID;
            // each statement ignores the parameter it does not name.
            SqlParameter[] parms = new SqlParameter[]{
                SQLHelper.MakeInParam("@RID",SqlDbType.Int,entity.RID),
                SQLHelper.MakeInParam("@Customer_ID",SqlDbType.Int,entity.Customer_ID),
			    SQLHelper.MakeInParam("@Shop_Name",SqlDbType.VarChar,entity.Shop_Name),
			    SQLHelper.MakeInParam("@Shop_Phone",SqlDbType.VarChar,entity.Shop_Phone),
			    SQLHelper.MakeInParam("@Shop_Address",SqlDbType.VarChar,entity.Shop_Address)
            };

            return parms;
        }

        /// <summary>
        /// 获取主键
        /// </summary>
        /// <param name="rID"></param>
        /// <returns></returns>
        private SqlParameter[] GetKeyParameter(int rID)
        {
            SqlParameter[] parms = new SqlParameter[]{
                SQLHelper.MakeInParam("@RID", SqlDbType.Int, rID)
            };

            return parms;
        }

        /// <summary>
        /// 获取客户ID参数
        /// </summary>
        /// <param name="rID"></param>
        /// <returns></returns>
        private SqlParameter[] GetKeyParameterByCustomerID(int rID)
        {
            // Binds the customer key under @Customer_ID for the delete-by-customer statement.
            SqlParameter[] parms = new SqlParameter[]{
                SQLHelper.MakeInParam("@Customer_ID", SqlDbType.Int, rID)
            };

            return parms;
        }
    }
}

/*
 * Data-access object for the customer table. Insert, update, delete and the lookups run fixed
 * statements whose values are bound through GetParameters or GetKeyParameter and executed by
 * SQLHelper against DBConfig.ConnectionString. The list and count queries are built by appending
 * caller-supplied filter and order text, while the paged list calls a stored procedure instead.
 * Insert reads back the new identity in the same batch. Every method catches failures and rethrows
 * a plain Exception prefixed with CODE_PATH and the method name, which the business layer prefixes
 * again.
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
    /// 客户数据访问层
    /// </summary>
    public class Customer : DAOBase
    {
        private const string CODE_PATH = "DAL.Stat.";

        /// <summary>
        /// Static copy of the prefix that hides the inherited instance property. The field
        /// initializers below cannot read instance members, so they use this one.
        /// </summary>
        private static string Tb_Prefix = DBConfig.Tb_Prefix;

        /// <summary>
        /// RID is left out because the database generates it. The INSERT and SELECT
        /// SCOPE_IDENTITY() run as one batch, so the scalar returned is the identity created by
        /// this insert's scope.
        /// </summary>
        private string SQL_INSERT = "INSERT INTO " + Tb_Prefix + "ValnonorMember_Customers(Product_Type,Customer_Name,Customer_Phone,Customer_SiteUrl,Register_Date,Last_Update_Date)"
                                  + "VALUES(@Product_Type,@Customer_Name,@Customer_Phone,@Customer_SiteUrl,@Register_Date,@Last_Update_Date);SELECT SCOPE_IDENTITY() AS ID";

        private string SQL_DELETE = "DELETE FROM " + Tb_Prefix + "ValnonorMember_Customers WHERE RID=@RID";

        private string SQL_UPDATE = "UPDATE " + Tb_Prefix + "ValnonorMember_Customers SET Product_Type=@Product_Type,Customer_Name=@Customer_Name,Customer_Phone=@Customer_Phone,Customer_SiteUrl=@Customer_SiteUrl,Register_Date=@Register_Date,Last_Update_Date=@Last_Update_Date WHERE RID=@RID";

        private string SQL_GETENTITY = "SELECT * FROM " + Tb_Prefix + "ValnonorMember_Customers WHERE RID=@RID";

        /// <summary>
        /// Same text as SQL_GETENTITY; an existence check only needs to know whether Read finds a
        /// row.
        /// </summary>
        private string SQL_EXISTS_BY_ID = "SELECT * FROM " + Tb_Prefix + "ValnonorMember_Customers WHERE RID=@RID";
        
        private string SQL_EXISTS_BY_NAME = "SELECT * FROM " + Tb_Prefix + "ValnonorMember_Customers WHERE Customer_Name=@Customer_Name";

        /// <summary>
        /// Both columns must match exactly. There is no ORDER BY, so when several rows match, which
        /// one Read returns first is not fixed.
        /// </summary>
        private string SQL_EXISTS_BY_NAMEANDSITEURL = "SELECT * FROM " + Tb_Prefix + "ValnonorMember_Customers WHERE Customer_Name=@Customer_Name AND Customer_SiteUrl=@Customer_SiteUrl";

        private string SQL_GETLIST = "SELECT * FROM " + Tb_Prefix + "ValnonorMember_Customers";

        /// <summary>
        /// GetDataListCnt appends its WHERE clause after this with one space between.
        /// </summary>
        private string SQL_GETLIST_CNT = "SELECT COUNT(*) FROM " + Tb_Prefix + "ValnonorMember_Customers";

        /// <summary>
        /// Stored procedure used by the paged GetDataList, named with the same prefix as the
        /// tables.
        /// </summary>
        private string PRO_GETLIST = Tb_Prefix + "Pager201301";

        /// <summary>
        /// Array assigned by Insert and Update. Several other methods declare a local of the same
        /// name that hides this field.
        /// </summary>
        SqlParameter[] parms = null;

        /// <summary>
        /// 在添加一个客户信息，如果添加成功则返回true，否则为false。
        /// </summary>
        /// <param name="entity"></param>
        /// <returns></returns>
        public bool Insert(CustomerInfo entity, out int customerID) 
        {
            customerID = 0;
            try
            {
                //执行插入语句
                parms = GetParameters(entity);
                object obj = SQLHelper.ExecuteScalar(DBConfig.ConnectionString, CommandType.Text, this.SQL_INSERT, parms);
                // Example: a new identity of 42 comes back as a numeric scalar, passes the > 0
                // test and is parsed into customerID. Otherwise customerID keeps 0.
                if (obj != null && Convert.ToInt32(obj) > 0)
                {
                    customerID = int.Parse(obj.ToString());
                }

                return true;
            }
            catch (Exception ex)
            {
                throw new Exception(CODE_PATH + "Stat.Insert(...):" + ex.Message);
            }
        }

        /// <summary>
        /// 删除一则指定客户信息数据，如果删除成功则返回true，否则为false。
        /// </summary>
        /// <param name="rID"></param>
        /// <returns></returns>
        public bool Delete(int rID)
        {
            try
            {
                SqlParameter[] parms = GetKeyParameter(rID);
                int r = SQLHelper.ExecuteNonQuery(DBConfig.ConnectionString, CommandType.Text, this.SQL_DELETE, parms);
                // The affected-row count decides the result: at least one deleted row gives true,
                // and an unknown RID gives 0 and false.
                return r > 0 ? true : false;
            }
            catch (Exception ex)
            {
                throw new Exception(CODE_PATH + "Stat.Delete(...):" + ex.Message);
            }
        }

        /// <summary>
        /// 修改一则指定客户信息数据，如果修改成功则返回true，否则为false。
        /// </summary>
        /// <param name="entity"></param>
        /// <returns></returns>
        public bool Update(CustomerInfo entity)
        {
            try
            {
                // All seven parameters are bound. The UPDATE uses @RID in its WHERE and every
                // other one in SET, so every column, Register_Date included, is overwritten from
                // the entity.
                parms = GetParameters(entity);
                int r = SQLHelper.ExecuteNonQuery(DBConfig.ConnectionString, CommandType.Text, this.SQL_UPDATE, parms);
                return r > 0 ? true : false;
            }
            catch (Exception ex)
            {
                throw new Exception(CODE_PATH + "Stat.Update(...):" + ex.Message);
            }
        }

        /// <summary>
        /// 根据客户ID判断系统库中是否存在系统客户信息，如果存在则返回true，否则为false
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

                // Only the first Read matters: any row with this RID makes exists true.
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
                throw new Exception(CODE_PATH + "Stat.ExistsByID(...):" + ex.Message);
            }
        }

        /// <summary>
        /// 根据客户名称判断系统库中是否存在系统客户信息，如果存在则返回true，否则为false
        /// </summary>
        /// <param name="customer_Name"></param>
        /// <returns></returns>
        public bool ExistsByName(string customer_Name)
        {
            bool exists = false;
            try
            {
                //创建参数
                SqlParameter[] parms = new SqlParameter[]{
                    SQLHelper.MakeInParam("@Customer_Name", SqlDbType.VarChar, customer_Name)
                };

                // The name is sent as a VarChar parameter and compared with "=" against
                // Customer_Name.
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
                throw new Exception(CODE_PATH + "Stat.ExistsByName(...):" + ex.Message);
            }
        }

        /// <summary>
        /// 根据客户名称和网站域名判断系统库中是否存在系统客户信息，如果存在则返回true，否则为false
        /// </summary>
        /// <param name="customer_Name"></param>
        /// <param name="customer_SiteUrl"></param>
        /// <param name="customerID"></param>
        /// <returns></returns>
        public bool ExistsByNameAndHostUrl(string customer_Name,string customer_SiteUrl, out int customerID)
        {
            customerID = 0;
            bool exists = false;
            try
            {
                //创建参数
                SqlParameter[] parms = new SqlParameter[]{
                    SQLHelper.MakeInParam("@Customer_Name", SqlDbType.VarChar, customer_Name),
                    SQLHelper.MakeInParam("@Customer_SiteUrl", SqlDbType.VarChar, customer_SiteUrl)
                };

                SqlDataReader sqlDR = SQLHelper.ExecuteReader(DBConfig.ConnectionString, CommandType.Text, this.SQL_EXISTS_BY_NAMEANDSITEURL, parms);
                if (sqlDR.Read())
                {
                    // The first returned row's RID becomes customerID; customerID stays 0 when no
                    // row matches.
                    customerID = Convert.ToInt32(sqlDR["RID"]);
                    exists = true;
                }
                sqlDR.Close();

                return exists;
            }
            catch (Exception ex)
            {
                throw new Exception(CODE_PATH + "Stat.ExistsByNameAndHostUrl(...):" + ex.Message);
            }
        }

        /// <summary>
        /// 查询一则指定客户信息数据，如果存在则返回其对象实例。
        /// </summary>
        /// <param name="rID"></param>
        /// <returns></returns>
        public CustomerInfo GetEntity(int rID) 
        {
            // Created before the query, so when no row has this RID, the caller gets this
            // untouched instance rather than null.
            CustomerInfo entity = new CustomerInfo();
            try
            {
                //创建参数
                SqlParameter[] parms = GetKeyParameter(rID);

                SqlDataReader sqlDR = SQLHelper.ExecuteReader(DBConfig.ConnectionString, CommandType.Text, this.SQL_GETENTITY, parms);
                if (sqlDR.Read())
                {
                    entity.RID = Convert.ToInt32(sqlDR["RID"]);
                    // Text columns use ToString, which turns a database NULL into an empty string.
                    // A NULL in RID or either date makes Convert throw, and that surfaces as the
                    // wrapped exception below.
                    entity.Product_Type = sqlDR["Product_Type"].ToString();
                    entity.Customer_Name = sqlDR["Customer_Name"].ToString();
                    entity.Customer_Phone = sqlDR["Customer_Phone"].ToString();
                    entity.Customer_SiteUrl = sqlDR["Customer_SiteUrl"].ToString();
                    entity.Register_Date = Convert.ToDateTime(sqlDR["Register_Date"]);
                    entity.Last_Update_Date = Convert.ToDateTime(sqlDR["Last_Update_Date"]);
                }

                sqlDR.Close();
                return entity;
            }
            catch (Exception ex)
            {
                throw new Exception(CODE_PATH + "Stat.GetEntity(...):" + ex.Message);
            }
        }

        /// <summary>
        /// 获取客户列表
        /// </summary>
        /// <param name="sqlFilter"></param>
        /// <param name="orderBy"></param>
        /// <returns></returns>
        public DataTable GetDataList(string sqlFilter, string orderBy)
        {
            sqlFilter = sqlFilter == null ? string.Empty : sqlFilter;
            // A null filter becomes empty. The upper-cased, trimmed copy serves only the two
            // prefix checks, because this method writes "WHERE 1=1 AND " itself and a caller's own
            // keyword would repeat it. The test is on leading letters, so any filter beginning
            // with "where" or "and" in any case is refused.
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
                // Example: filter "Product_Type='A'" with orderBy "RID DESC" gives "SELECT * FROM
                // va_ValnonorMember_Customers WHERE 1=1 AND Product_Type='A' ORDER BY RID DESC".
                // An empty filter adds only the ORDER BY part.
                strSql += " WHERE 1=1 AND " + sqlFilter;
            }

            if (!string.IsNullOrEmpty(orderBy))
            {
                strSql += " ORDER BY " + orderBy;
            }
            try
            {
                DataSet ds = SQLHelper.ExecuteDataset(DBConfig.ConnectionString, CommandType.Text, strSql, parms);

                // The rows are in the first table of the returned DataSet.
                return ds.Tables[0];
            }
            catch (Exception ex)
            {
                throw new Exception(CODE_PATH + "Stat.GetDataList(...):" + ex.Message);
            }
        }

        /// <summary>
        /// 获取客户列表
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

            // The procedure receives the table name, the bare filter without WHERE, RID as the key
            // column, the order text as given, and currPage and pageSize unchanged.
            SqlParameter[] parameters = new SqlParameter[]{
                SQLHelper.MakeInParam("@TableName", SqlDbType.VarChar, Tb_Prefix + "ValnonorMember_Customers"),
                SQLHelper.MakeInParam("@SqlFilter", SqlDbType.VarChar, sqlFilter),
                SQLHelper.MakeInParam("@KeyFieldName", SqlDbType.VarChar, "RID"),
                SQLHelper.MakeInParam("@OrderBy", SqlDbType.VarChar, orderBy), 
                SQLHelper.MakeInParam("@PageIndex", SqlDbType.Int, currPage),
                SQLHelper.MakeInParam("@PageSize", SqlDbType.Int, pageSize)
            };

            try
            {
                // Uses the inherited ConnectionString field. The default DAOBase constructor fills
                // it from DBConfig.ConnectionString, so it matches the string the other methods
                // use.
                DataSet ds = SQLHelper.ExecuteDataset(ConnectionString, CommandType.StoredProcedure, PRO_GETLIST, parameters);
                return ds.Tables[0];
            }
            catch (Exception ex)
            {
                throw new Exception(CODE_PATH + "Stat.GetDataList(...):" + ex.Message);
            }
        }

        /// <summary>
        /// 获取客户数量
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
                    // Here WHERE is added without "1=1 AND". Example: "Product_Type='A'" gives
                    // "SELECT COUNT(*) FROM va_ValnonorMember_Customers WHERE Product_Type='A'",
                    // and an empty filter leaves only a trailing space after the table name.
                    sqlFilter = "WHERE " + sqlFilter;
                }

                string strSql = SQL_GETLIST_CNT + " " + sqlFilter;
                // In SQL Server, COUNT(*) yields an int, so the unboxing cast matches the scalar's
                // runtime type.
                return (int)SQLHelper.ExecuteScalar(ConnectionString, CommandType.Text, strSql);
            }
            catch (Exception ex)
            {
                throw new Exception(CODE_PATH + "Stat.GetDataListCnt(...):" + ex.Message);
            }
        }

        /// <summary>
        /// 获取参数
        /// </summary>
        /// <param name="entity"></param>
        /// <returns></returns>
        private SqlParameter[] GetParameters(CustomerInfo entity)
        {
            // One array serves both INSERT and UPDATE. @RID is used only by UPDATE's WHERE clause,
            // and INSERT names neither RID nor @RID.
            SqlParameter[] parms = new SqlParameter[]{
                SQLHelper.MakeInParam("@RID",SqlDbType.Int,entity.RID),
                SQLHelper.MakeInParam("@Product_Type",SqlDbType.VarChar,entity.Product_Type),
			    SQLHelper.MakeInParam("@Customer_Name",SqlDbType.VarChar,entity.Customer_Name),
			    SQLHelper.MakeInParam("@Customer_Phone",SqlDbType.VarChar,entity.Customer_Phone),
			    SQLHelper.MakeInParam("@Customer_SiteUrl",SqlDbType.VarChar,entity.Customer_SiteUrl),
                SQLHelper.MakeInParam("@Register_Date",SqlDbType.DateTime,entity.Register_Date), 				
                SQLHelper.MakeInParam("@Last_Update_Date",SqlDbType.DateTime,entity.Last_Update_Date) 				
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
    }
}

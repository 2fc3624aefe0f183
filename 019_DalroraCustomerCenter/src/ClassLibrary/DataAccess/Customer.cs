/*
 * Reads and writes the customers table with parameterized text commands. It also adds filtered and
 * paged reads whose filter and order strings are concatenated into SQL or passed to a paging
 * stored procedure. Insert and Update build their parameters from a CustomerInfo through
 * GetParameters. The lookups by ID use GetKeyParameter. The existence checks read only the first
 * row returned. Every failure is rethrown as a new Exception with the CODE_PATH prefix and a
 * method tag.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using PRINENOR.Utils;
using Dalrora.CustomerCenter.ClassLibrary.Config;
using Entity = Dalrora.CustomerCenter.ClassLibrary.Model.CustomerInfo;
using Shard = Dalrora.CustomerCenter.ClassLibrary.DataAccess;

namespace Dalrora.CustomerCenter.ClassLibrary.DataAccess
{
    /// <summary>
    /// 客户DAO类。
    /// </summary>
    public class Customer : DAOBase
    {
        #region 基础定义

        /// <summary>
        /// 代码路径定义
        /// </summary>
        private const string CODE_PATH = "DAL.Stat.";

        #endregion

        #region 私有变量

        private static string Tb_Prefix = DBConfig.Tb_Prefix;
        /// <summary>
        /// The column list omits RID, so the database assigns it. SELECT SCOPE_IDENTITY() in the
        /// same batch returns that new key as the command's scalar.
        /// </summary>
        private string SQL_INSERT = "INSERT INTO va_ZenraLix_Customers(Product_Type,Customer_Name,Customer_Phone,Customer_SiteUrl,Register_Date,Last_Update_Date)VALUES(@Product_Type,@Customer_Name,@Customer_Phone,@Customer_SiteUrl,@Register_Date,@Last_Update_Date);SELECT SCOPE_IDENTITY() AS ID";
        private string SQL_DELETE = "DELETE FROM va_ZenraLix_Customers WHERE RID=@RID";
        private string SQL_UPDATE = "UPDATE va_ZenraLix_Customers SET Product_Type=@Product_Type,Customer_Name=@Customer_Name,Customer_Phone=@Customer_Phone,Customer_SiteUrl=@Customer_SiteUrl,Register_Date=@Register_Date,Last_Update_Date=@Last_Update_Date WHERE RID=@RID";
        private string SQL_GETENTITY = "SELECT * FROM va_ZenraLix_Customers WHERE RID=@RID";
        /// <summary>
        /// Existence is decided by whether any row comes back, not by a count.
        /// </summary>
        private string SQL_EXISTS_BY_ID = "SELECT * FROM va_ZenraLix_Customers WHERE RID=@RID";
        private string SQL_EXISTS_BY_NAME = "SELECT * FROM va_ZenraLix_Customers WHERE Customer_Name=@Customer_Name";
        private string SQL_EXISTS_BY_NAMEANDSITEURL = "SELECT * FROM va_ZenraLix_Customers WHERE Customer_Name=@Customer_Name AND Customer_SiteUrl=@Customer_SiteUrl";
        private string SQL_GETLIST = "SELECT * FROM va_ZenraLix_Customers";
        private string SQL_GETLIST_CNT = "SELECT COUNT(*) FROM va_ZenraLix_Customers";
        /// <summary>
        /// A stored procedure that receives the table name, filter, key field, order, page index
        /// and page size.
        /// </summary>
        private string PRO_GETLIST = "va_Pager201301";

        /// <summary>
        /// Instance field assigned by Insert and Update; the other methods declare local arrays
        /// that shadow it.
        /// </summary>
        private SqlParameter[] parms = null;

        #endregion

        #region 添加数据

        /// <summary>
        /// 添加实体信息。
        /// <param name="customerID">实体ID</param>
        /// </summary>
        public bool Insert(Entity entity,out int customerID)
        {
            // The key stays 0 unless a positive scalar comes back.
            customerID = 0;

            try
            {
                parms = GetParameters(entity);
                object obj = SQLHelper.ExecuteScalar(DBConfig.ConnectionString, CommandType.Text, SQL_INSERT, parms);//操作数据库
                // SCOPE_IDENTITY yields a numeric value, so a new key of 42 arrives as a boxed
                // decimal. Convert.ToInt32 checks that it is positive, and int.Parse("42") stores
                // 42.
                if (obj != null && Convert.ToInt32(obj) > 0)
                {
                    customerID = int.Parse(obj.ToString());//回传主键
                }
                // Success is reported whenever no exception occurs, even if no key was captured.
                return true;
            }
            catch (Exception ex)
            {
                throw new Exception(CODE_PATH + "Stat.Insert(...):" + ex.Message);
            }
        }
        #endregion

        #region 删除数据

        /// <summary>
        /// 删除实体信息。
        /// </summary>
        public bool Delete(int rID)
        {
            try
            {
                SqlParameter[] parms = GetKeyParameter(rID);
                int i = SQLHelper.ExecuteNonQuery(DBConfig.ConnectionString, CommandType.Text, SQL_DELETE, parms);
                // One deleted row gives true; an unknown RID gives false.
                return i > 0 ? true : false;//操作数据库
            }
            catch (Exception ex)
            {
                throw new Exception(CODE_PATH + "Stat.Delete(...):" + ex.Message);
            }
        }
        #endregion
        #region 修改数据

        /// <summary>
        /// 修改实体信息。
        /// </summary>
        public bool Update(Entity entity)
        {
            try
            {
                parms = GetParameters(entity);
                int i = SQLHelper.ExecuteNonQuery(DBConfig.ConnectionString, CommandType.Text, SQL_UPDATE, parms);
                // True only when a row with entity.RID exists.
                return i > 0 ? true : false;//操作数据库
            }
            catch (Exception ex)
            {
                throw new Exception(CODE_PATH + "Stat.Update(...):" + ex.Message);
            }
        }

        #endregion

        #region 取得数据

        #region 检查数据是否存在

        /// <summary>
        /// 检查ID是否存在。
        /// </summary>
        public bool ExistsByID(int rID)
        {
            bool b = false;

            try
            {
                SqlParameter[] parms = GetKeyParameter(rID);
                SqlDataReader dataReader = SQLHelper.ExecuteReader(DBConfig.ConnectionString, CommandType.Text, SQL_EXISTS_BY_ID, parms);

                // The first row is enough to decide; the reader is closed before returning.
                if (dataReader.Read())
                {
                    b = true;
                }
                dataReader.Close();

                return b;
            }
            catch (Exception ex)
            {
                throw new Exception(CODE_PATH + "Stat.ExistsByID(...):" + ex.Message);
            }
        }

        /// <summary>
        /// 检查指定名称实体信息是否存在。
        /// </summary>
        public bool ExistsByName(string customer_Name)
        {
            bool b = false;

            try
            {
                // The comparison happens in the database, so case rules follow the column's
                // collation.
                SqlParameter[] parms ={ SQLHelper.MakeInParam("@Customer_Name", SqlDbType.VarChar, customer_Name) };
                SqlDataReader dataReader = SQLHelper.ExecuteReader(DBConfig.ConnectionString, CommandType.Text, SQL_EXISTS_BY_NAME, parms);

                if (dataReader.Read())
                {
                    b = true;
                }
                dataReader.Close();

                return b;
            }
            catch (Exception ex)
            {
                throw new Exception(CODE_PATH + "Stat.ExistsByName(...):" + ex.Message);
            }
        }

        /// <summary>
        /// Returns true and the first matching row's RID in customerID when a row has both this
        /// name and this site URL; otherwise it returns false with customerID 0.
        /// </summary>
        public bool ExistsByNameAndHostUrl(string customer_Name, string customer_SiteUrl, out int customerID)
        {
            customerID = 0;
            bool b = false;

            try
            {
                SqlParameter[] parms ={ SQLHelper.MakeInParam("@Customer_Name", SqlDbType.VarChar,customer_Name),
                                        SQLHelper.MakeInParam("@Customer_SiteUrl", SqlDbType.VarChar,customer_SiteUrl)};
                SqlDataReader dataReader = SQLHelper.ExecuteReader(DBConfig.ConnectionString, CommandType.Text, SQL_EXISTS_BY_NAMEANDSITEURL, parms);

                if (dataReader.Read())
                {
                    customerID = Convert.ToInt32(dataReader["RID"]);
                    b = true;
                }
                dataReader.Close();

                return b;
            }
            catch (Exception ex)
            {
                throw new Exception(CODE_PATH + "Stat.ExistsByNameAndHostUrl(...):" + ex.Message);
            }
        }
        #endregion

        #region 取得实体对象

        /// <summary>
        /// 取得实体对象。
        /// <param name="rID">实体ID</param>
        /// </summary>
        public Entity GetEntity(int rID)
        {
            // When no row matches, this default entity is returned: RID 0, null strings and
            // DateTime.MinValue dates.
            Entity entity = new Entity();

            try
            {
                SqlParameter[] parms = GetKeyParameter(rID);
                SqlDataReader dataReader = SQLHelper.ExecuteReader(DBConfig.ConnectionString, CommandType.Text, SQL_GETENTITY, parms);

                // There are no DBNull checks here. A NULL string column becomes "" through
                // ToString, and a NULL date column makes Convert.ToDateTime throw, which ends up
                // wrapped below.
                if (dataReader.Read())
                {
                    entity.RID = Convert.ToInt32(dataReader["RID"]);
                    entity.Product_Type = dataReader["Product_Type"].ToString();
                    entity.Customer_Name = dataReader["Customer_Name"].ToString();
                    entity.Customer_Phone = dataReader["Customer_Phone"].ToString();
                    entity.Customer_SiteUrl = dataReader["Customer_SiteUrl"].ToString();
                    entity.Register_Date = Convert.ToDateTime(dataReader["Register_Date"]);
                    entity.Last_Update_Date = Convert.ToDateTime(dataReader["Last_Update_Date"]);
                }
                dataReader.Close();

                return entity;
            }
            catch (Exception ex)
            {
                throw new Exception(CODE_PATH + "Stat.GetEntity(...):" + ex.Message);
            }
        }

        #endregion

        #region 取得数据集

        /// <summary>
        /// 取得数据集。
        /// </summary>
        public DataTable GetDataList(string sqlFilter,string orderBy)
        {
            // A null filter is treated as empty. The prefix checks ignore case and surrounding
            // spaces, so " where x=1" is rejected.
            sqlFilter = sqlFilter == null ? string.Empty : sqlFilter;
            string tmpstr = sqlFilter.ToUpper().Trim();
            if (tmpstr.StartsWith("WHERE"))
                throw new Exception("参数[sqlFilter]的值不能以\"where\"开头！");
            if (tmpstr.StartsWith("AND"))
                throw new Exception("参数[sqlFilter]的值不能以\"and\"开头！");

            string sql = SQL_GETLIST;
            if (!string.IsNullOrEmpty(sqlFilter))
            {
                // "1=1 AND" lets the fragment be appended as is. For example, filter
                // "Product_Type='A'" with order "RID DESC" gives "SELECT * FROM ... WHERE 1=1 AND
                // Product_Type='A' ORDER BY RID DESC".
                sql += " WHERE 1=1 AND " + sqlFilter;
            }
            if (!string.IsNullOrEmpty(orderBy))
            {
                sql += " ORDER BY " + orderBy;
            }

            try
            {
                DataSet ds = SQLHelper.ExecuteDataset(DBConfig.ConnectionString, CommandType.Text, sql, parms);
                // Only the first result table is returned.
                return ds.Tables[0];
            }
            catch (Exception ex)
            {
                throw new Exception(CODE_PATH + "Stat.GetDataList(...):" + ex.Message);
            }
        }
        /// <summary>
        /// 取得数据集。
        /// </summary>
        public DataTable GetDataList(int currPage, int pageSize, string sqlFilter, string orderBy)
        {
            sqlFilter = sqlFilter == null ? string.Empty : sqlFilter;
            string tmpstr = sqlFilter.ToUpper().Trim();
            if (tmpstr.StartsWith("WHERE"))
                throw new Exception("参数[sqlFilter]的值不能以\"where\"开头！");
            if (tmpstr.StartsWith("AND"))
                throw new Exception("参数[sqlFilter]的值不能以\"and\"开头！");

            // The table and key field are fixed here; orderBy and the page values go to the
            // procedure as given.
            SqlParameter[] parms ={ SQLHelper.MakeInParam("@TableName", SqlDbType.VarChar, "va_ZenraLix_Customers"),
                                  SQLHelper.MakeInParam("@SqlFilter", SqlDbType.VarChar, sqlFilter),
                                  SQLHelper.MakeInParam("@KeyFieldName", SqlDbType.VarChar, "RID"),
                                  SQLHelper.MakeInParam("@OrderBy", SqlDbType.VarChar, orderBy),
                                  SQLHelper.MakeInParam("@PageIndex", SqlDbType.Int, currPage),
                                  SQLHelper.MakeInParam("@PageSize", SqlDbType.Int, pageSize) };
            try
            {
                // Uses the ConnectionString field inherited from DAOBase; with the default
                // constructor that holds the same value as DBConfig.ConnectionString.
                DataSet ds = SQLHelper.ExecuteDataset(ConnectionString, CommandType.StoredProcedure, PRO_GETLIST, parms);
                return ds.Tables[0];
            }
            catch (Exception ex)
            {
                throw new Exception(CODE_PATH + "Stat.GetDataList(...):" + ex.Message);
            }
        }

        /// <summary>
        /// 取得记录数，用于分页。
        /// </summary>
        public int GetDataListCnt(string sqlFilter)
        {
            try
            {
                sqlFilter = sqlFilter == null ? string.Empty : sqlFilter;
                string tmpstr = sqlFilter.ToUpper().Trim();
                if (tmpstr.StartsWith("WHERE"))
                    throw new Exception("参数[sqlFilter]的值不能以\"where\"开头！");
                if (tmpstr.StartsWith("AND"))
                    throw new Exception("参数[sqlFilter]的值不能以\"and\"开头！");

                if (!string.IsNullOrEmpty(sqlFilter))
                {
                    // Unlike the list query, no "1=1 AND" is added. Filter "RID>5" gives "SELECT
                    // COUNT(*) FROM ... WHERE RID>5".
                    sqlFilter = "WHERE " + sqlFilter;
                }

                string sql = SQL_GETLIST_CNT + " " + sqlFilter;
                // COUNT(*) returns an int, so the boxed scalar can be cast to int directly.
                return (int)SQLHelper.ExecuteScalar(ConnectionString, CommandType.Text, sql);
            }
            catch (Exception ex)
            {
                throw new Exception(CODE_PATH + "Stat.GetDataListCnt(...):" + ex.Message);
            }
        }

        #endregion
        #endregion

        #region 私有方法

        /// <summary>
        /// 取得参数列表。
        /// </summary>
        private SqlParameter[] GetParameters(Entity entity)
        {

            // Seven parameters, one per column plus @RID; SQL_UPDATE uses @RID in its WHERE
            // clause.
            SqlParameter[] parms = new SqlParameter[7];

            parms[0] = SQLHelper.MakeInParam("@RID", SqlDbType.Int, entity.RID);
            parms[1] = SQLHelper.MakeInParam("@Product_Type", SqlDbType.VarChar, entity.Product_Type);
            parms[2] = SQLHelper.MakeInParam("@Customer_Name", SqlDbType.VarChar, entity.Customer_Name);
            parms[3] = SQLHelper.MakeInParam("@Customer_Phone", SqlDbType.VarChar, entity.Customer_Phone);
            parms[4] = SQLHelper.MakeInParam("@Customer_SiteUrl", SqlDbType.VarChar, entity.Customer_SiteUrl);
            parms[5] = SQLHelper.MakeInParam("@Register_Date", SqlDbType.DateTime, entity.Register_Date);
            parms[6] = SQLHelper.MakeInParam("@Last_Update_Date", SqlDbType.DateTime, entity.Last_Update_Date);

            return parms;
        }

        /// <summary>
        /// 取得参数列表。
        /// <param name="rID">实体ID</param>
        /// </summary>
        private SqlParameter[] GetKeyParameter(int rID)
        {
            // A single-parameter array for the RID-based delete, exists and get queries.
            SqlParameter[] parms = new SqlParameter[1];

            parms[0] = SQLHelper.MakeInParam("@RID", SqlDbType.Int, rID);

            return parms;
        }
        #endregion
    }
}

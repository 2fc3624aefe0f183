/*
 * Reads and writes the customer shops table for the business layer. Inserts can run on their own
 * or inside a caller's SqlTransaction, and shops can be deleted one at a time or by owning
 * customer. Filtered and paged reads concatenate the filter and order strings into SQL or pass
 * them to a paging stored procedure. Parameters come from GetParameters and GetKeyParameter, and
 * every failure is rethrown with the CODE_PATH prefix and a method tag.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using PRINENOR.Utils;
using Dalrora.CustomerCenter.ClassLibrary.Config;
using Entity = Dalrora.CustomerCenter.ClassLibrary.Model.CustomerShopInfo;

namespace Dalrora.CustomerCenter.ClassLibrary.DataAccess
{
    /// <summary>
    /// 客户门店DAO类。
    /// </summary>
    public class CustomerShop : DAOBase
    {
        #region 基础定义

        /// <summary>
        /// 代码路径定义
        /// </summary>
        private const string CODE_PATH = "DAL.CustomerShop.";

        #endregion

        #region 私有变量

        private static string Tb_Prefix = DBConfig.Tb_Prefix;
        /// <summary>
        /// The trailing SELECT SCOPE_IDENTITY() is part of the text, but both Insert overloads run
        /// it as a non-query, so the new key is not read back.
        /// </summary>
        private string SQL_INSERT = "INSERT INTO va_ZenraLix_CustomerShops(Customer_ID,Shop_Name,Shop_Phone,Shop_Address)VALUES(@Customer_ID,@Shop_Name,@Shop_Phone,@Shop_Address);SELECT SCOPE_IDENTITY() AS ID";
        private string SQL_DELETE = "DELETE FROM va_ZenraLix_CustomerShops WHERE RID=@RID";
        /// <summary>
        /// Deletes every shop of one customer in a single statement.
        /// </summary>
        private string SQL_DELETEBYPID = "DELETE FROM va_ZenraLix_CustomerShops WHERE Customer_ID=@Customer_ID";
        private string SQL_UPDATE = "UPDATE va_ZenraLix_CustomerShops SET Customer_ID=@Customer_ID,Shop_Name=@Shop_Name,Shop_Phone=@Shop_Phone,Shop_Address=@Shop_Address WHERE RID=@RID";
        private string SQL_GETENTITY = "SELECT * FROM va_ZenraLix_CustomerShops WHERE RID=@RID";
        private string SQL_EXISTS_BY_ID = "SELECT * FROM va_ZenraLix_CustomerShops WHERE RID=@RID";
        private string SQL_EXISTS_BY_NAME = "SELECT * FROM va_ZenraLix_CustomerShops WHERE Shop_Name=@Shop_Name";
        private string SQL_GETLIST = "SELECT * FROM va_ZenraLix_CustomerShops";
        private string SQL_GETLIST_CNT = "SELECT COUNT(*) FROM va_ZenraLix_CustomerShops";
        /// <summary>
        /// The same paging procedure the customer DAO uses, with a different table name.
        /// </summary>
        private string PRO_GETLIST = "va_Pager201301";

        /// <summary>
        /// Assigned by the Insert and Update methods; other methods shadow it with local arrays.
        /// </summary>
        private SqlParameter[] parms = null;

        #endregion

        #region 添加数据

        /// <summary>
        /// 添加实体信息。
        /// </summary>
        public bool Insert(Entity entity)
        {
            try
            {
                parms = GetParameters(entity);

                // Runs on the inherited ConnectionString field; the result is true when the INSERT
                // reported at least one affected row.
                int i = SQLHelper.ExecuteNonQuery(ConnectionString, CommandType.Text, SQL_INSERT, parms);//操作数据库
                return i > 0 ? true : false;
            }
            catch (Exception ex)
            {
                throw new Exception(CODE_PATH + "CustomerShop.Insert(...):" + ex.Message);
            }
        }


        /// <summary>
        /// 添加实体信息。
        /// </summary>
        public bool Insert(Entity entity, SqlTransaction trans)
        {
            try
            {
                parms = GetParameters(entity);

                // Runs on the transaction's connection, so the row is kept only if the caller
                // later commits.
                int i = SQLHelper.ExecuteNonQuery(trans, CommandType.Text, SQL_INSERT, parms);//操作数据库
                return i > 0 ? true : false;
            }
            catch (Exception ex)
            {
                throw new Exception(CODE_PATH + "CustomerShop.Insert(...):" + ex.Message);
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
                // Removes one shop by RID; zero affected rows give false.
                SqlParameter[] parms = GetKeyParameter(rID);
                int i = SQLHelper.ExecuteNonQuery(DBConfig.ConnectionString, CommandType.Text, SQL_DELETE, parms);
                return i > 0 ? true : false;//操作数据库
            }
            catch (Exception ex)
            {
                throw new Exception(CODE_PATH + "CustomerShop.Delete(...):" + ex.Message);
            }
        }

        /// <summary>
        /// 删除与指定客户相关的客户门店
        /// </summary>
        /// <param name="customerid">客户ID</param>
        public bool DeleteByCustomerID(int customerid)
        {
            try
            {
                SqlParameter[] parms ={ SQLHelper.MakeInParam("@Customer_ID", SqlDbType.Int, customerid) };
                int i = SQLHelper.ExecuteNonQuery(DBConfig.ConnectionString, CommandType.Text, SQL_DELETEBYPID, parms);
                // Zero shops for the customer gives false, not an exception.
                return i > 0 ? true : false;
            }
            catch (Exception ex)
            {
                throw new Exception(CODE_PATH + "CustomerShop.DeleteByCustomerID(...):" + ex.Message);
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
                // True only when a shop with entity.RID exists.
                return i > 0 ? true : false;//操作数据库
            }
            catch (Exception ex)
            {
                throw new Exception(CODE_PATH + "CustomerShop.Update(...):" + ex.Message);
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

                // Any returned row means the ID exists; the reader is closed before returning.
                if (dataReader.Read())
                {
                    b = true;
                }
                dataReader.Close();

                return b;
            }
            catch (Exception ex)
            {
                throw new Exception(CODE_PATH + "CustomerShop.ExistsByID(...):" + ex.Message);
            }
        }

        /// <summary>
        /// 检查指定名称实体信息是否存在。
        /// </summary>
        public bool ExistsByName(string shop_Name)
        {
            bool b = false;

            try
            {
                // Matching follows the database collation of Shop_Name.
                SqlParameter[] parms ={ SQLHelper.MakeInParam("@Shop_Name", SqlDbType.VarChar, shop_Name) };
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
                throw new Exception(CODE_PATH + "CustomerShop.ExistsByName(...):" + ex.Message);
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
            // Returned unfilled, with RID 0, when no row matches.
            Entity entity = new Entity();

            try
            {
                SqlParameter[] parms = GetKeyParameter(rID);
                SqlDataReader dataReader = SQLHelper.ExecuteReader(DBConfig.ConnectionString, CommandType.Text, SQL_GETENTITY, parms);

                if (dataReader.Read())
                {
                    entity.RID = Convert.ToInt32(dataReader["RID"]);
                    // There are no DBNull checks here; a NULL Customer_ID makes Convert.ToInt32
                    // throw, while NULL text columns become "".
                    entity.Customer_ID = Convert.ToInt32(dataReader["Customer_ID"]);
                    entity.Shop_Name = dataReader["Shop_Name"].ToString();
                    entity.Shop_Phone = dataReader["Shop_Phone"].ToString();
                    entity.Shop_Address = dataReader["Shop_Address"].ToString();
                }
                dataReader.Close();

                return entity;
            }
            catch (Exception ex)
            {
                throw new Exception(CODE_PATH + "CustomerShop.GetEntity(...):" + ex.Message);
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
            // whitespace, so "And x=1" is rejected.
            sqlFilter = sqlFilter == null ? string.Empty : sqlFilter;
            string tmpstr = sqlFilter.ToUpper().Trim();
            if (tmpstr.StartsWith("WHERE"))
                throw new Exception("参数[sqlFilter]的值不能以\"where\"开头！");
            if (tmpstr.StartsWith("AND"))
                throw new Exception("参数[sqlFilter]的值不能以\"and\"开头！");

            string sql = SQL_GETLIST;
            if (!string.IsNullOrEmpty(sqlFilter))
            {
                // The fragment is appended after "1=1 AND". For example, "Customer_ID=3" becomes
                // "... WHERE 1=1 AND Customer_ID=3".
                sql += " WHERE 1=1 AND " + sqlFilter;
            }
            if (!string.IsNullOrEmpty(orderBy))
            {
                sql += " ORDER BY " + orderBy;
            }

            try
            {
                DataSet ds = SQLHelper.ExecuteDataset(DBConfig.ConnectionString, CommandType.Text, sql, parms);
                // Only the first result table is used.
                return ds.Tables[0];
            }
            catch (Exception ex)
            {
                throw new Exception(CODE_PATH + "CustomerShop.GetDataList(...):" + ex.Message);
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

            // The table and the RID key field are fixed; orderBy, currPage and pageSize go to the
            // procedure unchanged.
            SqlParameter[] parms ={ SQLHelper.MakeInParam("@TableName", SqlDbType.VarChar, "va_ZenraLix_CustomerShops"),
                                  SQLHelper.MakeInParam("@SqlFilter", SqlDbType.VarChar, sqlFilter),
                                  SQLHelper.MakeInParam("@KeyFieldName", SqlDbType.VarChar, "RID"),
                                  SQLHelper.MakeInParam("@OrderBy", SqlDbType.VarChar, orderBy),
                                  SQLHelper.MakeInParam("@PageIndex", SqlDbType.Int, currPage),
                                  SQLHelper.MakeInParam("@PageSize", SqlDbType.Int, pageSize) };

            try
            {
                // Uses the connection string held by the DAOBase instance.
                DataSet ds = SQLHelper.ExecuteDataset(ConnectionString, CommandType.StoredProcedure, PRO_GETLIST, parms);
                return ds.Tables[0];
            }
            catch (Exception ex)
            {
                throw new Exception(CODE_PATH + "CustomerShop.GetDataList(...):" + ex.Message);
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
                    // Only "WHERE" is prepended. For example, "Customer_ID=3" gives "SELECT
                    // COUNT(*) FROM ... WHERE Customer_ID=3".
                    sqlFilter = "WHERE " + sqlFilter;
                }

                string sql = SQL_GETLIST_CNT + " " + sqlFilter;
                // COUNT(*) comes back as a boxed int, so the direct cast holds.
                return (int)SQLHelper.ExecuteScalar(ConnectionString, CommandType.Text, sql);
            }
            catch (Exception ex)
            {
                throw new Exception(CODE_PATH + "CustomerShop.GetDataListCnt(...):" + ex.Message);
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

            // Five parameters: the four inserted columns plus @RID, which only SQL_UPDATE refers
            // to.
            SqlParameter[] parms = new SqlParameter[5];

            parms[0] = SQLHelper.MakeInParam("@RID", SqlDbType.Int, entity.RID);
            parms[1] = SQLHelper.MakeInParam("@Customer_ID", SqlDbType.Int, entity.Customer_ID);
            parms[2] = SQLHelper.MakeInParam("@Shop_Name", SqlDbType.VarChar, entity.Shop_Name);
            parms[3] = SQLHelper.MakeInParam("@Shop_Phone", SqlDbType.VarChar, entity.Shop_Phone);
            parms[4] = SQLHelper.MakeInParam("@Shop_Address", SqlDbType.VarChar, entity.Shop_Address);

            return parms;
        }

        /// <summary>
        /// 取得参数列表。
        /// <param name="rID">实体ID</param>
        /// </summary>
        private SqlParameter[] GetKeyParameter(int rID)
        {
            // Single @RID parameter for the delete, exists and get queries.
            SqlParameter[] parms = new SqlParameter[1];

            parms[0] = SQLHelper.MakeInParam("@RID", SqlDbType.Int, rID);

            return parms;
        }
        #endregion
    }
}

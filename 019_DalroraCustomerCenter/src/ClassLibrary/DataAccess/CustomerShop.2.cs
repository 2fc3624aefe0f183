/*
 * Data access for the customer-shop table. The SQL text for each instance is built from the
 * configured table prefix. Each method binds SqlParameters through SQLHelper and runs against a
 * connection string, except for one insert overload that joins a caller's transaction.
 * GetParameters maps a CustomerShopInfo for Insert and Update, and GetKeyParameter binds RID for
 * lookups. The list methods place caller-supplied filter and sort text directly into SQL, or pass
 * it to a paging stored procedure. Failures are rethrown as a plain Exception whose message starts
 * with CODE_PATH and the method name.
 */
using System;
using System.Data;
using System.Data.SqlClient;

using VA.Utils;

using Dalrora.CustomerCenter.ClassLibrary.Model;
using Dalrora.CustomerCenter.ClassLibrary.Config;

namespace Dalrora.CustomerCenter.ClassLibrary.DataAccess
{
    public class CustomerShop : DAOBase
    {
        /// <summary>
        /// Static, so it is read from DBConfig once when the type is initialised; every SQL string
        /// below is built from it.
        /// </summary>
        private static string Tb_Prefix = DBConfig.Tb_Prefix;

        /// <summary>
        /// Prefixes the wrapped error messages; for example, a failed insert reports
        /// "DAL.CustomerShop.CustomerShop.Insert(...):" followed by the inner message.
        /// </summary>
        private const string CODE_PATH = "DAL.CustomerShop.";

        string SQL_INSERT =
            "INSERT INTO " + Tb_Prefix + "ZenraLix_CustomerShops("
                + "Customer_ID,Shop_Name,Shop_Phone,Shop_Address)"
                + "VALUES("
                    + "@Customer_ID,@Shop_Name,@Shop_Phone,@Shop_Address)";

        /// <summary>
        /// Removes every shop row belonging to one customer, not a single shop chosen by RID.
        /// </summary>
        string SQL_DELETE =
            "DELETE FROM " + Tb_Prefix + "ZenraLix_CustomerShops WHERE Customer_ID=@Customer_ID";

        /// <summary>
        /// Matches on RID and writes RID back with the same value, so this statement cannot change
        /// the key.
        /// </summary>
        string SQL_UPDATE =
            "UPDATE " + Tb_Prefix + "ZenraLix_CustomerShops"
            + " SET RID=@RID,"
                + "Customer_ID=@Customer_ID,"
                + "Shop_Name=@Shop_Name,"
                + "Shop_Phone=@Shop_Phone,"
                + "Shop_Address=@Shop_Address"
            + " WHERE RID=@RID";

        string SQL_GETENTITY =
            "SELECT * FROM " + Tb_Prefix + "ZenraLix_CustomerShops WHERE RID=@RID";

        /// <summary>
        /// Same text as SQL_GETENTITY; the existence checks only test whether a first row comes
        /// back.
        /// </summary>
        string SQL_EXISTS_BY_ID =
            "SELECT * FROM " + Tb_Prefix + "ZenraLix_CustomerShops WHERE RID=@RID";
        
        /// <summary>
        /// Customer_ID is not part of the condition, so a shop with this name under any customer
        /// counts as a match.
        /// </summary>
        string SQL_EXISTS_BY_NAME =
            "SELECT * FROM " + Tb_Prefix + "ZenraLix_CustomerShops WHERE Shop_Name=@Shop_Name";

        string SQL_GETLIST =
            "SELECT * FROM " + Tb_Prefix + "ZenraLix_CustomerShops";

        /// <summary>
        /// GetDataListCnt appends its own WHERE clause to this text.
        /// </summary>
        string SQL_GETLIST_CNT =
            "SELECT COUNT(*) FROM " + Tb_Prefix + "ZenraLix_CustomerShops";

        /// <summary>
        /// Name of the paging stored procedure, built with the same prefix.
        /// </summary>
        string PRO_GETLIST = Tb_Prefix + "Pager201301";

        /// <summary>
        /// Filled by Insert and Update through GetParameters; the unpaged GetDataList also passes
        /// this field to its query.
        /// </summary>
        private SqlParameter[] parms;

        public bool Insert(CustomerShopInfo entity)
        {
            try
            {
                parms = GetParameters(entity);

                int cnt = SQLHelper.ExecuteNonQuery(DBConfig.ConnectionString, CommandType.Text, SQL_INSERT, parms);
                // ExecuteNonQuery returns the number of affected rows, so true means at least one
                // row was inserted.
                return cnt > 0;
            }
            catch (Exception e)
            {
                throw new Exception(CODE_PATH + "CustomerShop.Insert(...):" + e.Message);
            }
        }

        /// <summary>
        /// Same insert, but enlisted in the caller's transaction, so it commits or rolls back with
        /// it; the caller owns that transaction and its connection.
        /// </summary>
        public bool Insert(CustomerShopInfo entity, SqlTransaction trans)
        {
            try
            {
                parms = GetParameters(entity);

                int cnt = SQLHelper.ExecuteNonQuery(trans, CommandType.Text, SQL_INSERT, parms);
                return cnt > 0;
            }
            catch (Exception e)
            {
                throw new Exception(CODE_PATH + "CustomerShop.Insert(...):" + e.Message);
            }
        }

        /// <summary>
        /// The argument is matched against Customer_ID; the method returns false rather than
        /// throwing when the customer has no shops.
        /// </summary>
        public bool DeleteByCustomerID(int rID)
        {
            try
            {
                SqlParameter[] parms = new SqlParameter[]{
                    SQLHelper.MakeInParam("@Customer_ID", SqlDbType.Int, rID)
                };

                int cnt = SQLHelper.ExecuteNonQuery(DBConfig.ConnectionString, CommandType.Text, SQL_DELETE, parms);
                return cnt > 0;
            }
            catch (Exception e)
            {
                throw new Exception(CODE_PATH + "CustomerShop.DeleteByCustomerID(...):" + e.Message);
            }
        }

        public bool Update(CustomerShopInfo entity)
        {
            try
            {
                parms = GetParameters(entity);

                int cnt = SQLHelper.ExecuteNonQuery(DBConfig.ConnectionString, CommandType.Text, SQL_UPDATE, parms);
                // False when no row has the entity's RID.
                return cnt > 0;
            }
            catch (Exception e)
            {
                throw new Exception(CODE_PATH + "CustomerShop.Update(...):" + e.Message);
            }
        }

        public bool ExistsByID(int rID)
        {
            bool exists = false;
            try
            {

                SqlParameter[] parms = GetKeyParameter(rID);

                SqlDataReader dr = SQLHelper.ExecuteReader(DBConfig.ConnectionString
                    , CommandType.Text, SQL_EXISTS_BY_ID, parms);

                // One row is enough to decide; the rest of the result set is not read.
                if (dr.Read())
                {
                    exists = true;
                }
                dr.Close();

                return exists;
            }
            catch (Exception e)
            {
                throw new Exception(CODE_PATH + "CustomerShop.ExistsByID(...):" + e.Message);
            }
        }

        public bool ExistsByName(string shop_Name)
        {
            bool exists = false;
            try
            {

                SqlParameter[] parms = new SqlParameter[]{
                    SQLHelper.MakeInParam("@Shop_Name", SqlDbType.VarChar, shop_Name)
                };

                SqlDataReader dr = SQLHelper.ExecuteReader(DBConfig.ConnectionString
                    , CommandType.Text, SQL_EXISTS_BY_NAME, parms);

                if (dr.Read())
                {
                    exists = true;
                }
                dr.Close();

                return exists;
            }
            catch (Exception e)
            {
                throw new Exception(CODE_PATH + "CustomerShop.ExistsByName(...):" + e.Message);
            }
        }

        public CustomerShopInfo GetEntity(int rID)
        {
            // An RID that matches nothing still returns this new object with default values (RID
            // 0, and empty strings from the getters), never null.
            CustomerShopInfo info = new CustomerShopInfo();

            try
            {
                SqlParameter[] parms = GetKeyParameter(rID);

                SqlDataReader dr = SQLHelper.ExecuteReader(DBConfig.ConnectionString, CommandType.Text, SQL_GETENTITY, parms);

                if (dr.Read())
                {
                    // Convert.ToInt32 throws on a DBNull key column, and that error is wrapped
                    // below; ToString on DBNull gives an empty string for the text columns.
                    info.RID = Convert.ToInt32(dr["RID"]);
                    info.Customer_ID = Convert.ToInt32(dr["Customer_ID"]);
                    info.Shop_Name = dr["Shop_Name"].ToString();
                    info.Shop_Phone = dr["Shop_Phone"].ToString();
                    info.Shop_Address = dr["Shop_Address"].ToString();
                }
                dr.Close();
                return info;
            }
            catch (Exception e)
            {
                throw new Exception(CODE_PATH + "CustomerShop.GetEntity(...):" + e.Message);
            }
        }

        public DataTable GetDataList(string sqlFilter, string orderBy)
        {
            // A null filter is treated as empty. The prefix test upper-cases and trims first, so "
            // where x" and "And x" are both rejected, because this method adds its own "WHERE 1=1
            // AND".
            sqlFilter = (sqlFilter == null ? string.Empty : sqlFilter);
            string lowerFilter = sqlFilter.ToUpper().Trim();
            if (lowerFilter.StartsWith("WHERE"))
            {
                throw new Exception("参数[sqlFilter]的值不能以\"where\"开头！");
            }
            else if (lowerFilter.StartsWith("AND"))
            {
                throw new Exception("参数[sqlFilter]的值不能以\"and\"开头！");
            }

            string sql = SQL_GETLIST;
            if (!string.IsNullOrEmpty(sqlFilter))
            {
                // Example: filter "Customer_ID=5" with order "RID DESC" gives SELECT * FROM the
                // shop table WHERE 1=1 AND Customer_ID=5 ORDER BY RID DESC.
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
            catch (Exception e)
            {
                throw new Exception(CODE_PATH + "CustomerShop.GetDataList(...):" + e.Message);
            }
        }

        /// <summary>
        /// Paged variant with the same filter rule. The filter and sort text go to the stored
        /// procedure as parameters, together with the table name and RID as the key column, so the
        /// paging itself happens inside the procedure.
        /// </summary>
        public DataTable GetDataList(int currPage, int pageSize, string sqlFilter, string orderBy)
        {
            sqlFilter = (sqlFilter == null ? string.Empty : sqlFilter);
            string lowerFilter = sqlFilter.ToUpper().Trim();
            if (lowerFilter.StartsWith("WHERE"))
            {
                throw new Exception("参数[sqlFilter]的值不能以\"where\"开头！");
            }
            else if (lowerFilter.StartsWith("AND"))
            {
                throw new Exception("参数[sqlFilter]的值不能以\"and\"开头！");
            }

            // This local array hides the parms field for the rest of the method.
            SqlParameter[] parms = new SqlParameter[]{
                SQLHelper.MakeInParam("@TableName", SqlDbType.VarChar, Tb_Prefix+"ZenraLix_CustomerShops"),
                SQLHelper.MakeInParam("@SqlFilter", SqlDbType.VarChar, sqlFilter),
                SQLHelper.MakeInParam("@KeyFieldName", SqlDbType.VarChar, "RID"),
                SQLHelper.MakeInParam("@OrderBy", SqlDbType.VarChar, orderBy),
                SQLHelper.MakeInParam("@PageIndex", SqlDbType.Int, currPage),
                SQLHelper.MakeInParam("@PageSize", SqlDbType.Int, pageSize)
            };

            try
            {
                // Uses the ConnectionString member that comes from the base class, not
                // DBConfig.ConnectionString.
                DataSet ds = SQLHelper.ExecuteDataset(ConnectionString
                    , CommandType.StoredProcedure
                    , PRO_GETLIST
                    , parms);

                return ds.Tables[0];
            }
            catch (Exception e)
            {
                throw new Exception(CODE_PATH + "CustomerShop.GetDataList(...):" + e.Message);
            }
        }

        /// <summary>
        /// Counts rows matching the same kind of filter the list methods take. Here the filter
        /// checks sit inside the try block, so a rejected filter also reaches the caller with the
        /// CODE_PATH prefix.
        /// </summary>
        public int GetDataListCnt(string sqlFilter)
        {
            try
            {
                sqlFilter = (sqlFilter == null ? string.Empty : sqlFilter);
                string lowerFilter = sqlFilter.ToUpper().Trim();
                if (lowerFilter.StartsWith("WHERE"))
                {
                    throw new Exception("参数[sqlFilter]的值不能以\"where\"开头！");
                }
                else if (lowerFilter.StartsWith("AND"))
                {
                    throw new Exception("参数[sqlFilter]的值不能以\"and\"开头！");
                }

                // Example: filter "Customer_ID=5" gives "SELECT COUNT(*) FROM the shop table WHERE
                // Customer_ID=5"; an empty filter only leaves a trailing space.
                if (!string.IsNullOrEmpty(sqlFilter))
                {
                    sqlFilter = "WHERE " + sqlFilter;
                }

                string sql = SQL_GETLIST_CNT + " " + sqlFilter;

                // SQL Server returns COUNT(*) as int, so this unboxing cast matches the type.
                return (int)SQLHelper.ExecuteScalar(ConnectionString, CommandType.Text, sql);
            }
            catch (Exception e)
            {
                throw new Exception(CODE_PATH + "CustomerShop.GetDataListCnt(...):" + e.Message);
            }
        }

        private SqlParameter[] GetParameters(CustomerShopInfo entity)
        {
            SqlParameter[] parms = new SqlParameter[]{
            SQLHelper.MakeInParam("@RID", SqlDbType.Int, entity.RID),
            SQLHelper.MakeInParam("@Customer_ID", SqlDbType.Int, entity.Customer_ID),
            SQLHelper.MakeInParam("@Shop_Name", SqlDbType.VarChar, entity.Shop_Name),
            SQLHelper.MakeInParam("@Shop_Phone", SqlDbType.VarChar, entity.Shop_Phone),
            SQLHelper.MakeInParam("@Shop_Address", SqlDbType.VarChar, entity.Shop_Address)
            };

            return parms;
        }

        private SqlParameter[] GetKeyParameter(int rID)
        {
            SqlParameter[] parms = new SqlParameter[] {
                SQLHelper.MakeInParam("@RID", SqlDbType.Int, rID)
            };

            return parms;
        }
    }
}

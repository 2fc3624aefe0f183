/*
 * Reads and writes rows of the customer shop table through SQLHelper, with each statement fixed as
 * a string field of the instance. Insert and Update build their parameters from a CustomerShopInfo
 * through GetParameters; lookups by RID use GetKeyParameter. The list methods take a bare SQL
 * condition and an order clause and either append them to a SELECT or pass them to a paging stored
 * procedure. Every method wraps a failure in a new Exception whose message starts with CODE_PATH.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using PRINENOR.Utils;
using Dalrora.ProductStat.ClassLibrary.Config;
using Dalrora.ProductStat.ClassLibrary.Model;

namespace Dalrora.ProductStat.ClassLibrary.DataAccess
{
    /// <summary>
    /// 数据访问层:客户店铺表(va_YingsMember_CustomerShops)
    /// </summary>
    public class CustomerShop : DAOBase
    {
        /// <summary>
        /// 类代码路径(用于异常提示)
        /// </summary>
        private const string CODE_PATH = "DAL.CustomerShop.";

        /// <summary>
        /// Shared across calls on one instance: Insert and Update store their parameter array here,
        /// and the unpaged GetDataList passes whatever is stored here to its query.
        /// </summary>
        private SqlParameter[] parms;

        #region 相关Lib
        private static string Tb_Prefix =  DBConfig.Tb_Prefix;
        #endregion

        #region 定义SqlCommand
        private string SQL_INSERT = "INSERT INTO va_YingsMember_CustomerShops"
                                     + "(Customer_ID,Shop_Name,Shop_Phone,Shop_Address)VALUES"
                                     + "(@Customer_ID,@Shop_Name,@Shop_Phone,@Shop_Address)";
        /// <summary>
        /// Keyed by Customer_ID, not RID, so one call removes every shop row of that customer.
        /// </summary>
        private string SQL_DELETE = "DELETE FROM va_YingsMember_CustomerShops WHERE Customer_ID=@Customer_ID";
        /// <summary>
        /// Matches on RID and writes RID back to the same value, so only the other four columns
        /// change.
        /// </summary>
        private string SQL_UPDATE = "UPDATE va_YingsMember_CustomerShops "
                                     + "SET RID=@RID,Customer_ID=@Customer_ID,Shop_Name=@Shop_Name,Shop_Phone=@Shop_Phone,Shop_Address=@Shop_Address "
                                     + "WHERE RID=@RID";
        private string SQL_GETENTITY = "SELECT * FROM va_YingsMember_CustomerShops WHERE RID=@RID";
        /// <summary>
        /// Same query text as SQL_GETENTITY; ExistsByID only checks whether a row comes back.
        /// </summary>
        private string SQL_EXISTS_BY_ID = "SELECT * FROM va_YingsMember_CustomerShops WHERE RID=@RID";
        private string SQL_EXISTS_BY_NAME = "SELECT * FROM va_YingsMember_CustomerShops WHERE Shop_Name=@Shop_Name";
        private string SQL_GETLIST = "SELECT * FROM va_YingsMember_CustomerShops";
        private string SQL_GETLIST_CNT = "SELECT COUNT(*) FROM va_YingsMember_CustomerShops";
        /// <summary>
        /// Name of the paging stored procedure; the paged GetDataList sends it the table name,
        /// filter, key column, order and page settings as parameters.
        /// </summary>
        private string PRO_GETLIST = "va_Pager201301";
        #endregion


        #region 写入
        /// <summary>
        /// 写入
        /// </summary>
        /// <param name="entity">实例</param>
        /// <returns></returns>
        public bool Insert(CustomerShopInfo entity)
        {
            try
            {
                // Stored in the instance field rather than a local, so this array stays in place
                // for later calls on the same instance.
                parms = GetParameters(entity);
                int rCnt = SQLHelper.ExecuteNonQuery(DBConfig.ConnectionString,
                        CommandType.Text,
                        SQL_INSERT,
                        parms);
                // ExecuteNonQuery returns the number of affected rows, so any count above zero
                // counts as success.
                return rCnt > 0;
            }
            catch (Exception ex)
            {
                // Only the message is kept, not the original exception as InnerException; for
                // example, the text becomes "DAL.CustomerShop.CustomerShop.Insert(...):" followed
                // by the original message.
                throw new Exception(CODE_PATH + "CustomerShop.Insert(...):" + ex.Message);
            }
        }
        /// <summary>
        /// 写入
        /// </summary>
        /// <param name="entity">实例</param>
        /// <param name="trans">SqlTransaction</param>
        /// <returns></returns>
        public bool Insert(CustomerShopInfo entity, SqlTransaction trans)
        {
            try
            {
                parms = GetParameters(entity);
                // Runs on the connection of trans; committing or rolling back is left to the
                // caller.
                int rCnt = SQLHelper.ExecuteNonQuery(trans,
                        CommandType.Text,
                        SQL_INSERT,
                        parms);
                return rCnt > 0;
            }
            catch (Exception ex)
            {
                throw new Exception(CODE_PATH + "CustomerShop.Insert(...):" + ex.Message);
            }
        }
        #endregion

        #region 删除

        /// <summary>
        /// rID is a customer ID here. The result is false when that customer had no shop rows, even
        /// though nothing failed.
        /// </summary>
        public bool DeleteByCustomerID(int rID)
        {
            try
            {
                // This local array hides the field parms, so the shared field is left as it was.
                SqlParameter[] parms = new SqlParameter[]{   SQLHelper.MakeInParam("@Customer_ID",SqlDbType.Int,rID)     
                                                            };

                int rCnt = SQLHelper.ExecuteNonQuery(DBConfig.ConnectionString,
                        CommandType.Text,
                        SQL_DELETE,
                        parms);
                return rCnt > 0;
            }
            catch (Exception ex)
            {
                throw new Exception(CODE_PATH + "CustomerShop.DeleteByCustomerID(...):" + ex.Message);
            }
        }
        #endregion

        #region 更新
        /// <summary>
        /// 更新
        /// </summary>
        /// <param name="entity">实例</param>
        /// <returns></returns>
        public bool Update(CustomerShopInfo entity)
        {
            try
            {
                parms = GetParameters(entity);
                int rCnt = SQLHelper.ExecuteNonQuery(DBConfig.ConnectionString,
                        CommandType.Text,
                        SQL_UPDATE,
                        parms);
                // False when no row has the entity's RID.
                return rCnt > 0;
            }
            catch (Exception ex)
            {
                throw new Exception(CODE_PATH + "CustomerShop.Update(...):" + ex.Message);
            }
        }
        #endregion

        #region 存在检测

        /// <summary>
        /// 存在检测-以ID检测
        /// </summary>
        /// <returns></returns>
        public bool ExistsByID(int rID)
        {
            bool rExists = false;
            try
            {
                SqlParameter[] parms = GetKeyParameter(rID);
                SqlDataReader reader = SQLHelper.ExecuteReader(DBConfig.ConnectionString, CommandType.Text, SQL_EXISTS_BY_ID, parms);
                // Any returned row means it exists; the columns are not read.
                if (reader.Read())
                {
                    rExists = true;
                }
                reader.Close();
                return rExists;
            }
            catch (Exception ex)
            {
                throw new Exception(CODE_PATH + "CustomerShop.ExistsByID(...):" + ex.Message);
            }
        }
        /// <summary>
        /// 存在检测-以Name检测
        /// </summary>
        /// <returns></returns>
        public bool ExistsByName(string shop_Name)
        {
            bool rExists = false;
            try
            {
                // The query has no Customer_ID condition, so a shop with this name under any
                // customer makes the result true.
                SqlParameter[] parms = new SqlParameter[]{   SQLHelper.MakeInParam("@Shop_Name",SqlDbType.VarChar,shop_Name)     
                                                            };

                SqlDataReader reader = SQLHelper.ExecuteReader(DBConfig.ConnectionString, CommandType.Text, SQL_EXISTS_BY_NAME, parms);
                if (reader.Read())
                {
                    rExists = true;
                }
                reader.Close();
                return rExists;
            }
            catch (Exception ex)
            {
                throw new Exception(CODE_PATH + "CustomerShop.ExistsByName(...):" + ex.Message);
            }
        }
        #endregion

        #region 读出
        /// <summary>
        /// 查找
        /// </summary>
        /// <returns></returns>
        public CustomerShopInfo GetEntity(int rID)
        {
            // Created before the query, so an unknown RID returns this empty entity, with RID 0
            // and empty strings from the getters, instead of null.
            CustomerShopInfo  entity = new CustomerShopInfo ();
            try
            {
                SqlParameter[] parms = GetKeyParameter(rID);
                SqlDataReader reader = SQLHelper.ExecuteReader(DBConfig.ConnectionString, CommandType.Text, SQL_GETENTITY, parms);
                // Only the first row is read; RID should match at most one row.
                if (reader.Read())
                {
                    // Convert.ToInt32 throws on a DBNull value, while ToString on DBNull gives an
                    // empty string for the text columns.
                    entity.RID = Convert.ToInt32(reader["RID"]);
                    entity.Customer_ID = Convert.ToInt32(reader["Customer_ID"]);
                    entity.Shop_Name = reader["Shop_Name"].ToString();
                    entity.Shop_Phone = reader["Shop_Phone"].ToString();
                    entity.Shop_Address = reader["Shop_Address"].ToString();
                }
                reader.Close();
                return entity;
            }
            catch (Exception ex)
            {
                throw new Exception(CODE_PATH + "CustomerShop.GetEntity(...):" + ex.Message);
            }
        }
        #endregion
        #region 读出(集合)
        /// <summary>
        /// 获取列表
        /// </summary>
        /// <returns></returns>
        public DataTable GetDataList(string sqlFilter, string orderBy)
        {

            sqlFilter = sqlFilter == null ? string.Empty : sqlFilter;
            
            // The upper-cased, trimmed copy is used only for the prefix checks; the original
            // sqlFilter text is what gets appended.
            string filter = sqlFilter.ToUpper().Trim();

            // Callers pass a bare condition, because the code adds the WHERE itself. For example,
            // with "Customer_ID=5" and "RID DESC" the command is "SELECT * FROM
            // va_YingsMember_CustomerShops WHERE 1=1 AND Customer_ID=5 ORDER BY RID DESC".
            if (filter.StartsWith("WHERE"))
            {
                throw new Exception("参数[sqlFilter]的值不能以\"where\"开头！");
            }
            if (filter.StartsWith("AND"))
            {
                throw new Exception("参数[sqlFilter]的值不能以\"and\"开头！");
            }

            string cmdText = SQL_GETLIST;
            if (!string.IsNullOrEmpty(sqlFilter))
            {
                cmdText += " WHERE 1=1 AND " + sqlFilter;
            }
            if (!string.IsNullOrEmpty(orderBy))
            {
                cmdText += " ORDER BY " + orderBy;

            }

            try
            {
                // parms is the instance field here. It is null on a fresh instance and holds the
                // entity parameters after an Insert or Update on the same instance.
                DataSet dataSet = SQLHelper.ExecuteDataset(DBConfig.ConnectionString, CommandType.Text, cmdText, parms);
                // Returns only the first result table.
                return dataSet.Tables[0];
            }
            catch (Exception ex)
            {
                throw new Exception(CODE_PATH + "CustomerShop.GetDataList(...):" + ex.Message);
            }


        }
        /// <summary>
        /// 获取列表,分页
        /// </summary>
        /// <returns></returns>
        public DataTable GetDataList(int currPage, int pageSize, string sqlFilter, string orderBy)
        {

            sqlFilter = sqlFilter == null ? string.Empty : sqlFilter;
            
            // The filter rules match the unpaged overload, but here the filter travels as a
            // procedure parameter instead of being appended to SQL text.
            string filter = sqlFilter.ToUpper().Trim();

            if (filter.StartsWith("WHERE"))
            {
                throw new Exception("参数[sqlFilter]的值不能以\"where\"开头！");
            }
            if (filter.StartsWith("AND"))
            {
                throw new Exception("参数[sqlFilter]的值不能以\"and\"开头！");
            }



            // The key column is fixed to RID and the table name to the shop table; page index and
            // size are passed through unchanged.
            SqlParameter[] parms = new SqlParameter[]{   
                                                          SQLHelper.MakeInParam("@TableName",SqlDbType.VarChar,"va_YingsMember_CustomerShops"),
                                                          SQLHelper.MakeInParam("@SqlFilter",SqlDbType.VarChar,sqlFilter),
                                                          SQLHelper.MakeInParam("@KeyFieldName",SqlDbType.VarChar,"RID"),
                                                          SQLHelper.MakeInParam("@OrderBy",SqlDbType.VarChar,orderBy),
                                                          SQLHelper.MakeInParam("@PageIndex",SqlDbType.Int,currPage),
                                                          SQLHelper.MakeInParam("@PageSize",SqlDbType.Int,pageSize)  
                                                     };
            try
            {
                // Uses the ConnectionString member instead of DBConfig.ConnectionString, which the
                // other methods use.
                DataSet dataSet = SQLHelper.ExecuteDataset(ConnectionString, CommandType.StoredProcedure, PRO_GETLIST, parms);
                return dataSet.Tables[0];
            }
            catch (Exception ex)
            {
                throw new Exception(CODE_PATH + "CustomerShop.GetDataList(...):" + ex.Message);
            }


        }

        /// <summary>
        /// 获取列表记录数
        /// </summary>
        /// <returns></returns>
        public int GetDataListCnt(string sqlFilter)
        {
            try
            {
                sqlFilter = sqlFilter == null ? string.Empty : sqlFilter;
                
                string filter = sqlFilter.ToUpper().Trim();

                // These checks sit inside the try, so their messages reach the caller with the
                // CODE_PATH prefix, unlike in the GetDataList overloads.
                if (filter.StartsWith("WHERE"))
                {
                    throw new Exception("参数[sqlFilter]的值不能以\"where\"开头！");
                }
                if (filter.StartsWith("AND"))
                {
                    throw new Exception("参数[sqlFilter]的值不能以\"and\"开头！");
                }

                if (!string.IsNullOrEmpty(sqlFilter))
                {
                    // Here the prefix is plain "WHERE " without "1=1 AND": "Customer_ID=5" gives
                    // "SELECT COUNT(*) FROM va_YingsMember_CustomerShops WHERE Customer_ID=5", and
                    // an empty filter leaves only a trailing space.
                    sqlFilter = "WHERE " + sqlFilter;
                }
                string cmdText = SQL_GETLIST_CNT + " " + sqlFilter;
                // COUNT(*) comes back from SQL Server as a boxed int, so the direct cast matches
                // it.
                return (int)SQLHelper.ExecuteScalar(ConnectionString, CommandType.Text, cmdText);
            }
            catch (Exception ex)
            {
                throw new Exception(CODE_PATH + "CustomerShop.GetDataListCnt(...):" + ex.Message);
            }

        }
        #endregion






        #region 私有方法

        /// <summary>
        /// 实体参数
        /// </summary>
        /// <param name="entity"></param>
        /// <returns></returns>
        private SqlParameter[] GetParameters(CustomerShopInfo entity)
        {
            // Shared by Insert and Update. The string properties return an empty string for null,
            // so the text parameters carry "" rather than a database NULL.
            SqlParameter[] parms = new SqlParameter[]{   SQLHelper.MakeInParam("@RID",SqlDbType.Int,entity.RID),
                                                         SQLHelper.MakeInParam("@Customer_ID",SqlDbType.Int,entity.Customer_ID),
                                                         SQLHelper.MakeInParam("@Shop_Name",SqlDbType.VarChar,entity.Shop_Name),
                                                         SQLHelper.MakeInParam("@Shop_Phone",SqlDbType.VarChar,entity.Shop_Phone),
                                                         SQLHelper.MakeInParam("@Shop_Address",SqlDbType.VarChar,entity.Shop_Address)
                                                        };
            return parms;

        }

        /// <summary>
        /// 单主键实体参数
        /// </summary>
        /// <param name="rID"></param>
        /// <returns></returns>
        private SqlParameter[] GetKeyParameter(int rID)
        {
            // A one-element array holding @RID, used by ExistsByID and GetEntity.
            SqlParameter[] parms = new SqlParameter[]{   SQLHelper.MakeInParam("@RID",SqlDbType.Int,rID)     
                                                     };
            return parms;

        }
        #endregion
    }
}

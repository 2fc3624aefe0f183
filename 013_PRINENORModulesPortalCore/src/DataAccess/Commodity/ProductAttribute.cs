/*
 * Reads and writes rows of the prefixed Products_Attributes table, where each row ties a product
 * id to an attribute id, a value id, the attribute name and the value text. Insert and
 * DeleteByProductID run on a SqlTransaction that the caller supplies, so the caller opens the
 * transaction and decides whether to commit or roll it back. The list and count methods open their
 * own connections through SQLHelper. They take a raw filter fragment without a leading WHERE or
 * AND, then either build text SQL or call the shared va_Pager201301 paging procedure.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using PRINENOR.Utils;
using PRINENOR.Modules.Portal.Core.Models;
using PRINENOR.Modules.Portal.Core.Config;
using PRINENOR.Modules.Portal.Core.Models.Commodity;

namespace PRINENOR.Modules.Portal.Core.DataAccess.Commodity
{
    /// <summary>
    /// Derives from DAOBase, which supplies the ConnectionString that the paged list and count
    /// queries use.
    /// </summary>
    public class ProductAttribute : DAOBase
    {
        #region 属性
        /// <summary>
        /// Prefix for the messages of rethrown exceptions: a failing Insert throws
        /// "DAL.ProductAttribute.ProductAttribute.Insert(...):" followed by the original message.
        /// Only that message survives, not the original exception object or its type.
        /// </summary>
        private const string CODE_PATH = "DAL.ProductAttribute.";
        /// <summary>
        /// Sql参数集合
        /// </summary>
        SqlParameter[] parms;
        /// <summary>
        /// 表前缀
        /// </summary>
        static string Tb_Prefix = DBConfig.Tb_Prefix;
        /// <summary>
        /// sql-添加属性
        /// </summary>
        string SQL_INSERT = "INSERT INTO " + Tb_Prefix + "Products_Attributes(Product_ID,Attribute_ID,Value_ID,Attribute_Name,Value_Text)" +
                            "VALUES(@Product_ID,@Attribute_ID,@Value_ID,@Attribute_Name,@Value_Text)";
        /// <summary>
        /// sql-删除
        /// </summary>
        string SQL_DELETE_BY_PRODUCTID = "DELETE FROM " + Tb_Prefix + "Products_Attributes WHERE Product_ID=@Product_ID";
        /// <summary>
        /// sql-查询列表
        /// </summary>
        string SQL_GETLIST = "SELECT * FROM " + Tb_Prefix + "Products_Attributes";
        /// <summary>
        /// sql-获取查询结果数量
        /// </summary>
        string SQL_GETLIST_CNT = "SELECT COUNT(*) FROM " + Tb_Prefix + "Products_Attributes";
        /// <summary>
        /// sp-分页获取数据列表
        /// </summary>
        string PRO_GETLIST = "va_Pager201301";
        #endregion

        #region methods
        #region 插入记录
        /// <summary>
        /// 插入一条记录
        /// </summary>
        /// <returns>Boolean</returns>
        public bool Insert(ProductAttributeInfo entity, SqlTransaction trans)
        {
            try
            {
                // Insert stores its parameters in the instance field parms, so that field holds
                // the set from the most recent insert.
                parms = GetParameters(entity);
                // Runs on the transaction's own connection, so the row becomes permanent only when
                // the caller commits the transaction.
                int i = SQLHelper.ExecuteNonQuery(trans, CommandType.Text, SQL_INSERT, parms);
                // A single-row INSERT reports 1 row affected, so true means the row was written.
                return i > 0 ? true : false;
            }
            catch (Exception ex)
            {
                throw new Exception(CODE_PATH + "ProductAttribute.Insert(...):" + ex.Message);
            }
        }
        #endregion
        #region 删除记录
        /// <summary>
        /// 删除指定编码的记录
        /// </summary>
        /// <returns>Boolean</returns>
        public bool DeleteByProductID(int product_ID, SqlTransaction trans)
        {
            try
            {
                // This local array shadows the parms field, which DeleteByProductID leaves
                // unchanged.
                SqlParameter[] parms = {
				                            SQLHelper.MakeInParam("@Product_ID",SqlDbType.Int,product_ID)
                                        };
                int i = SQLHelper.ExecuteNonQuery(trans, CommandType.Text, SQL_DELETE_BY_PRODUCTID, parms);
                // Removes every attribute row of the product in one statement: deleting product 7
                // with three rows returns true after all three are gone. False only means that the
                // product had no attribute rows.
                return i > 0 ? true : false;
            }
            catch (Exception ex)
            {
                throw new Exception(CODE_PATH + "ProductAttribute.DeleteByProductID(...):" + ex.Message);
            }
        }
        #endregion

        #region 返回列表
        /// <summary>
        /// 返回列表
        /// </summary>
        /// <returns></returns>
        public DataTable GetDataList(string sqlFilter, string orderBy)
        {
            // A null filter is treated as empty, and an empty filter later means no WHERE clause
            // is added.
            sqlFilter = sqlFilter == null ? string.Empty : sqlFilter;
            string tsql = sqlFilter.ToUpper().Trim();
            // The method adds "WHERE 1=1 AND" itself, so a filter that already begins with WHERE
            // or AND is refused here. The check ignores case and leading spaces.
            if (tsql.StartsWith("WHERE"))
            {
                // These checks sit outside the try, so their exceptions reach the caller without
                // the CODE_PATH prefix.
                throw new Exception("参数[sqlFilter]的值不能以\"where\"开头！");
            }
            if (tsql.StartsWith("AND"))
            {
                throw new Exception("参数[sqlFilter]的值不能以\"and\"开头！");
            }
            string realSQL = SQL_GETLIST;

            // Example: filter "Product_ID=5" with order "Attribute_ID" gives SELECT * FROM
            // <prefix>Products_Attributes WHERE 1=1 AND Product_ID=5 ORDER BY Attribute_ID.
            if (!string.IsNullOrEmpty(sqlFilter))
                realSQL += " WHERE 1=1 AND " + sqlFilter;
            if (!string.IsNullOrEmpty(orderBy))
                realSQL += " ORDER BY " + orderBy;

            try
            {
                DataSet tempDataSet = SQLHelper.ExecuteDataset(DBConfig.ConnectionString, CommandType.Text, realSQL);
                return tempDataSet.Tables[0];
            }
            catch (Exception ex)
            {
                throw new Exception(CODE_PATH + "ProductAttribute.GetDataList(...):" + ex.Message);
            }
        }

        /// <summary>
        /// Paged overload: it applies the same filter rules, but selection and paging run inside
        /// the va_Pager201301 stored procedure.
        /// </summary>
        public DataTable GetDataList(int currPage, int pageSize, string sqlFilter, string orderBy)
        {
            sqlFilter = sqlFilter == null ? string.Empty : sqlFilter;
            string tsql = sqlFilter.ToUpper().Trim();
            if (tsql.StartsWith("WHERE"))
            {
                throw new Exception("参数[sqlFilter]的值不能以\"where\"开头！");
            }
            if (tsql.StartsWith("AND"))
            {
                throw new Exception("参数[sqlFilter]的值不能以\"and\"开头！");
            }
            // The procedure receives the table name, the bare filter, Value_ID as its key field,
            // the sort, the page index and the page size. How it numbers pages and combines the
            // filter is decided inside the procedure.
            SqlParameter[] parms = {
				                        SQLHelper.MakeInParam("@TableName",SqlDbType.VarChar,Tb_Prefix + "Products_Attributes"),
				                        SQLHelper.MakeInParam("@SqlFilter",SqlDbType.VarChar,sqlFilter),
				                        SQLHelper.MakeInParam("@KeyFieldName",SqlDbType.VarChar,"Value_ID"),
				                        SQLHelper.MakeInParam("@OrderBy",SqlDbType.VarChar,orderBy),
				                        SQLHelper.MakeInParam("@PageIndex",SqlDbType.Int,currPage),
				                        SQLHelper.MakeInParam("@PageSize",SqlDbType.Int,pageSize)
			                        };

            try
            {
                // Uses the inherited ConnectionString, not the DBConfig.ConnectionString that the
                // unpaged overload uses.
                DataSet tempDataSet = SQLHelper.ExecuteDataset(ConnectionString, CommandType.StoredProcedure, PRO_GETLIST, parms);
                return tempDataSet.Tables[0];
            }
            catch (Exception ex)
            {
                throw new Exception(CODE_PATH + "ProductAttribute.GetDataList(...):" + ex.Message);
            }
        }
        #endregion
        #region 获取列表总数
        /// <summary>
        /// 获取列表总数
        /// </summary>
        /// <param name="sqlFilter"></param>
        /// <returns></returns>
        public int GetDataListCnt(string sqlFilter)
        {
            try
            {
                // Unlike GetDataList, these filter checks sit inside the try, so their exceptions
                // are rethrown with the CODE_PATH prefix.
                sqlFilter = sqlFilter == null ? string.Empty : sqlFilter;
                string tsql = sqlFilter.ToUpper().Trim();
                if (tsql.StartsWith("WHERE"))
                {
                    throw new Exception("参数[sqlFilter]的值不能以\"where\"开头！");
                }
                if (tsql.StartsWith("AND"))
                {
                    throw new Exception("参数[sqlFilter]的值不能以\"and\"开头！");
                }
                // The count query adds a plain WHERE without 1=1: filter "Attribute_ID=3" gives
                // SELECT COUNT(*) FROM <prefix>Products_Attributes WHERE Attribute_ID=3. An empty
                // filter leaves only a trailing space and counts all rows.
                if (!string.IsNullOrEmpty(sqlFilter))
                    sqlFilter = "WHERE " + sqlFilter;
                string realSQL = SQL_GETLIST_CNT + " " + sqlFilter;

                // COUNT(*) returns an int in SQL Server, so the unboxing cast matches the scalar's
                // type.
                return (int)SQLHelper.ExecuteScalar(ConnectionString, CommandType.Text, realSQL);
            }
            catch (Exception ex)
            {
                throw new Exception(CODE_PATH + "ProductAttribute.GetDataListCnt(...):" + ex.Message);
            }
        }
        #endregion
        #region 获取参数
        /// <summary>
        /// 获取实体的参数集合
        /// </summary>
        /// <param name="entity"></param>
        private SqlParameter[] GetParameters(ProductAttributeInfo entity)
        {
            // These parameter names must match the placeholders in SQL_INSERT. The two text values
            // are sent as VarChar.
            SqlParameter[] parms = {
				                    SQLHelper.MakeInParam("@Product_ID",SqlDbType.Int,entity.Product_ID),
				                SQLHelper.MakeInParam("@Attribute_ID",SqlDbType.Int,entity.Attribute_ID),
				                    SQLHelper.MakeInParam("@Value_ID",SqlDbType.Int,entity.Value_ID),
				                    SQLHelper.MakeInParam("@Attribute_Name",SqlDbType.VarChar,entity.Attribute_Name),
				                    SQLHelper.MakeInParam("@Value_Text",SqlDbType.VarChar,entity.Value_Text)
			                    };
            return parms;
        }

        /// <summary>
        /// Builds the three-part key of product id, attribute id and value id as Int parameters.
        /// </summary>
        private SqlParameter[] GetKeyParameter(int product_ID, int attribute_ID, int value_ID)
        {
            SqlParameter[] parms = {
				                    SQLHelper.MakeInParam("@Product_ID",SqlDbType.Int,product_ID),
				                    SQLHelper.MakeInParam("@Attribute_ID",SqlDbType.Int,attribute_ID),
				                    SQLHelper.MakeInParam("@Value_ID",SqlDbType.Int,value_ID)
			                    };
            return parms;
        }

        #endregion
        #endregion
    }
}

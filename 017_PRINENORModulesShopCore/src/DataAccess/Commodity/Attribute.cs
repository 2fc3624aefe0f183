/*
 * Reads and writes rows of the prefixed Attributes table through the SQLHelper utility, mapping
 * them to and from AttributeInfo. Insert, Update and Delete run inside a transaction the caller
 * supplies. Existence checks, single-row loads and list queries open their own connection from a
 * connection string instead. Writes share GetParameters and key lookups share GetKeyParameter, so
 * the parameter names there must stay in step with the SQL text fields. The list, paging and count
 * methods reject a filter that starts with WHERE or AND, because they add their own WHERE clause
 * or hand it to a procedure.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using PRINENOR.Utils;
using PRINENOR.Modules.Shop.Core.Config;
using PRINENOR.Modules.Shop.Core.Models.Commodity;

namespace PRINENOR.Modules.Shop.Core.DataAccess.Commodity {
    /// <summary>
    /// 商品属性 —— DAL.Attribute。
    /// </summary>
    public class Attribute : DAOBase {
        /// <summary>
        /// Prefix for rethrown error messages; with the method text added, a failed insert reports
        /// "DAL.Attribute.Attribute.Insert(...):" followed by the original message.
        /// </summary>
        private const string CODE_PATH = "DAL.Attribute.";
        /// <summary>
        /// Static and read from DBConfig once; the instance SQL fields below are concatenated from
        /// it, so a prefix "shop_" makes every statement target shop_Attributes.
        /// </summary>
        private static string Tb_Prefix = DBConfig.Tb_Prefix;
        /// <summary>
        /// Column order and placeholder names must match the six parameters built in GetParameters;
        /// the Attribute_ID value comes from the entity, not from the database.
        /// </summary>
        private string SQL_INSERT = "INSERT INTO " + Tb_Prefix + "Attributes(Attribute_ID,ProductType_ID,Attribute_Name,Order_Index,UsageMode,Value_Type)VALUES(@Attribute_ID,@ProductType_ID,@Attribute_Name,@Order_Index,@UsageMode,@Value_Type)";
        private string SQL_DELETE = "DELETE FROM " + Tb_Prefix + "Attributes WHERE Attribute_ID=@Attribute_ID";
        /// <summary>
        /// Attribute_ID is both set and matched with the same parameter, so an update never changes
        /// the key; only the other five columns take new values.
        /// </summary>
        private string SQL_UPDATE = "UPDATE " + Tb_Prefix + "Attributes SET Attribute_ID=@Attribute_ID,ProductType_ID=@ProductType_ID,Attribute_Name=@Attribute_Name,Order_Index=@Order_Index,UsageMode=@UsageMode,Value_Type=@Value_Type WHERE Attribute_ID=@Attribute_ID";
        private string SQL_GETENTITY = "SELECT * FROM " + Tb_Prefix + "Attributes WHERE Attribute_ID=@Attribute_ID";
        /// <summary>
        /// Same text as SQL_GETENTITY; ExistsByID only checks whether the reader yields a first
        /// row, so the selected columns are never read.
        /// </summary>
        private string SQL_EXISTS_BY_ID = "SELECT * FROM " + Tb_Prefix + "Attributes WHERE Attribute_ID=@Attribute_ID";
        private string SQL_EXISTS_BY_NAME = "SELECT * FROM " + Tb_Prefix + "Attributes WHERE Attribute_Name=@Attribute_Name";
        private string SQL_GETLIST = "SELECT * FROM " + Tb_Prefix + "Attributes";
        private string SQL_GETLIST_CNT = "SELECT COUNT(*) FROM " + Tb_Prefix + "Attributes";
        /// <summary>
        /// Name of the stored procedure that does the paging for the four-argument GetDataList.
        /// </summary>
        private string PRO_GETLIST = "va_Pager201301";
        /// <summary>
        /// Overwritten by each Insert and Update call with that entity's parameters; the other
        /// methods build local arrays and leave this field untouched.
        /// </summary>
        private SqlParameter[] parms;

        /// <summary>
        /// 插入商品属性。
        /// </summary>
        /// <param name="entity">要添加的商品属性实体。</param>
        /// <returns>若成功则返回true，失败则返回false。</returns>
        public bool Insert(AttributeInfo entity, SqlTransaction trans) {
            // Runs on the caller's transaction, so committing, rolling back and closing its
            // connection stay with the caller; true means at least one row was inserted.
            try {
                parms = GetParameters(entity);

                int cnt = SQLHelper.ExecuteNonQuery(trans,
                    CommandType.Text, SQL_INSERT, parms);

                return cnt > 0 ? true : false;
            } catch (Exception ex) {
                // The new Exception carries only the prefixed message text; the original exception
                // object is not attached to it.
                throw new Exception(CODE_PATH + "Attribute.Insert(...):" + ex.Message);
            }
        }

        /// <summary>
        /// 根据ID删除商品属性。
        /// </summary>
        /// <param name="attribute_ID">要删除的商品属性ID。</param>
        /// <returns>若成功则返回true，失败则返回false。</returns>
        public bool Delete(int attribute_ID, SqlTransaction trans) {
            try {
                SqlParameter[] parms = GetKeyParameter(attribute_ID);

                // Zero affected rows, for an ID not in the table, maps to false rather than an
                // exception.
                int cnt = SQLHelper.ExecuteNonQuery(trans, CommandType.Text, SQL_DELETE, parms);
                return cnt > 0 ? true : false;
            } catch (Exception ex) {
                throw new Exception(CODE_PATH + "Attribute.Delete(...):" + ex.Message);
            }
        }

        /// <summary>
        /// 更新商品属性。
        /// </summary>
        /// <param name="entity">要更新的商品属性实体。</param>
        /// <returns>若成功则返回true，失败则返回false。</returns>
        public bool Update(AttributeInfo entity, SqlTransaction trans) {
            try {
                parms = GetParameters(entity);

                // cnt counts the rows matched by Attribute_ID, so an entity whose ID is absent
                // yields false and changes nothing.
                int cnt = SQLHelper.ExecuteNonQuery(trans, CommandType.Text, SQL_UPDATE, parms);
                return cnt > 0 ? true : false;
            } catch (Exception ex) {
                throw new Exception(CODE_PATH + "Attribute.Update(...):" + ex.Message);
            }
        }

        /// <summary>
        /// 判断指定ID的商品属性是否存在。
        /// </summary>
        /// <param name="attribute_ID">要判断的商品属性ID。</param>
        /// <returns>存在则返回true，不存在则返回false。</returns>
        public bool ExistsByID(int attribute_ID) {
            bool flag = false;

            try {
                SqlParameter[] parms = GetKeyParameter(attribute_ID);
                // The helper opens a connection on DBConfig.ConnectionString; reading one row is
                // enough to answer, and the reader is closed before returning.
                SqlDataReader dr = SQLHelper.ExecuteReader(DBConfig.ConnectionString,
                    CommandType.Text, SQL_EXISTS_BY_ID, parms);

                if(dr.Read()) {
                    flag = true;
                }
                dr.Close();

                return flag;
            } catch(Exception ex) {
                throw new Exception(CODE_PATH + "Attribute.ExistsByID(...):" + ex.Message);
            }
        }

        /// <summary>
        /// 判断指定名称的商品属性是否存在。
        /// </summary>
        /// <param name="attribute_Name">要判断的商品属性名称。</param>
        /// <returns>存在则返回true，不存在则返回false。</returns>
        public bool ExistsByName(string attribute_Name) {
            bool flag = false;

            try {
                // The name is bound as a VarChar parameter and compared with SQL equality, so true
                // means at least one row has this name under the column's collation.
                SqlParameter[] parms = new SqlParameter[] { 
                    SQLHelper.MakeInParam("@Attribute_Name", SqlDbType.VarChar, attribute_Name)
                };
                SqlDataReader dr = SQLHelper.ExecuteReader(DBConfig.ConnectionString, CommandType.Text, 
                    SQL_EXISTS_BY_NAME, parms);

                if(dr.Read()) {
                    flag = true;
                }
                dr.Close();

                return flag;
            } catch(Exception ex) {
                throw new Exception(CODE_PATH + "Attribute.ExistsByName(...):" + ex.Message);
            }
        }

        /// <summary>
        /// 单表查询 - 按ID查询。
        /// </summary>
        /// <param name="attribute_ID">商品属性ID。</param>
        /// <returns>返回商品属性实体。</returns>
        public AttributeInfo GetEntity(int attribute_ID) {
            // Created before the query, so when no row matches the caller receives this unfilled
            // entity rather than null.
            AttributeInfo entity = new AttributeInfo();

            try {
                SqlParameter[] parms = GetKeyParameter(attribute_ID);
                SqlDataReader dr = SQLHelper.ExecuteReader(DBConfig.ConnectionString,
                    CommandType.Text, SQL_GETENTITY, parms);

                if(dr.Read()) {
                    // Convert.ToInt32 throws on a database NULL, which surfaces as the wrapped
                    // exception; the string columns instead become empty text through DBNull's
                    // ToString.
                    entity.Attribute_ID = Convert.ToInt32(dr["Attribute_ID"]);

                    entity.ProductType_ID = Convert.ToInt32(dr["ProductType_ID"]);

                    entity.Attribute_Name = dr["Attribute_Name"].ToString();

                    entity.Order_Index = Convert.ToInt32(dr["Order_Index"]);

                    entity.UsageMode = dr["UsageMode"].ToString();

                    entity.Value_Type = dr["Value_Type"].ToString();

                }
                dr.Close();

                return entity;
            } catch (Exception ex) {
                throw new Exception(CODE_PATH + "Attribute.GetEntity(...):" + ex.Message);
            }
        }

        /// <summary>
        /// 获取商品属性集合（返回：DataTable）。
        /// </summary>  
        /// <returns>返回DataTable表。</returns>
        public DataTable GetDataList(string sqlFilter, string orderBy) {
            // A null filter is treated as empty so the uppercase and trim checks below cannot fail
            // on null.
            sqlFilter = (sqlFilter == null) ? string.Empty : sqlFilter;
            string strWhere_UT = sqlFilter.ToUpper().Trim();
            // The check runs on a trimmed uppercase copy, so "  where X=1" and "And X=1" are both
            // rejected; these throws come before the try and reach the caller without the
            // CODE_PATH prefix.
            if (strWhere_UT.StartsWith("WHERE")) {
                throw new Exception("参数[sqlFilter]的值不能以\"where\"开头！");
            }
            if (strWhere_UT.StartsWith("AND")) {
                throw new Exception("参数[sqlFilter]的值不能以\"and\"开头！");
            }

            string sqlSentence = SQL_GETLIST;
            if (!string.IsNullOrEmpty(sqlFilter)) {
                // For filter "ProductType_ID=3" and orderBy "Order_Index" the statement becomes
                // "SELECT * FROM <prefix>Attributes WHERE 1=1 AND ProductType_ID=3 ORDER BY
                // Order_Index".
                sqlSentence = sqlSentence + " WHERE 1=1 AND " + sqlFilter;
            }
            if (!string.IsNullOrEmpty(orderBy)) {
                sqlSentence = sqlSentence + " ORDER BY " + orderBy;
            }
            try {
                DataSet ds = SQLHelper.ExecuteDataset(DBConfig.ConnectionString,
                    CommandType.Text, sqlSentence);

                // Only the first table of the DataSet is returned.
                return ds.Tables[0];
            } catch (Exception ex) {
                throw new Exception(CODE_PATH + "Attribute.GetDataList(...):" + ex.Message);
            }
        }

        /// <summary>
        /// 获取商品属性分页。（通过存储过程实现。）
        /// </summary>
        /// <param name="currPage">当前页码。</param>
        /// <param name="pageSize">每页显示条数。</param>
        /// <param name="sqlFilter">查询条件。</param>
        /// <param name="orderBy">排序字段和规则。例如："ID DESC"表示按ID降序排序。</param>
        /// <returns>返回数据表DataTable。</returns>
        public DataTable GetDataList(int currPage, int pageSize, string sqlFilter, string orderBy) {
            sqlFilter = (sqlFilter == null) ? string.Empty : sqlFilter;
            string strWhere_UT = sqlFilter.ToUpper().Trim();
            if (strWhere_UT.StartsWith("WHERE")) {
                throw new Exception("参数[sqlFilter]的值不能以\"where\"开头！");
            }
            if (strWhere_UT.StartsWith("AND")) {
                throw new Exception("参数[sqlFilter]的值不能以\"and\"开头！");
            }
            // The procedure receives the filter text along with the table name and key column
            // Attribute_ID, so it, not this method, builds the WHERE clause and selects the page;
            // currPage and pageSize pass through unchanged.
            SqlParameter[] parms = new SqlParameter[]{
                SQLHelper.MakeInParam("@TableName", SqlDbType.VarChar, Tb_Prefix + "Attributes"),
                SQLHelper.MakeInParam("@SqlFilter", SqlDbType.VarChar, sqlFilter),
                SQLHelper.MakeInParam("@KeyFieldName", SqlDbType.VarChar, "Attribute_ID"),
                SQLHelper.MakeInParam("@OrderBy", SqlDbType.VarChar, orderBy),
                SQLHelper.MakeInParam("@PageIndex", SqlDbType.Int, currPage),
                SQLHelper.MakeInParam("@PageSize", SqlDbType.Int, pageSize),
            };
            try {
                // Uses the unqualified ConnectionString member, while the single-row and list
                // reads use DBConfig.ConnectionString.
                DataSet ds = SQLHelper.ExecuteDataset(ConnectionString,
                    CommandType.StoredProcedure, PRO_GETLIST, parms);
                return ds.Tables[0];
            } catch (Exception ex) {
                throw new Exception(CODE_PATH + "Attribute.GetDataList(...):" + ex.Message);
            }
        }

        /// <summary>
        /// 获取商品属性集合的数据条数。
        /// </summary>
        /// <param name="sqlFilter">查询条件。</param>
        /// <returns>返回商品属性集合的数据条数。</returns>
        public int GetDataListCnt(string sqlFilter) {
            try {
                sqlFilter = (sqlFilter == null) ? string.Empty : sqlFilter;
                // Here the prefix checks sit inside the try, so a rejected filter is rethrown with
                // the CODE_PATH and method prefix, unlike in both GetDataList methods.
                string strWhere_UT = sqlFilter.ToUpper().Trim();
                if (strWhere_UT.StartsWith("WHERE")) {
                    throw new Exception("参数[sqlFilter]的值不能以\"where\"开头！");
                }
                if (strWhere_UT.StartsWith("AND")) {
                    throw new Exception("参数[sqlFilter]的值不能以\"and\"开头！");
                }
                if (!string.IsNullOrEmpty(sqlFilter)) {
                    sqlFilter = "WHERE " + sqlFilter;
                }

                // With filter "Value_Type='x'" the statement is "SELECT COUNT(*) FROM
                // <prefix>Attributes WHERE Value_Type='x'"; with an empty filter it counts every
                // row.
                string sqlSentence = SQL_GETLIST_CNT + " " + sqlFilter;
                // SQL Server types COUNT(*) as int, so the cast unboxes the scalar directly.
                return (int)SQLHelper.ExecuteScalar(ConnectionString, CommandType.Text, sqlSentence);
            } catch (Exception ex) {
                throw new Exception(CODE_PATH + "Attribute.GetDataListCnt(...):" + ex.Message);
            }
        }

        /// <summary>
        /// Builds the six parameters shared by SQL_INSERT and SQL_UPDATE; names and types must
        /// match the placeholders in both, with string properties sent as VarChar.
        /// </summary>
        private SqlParameter[] GetParameters(AttributeInfo entity) {
            SqlParameter[] parms = new SqlParameter[] { 
                SQLHelper.MakeInParam("@Attribute_ID", SqlDbType.Int, entity.Attribute_ID),
                SQLHelper.MakeInParam("@ProductType_ID", SqlDbType.Int, entity.ProductType_ID),
                SQLHelper.MakeInParam("@Attribute_Name", SqlDbType.VarChar, entity.Attribute_Name),
                SQLHelper.MakeInParam("@Order_Index", SqlDbType.Int, entity.Order_Index),
                SQLHelper.MakeInParam("@UsageMode", SqlDbType.VarChar, entity.UsageMode),
                SQLHelper.MakeInParam("@Value_Type", SqlDbType.VarChar, entity.Value_Type)
            };
            return parms;
        }

        private SqlParameter[] GetKeyParameter(int attribute_ID) {
            SqlParameter[] parms = new SqlParameter[] { 
                SQLHelper.MakeInParam("@Attribute_ID", SqlDbType.Int, attribute_ID)
            };
            return parms;
        }
    }
}

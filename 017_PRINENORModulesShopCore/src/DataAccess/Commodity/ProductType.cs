/*
 * Reads and writes rows of the prefixed ProductTypes table through SQLHelper, mapping them to and
 * from ProductTypeInfo. Each insert, update and delete runs as its own command on a connection
 * opened from DBConfig.ConnectionString, not on a caller's transaction. Existence checks and
 * GetEntity read at most one row. The filtered list, paged list and count methods share a guard
 * that rejects filters starting with WHERE or AND. GetParameters and GetKeyParameter supply the
 * placeholders the SQL fields expect. Failures inside each try are rethrown as a plain Exception
 * whose message starts with CODE_PATH and the method name.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using PRINENOR.Utils;
using PRINENOR.Modules.Shop.Core.Config;
using PRINENOR.Modules.Shop.Core.Models.Commodity;

namespace PRINENOR.Modules.Shop.Core.DataAccess.Commodity {
    /// <summary>
    /// 商品类型 —— DAL.ProductType。
    /// </summary>
    public class ProductType : DAOBase {
        /// <summary>
        /// Error-message prefix; a failed delete reports "DAL.ProductType.ProductType.Delete(...):"
        /// followed by the original message.
        /// </summary>
        private const string CODE_PATH = "DAL.ProductType.";
        /// <summary>
        /// Static and read from DBConfig once; every SQL field below embeds it, so all statements
        /// target the same prefixed ProductTypes table.
        /// </summary>
        private static string Tb_Prefix = DBConfig.Tb_Prefix;
        /// <summary>
        /// Five columns in the order GetParameters supplies them; the Type_ID value comes from the
        /// entity.
        /// </summary>
        private string SQL_INSERT = "INSERT INTO " + Tb_Prefix + "ProductTypes(Type_ID,Type_Name,Input_Code,Order_Index,Status)VALUES(@Type_ID,@Type_Name,@Input_Code,@Order_Index,@Status)";
        private string SQL_DELETE = "DELETE FROM " + Tb_Prefix + "ProductTypes WHERE Type_ID=@Type_ID";
        /// <summary>
        /// Type_ID appears in SET and WHERE with the same value, so an update can only rewrite the
        /// name, input code, order index and status of an existing row.
        /// </summary>
        private string SQL_UPDATE = "UPDATE " + Tb_Prefix + "ProductTypes SET Type_ID=@Type_ID,Type_Name=@Type_Name,Input_Code=@Input_Code,Order_Index=@Order_Index,Status=@Status WHERE Type_ID=@Type_ID";
        private string SQL_GETENTITY = "SELECT * FROM " + Tb_Prefix + "ProductTypes WHERE Type_ID=@Type_ID";
        /// <summary>
        /// Duplicates SQL_GETENTITY; only the presence of a first row is used.
        /// </summary>
        private string SQL_EXISTS_BY_ID = "SELECT * FROM " + Tb_Prefix + "ProductTypes WHERE Type_ID=@Type_ID";
        private string SQL_EXISTS_BY_NAME = "SELECT * FROM " + Tb_Prefix + "ProductTypes WHERE Type_Name=@Type_Name";
        private string SQL_GETLIST = "SELECT * FROM " + Tb_Prefix + "ProductTypes";
        private string SQL_GETLIST_CNT = "SELECT COUNT(*) FROM " + Tb_Prefix + "ProductTypes";
        /// <summary>
        /// The same paging procedure name the Attribute class uses, here called with the
        /// ProductTypes table and the Type_ID key.
        /// </summary>
        private string PRO_GETLIST = "va_Pager201301";
        /// <summary>
        /// Assigned by Insert and Update only; the other methods use local arrays.
        /// </summary>
        private SqlParameter[] parms;

        /// <summary>
        /// 插入商品类型。
        /// </summary>
        /// <param name="entity">要添加的商品类型实体。</param>
        /// <returns>若成功则返回true，失败则返回false。</returns>
        public bool Insert(ProductTypeInfo entity) {
            // No transaction is taken here; the helper runs the statement on its own connection
            // from DBConfig.ConnectionString, and true means a row was added.
            try {
                parms = GetParameters(entity);

                int cnt = SQLHelper.ExecuteNonQuery(DBConfig.ConnectionString,
                    CommandType.Text, SQL_INSERT, parms);

                return cnt > 0 ? true : false;
            } catch (Exception ex) {
                throw new Exception(CODE_PATH + "ProductType.Insert(...):" + ex.Message);
            }
        }

        /// <summary>
        /// 根据ID删除商品类型。
        /// </summary>
        /// <param name="type_ID">要删除的商品类型ID。</param>
        /// <returns>若成功则返回true，失败则返回false。</returns>
        public bool Delete(int type_ID) {
            // Zero affected rows, for an ID that does not exist, returns false instead of
            // throwing.
            try {
                SqlParameter[] parms = GetKeyParameter(type_ID);

                int cnt = SQLHelper.ExecuteNonQuery(DBConfig.ConnectionString,
                    CommandType.Text, SQL_DELETE, parms);

                return cnt > 0 ? true : false;
            } catch (Exception ex) {
                throw new Exception(CODE_PATH + "ProductType.Delete(...):" + ex.Message);
            }
        }

        /// <summary>
        /// 更新商品类型。
        /// </summary>
        /// <param name="entity">要更新的商品类型实体。</param>
        /// <returns>若成功则返回true，失败则返回false。</returns>
        public bool Update(ProductTypeInfo entity) {
            try {
                parms = GetParameters(entity);

                // The entity's Type_ID is the match key, so an ID with no row gives false and
                // nothing is written.
                int cnt = SQLHelper.ExecuteNonQuery(DBConfig.ConnectionString,
                    CommandType.Text, SQL_UPDATE, parms);

                return cnt > 0 ? true : false;
            } catch (Exception ex) {
                throw new Exception(CODE_PATH + "ProductType.Update(...):" + ex.Message);
            }
        }

        /// <summary>
        /// 判断指定ID的商品类型是否存在。
        /// </summary>
        /// <param name="type_ID">要判断的商品类型ID。</param>
        /// <returns>存在则返回true，不存在则返回false。</returns>
        public bool ExistsByID(int type_ID) {
            bool flag = false;

            try {
                SqlParameter[] parms = GetKeyParameter(type_ID);
                // Reads at most one row to decide, then closes the reader; several matches still
                // give true.
                SqlDataReader dr = SQLHelper.ExecuteReader(DBConfig.ConnectionString,
                    CommandType.Text, SQL_EXISTS_BY_ID, parms);

                if(dr.Read()) {
                    flag = true;
                }
                dr.Close();

                return flag;
            } catch(Exception ex) {
                throw new Exception(CODE_PATH + "ProductType.ExistsByID(...):" + ex.Message);
            }
        }

        /// <summary>
        /// 判断指定名称的商品类型是否存在。
        /// </summary>
        /// <param name="type_Name">要判断的商品类型名称。</param>
        /// <returns>存在则返回true，不存在则返回false。</returns>
        public bool ExistsByName(string type_Name) {
            bool flag = false;

            try {
                // Type_Name is bound as a VarChar parameter, so the comparison follows the
                // database's equality and collation for that column.
                SqlParameter[] parms = new SqlParameter[] { 
                    SQLHelper.MakeInParam("@Type_Name", SqlDbType.VarChar, type_Name)
                };
                SqlDataReader dr = SQLHelper.ExecuteReader(DBConfig.ConnectionString, CommandType.Text, 
                    SQL_EXISTS_BY_NAME, parms);

                if(dr.Read()) {
                    flag = true;
                }
                dr.Close();

                return flag;
            } catch(Exception ex) {
                throw new Exception(CODE_PATH + "ProductType.ExistsByName(...):" + ex.Message);
            }
        }

        /// <summary>
        /// 单表查询 - 按ID查询。
        /// </summary>
        /// <param name="type_ID">商品类型ID。</param>
        /// <returns>返回商品类型实体。</returns>
        public ProductTypeInfo GetEntity(int type_ID) {
            // When no row matches, this newly constructed entity is returned unfilled; callers
            // must inspect its fields rather than test for null.
            ProductTypeInfo entity = new ProductTypeInfo();

            try {
                SqlParameter[] parms = GetKeyParameter(type_ID);
                SqlDataReader dr = SQLHelper.ExecuteReader(DBConfig.ConnectionString,
                    CommandType.Text, SQL_GETENTITY, parms);

                if(dr.Read()) {
                    // Integer columns go through Convert.ToInt32, which throws on NULL and is
                    // wrapped below; Type_Name, Input_Code and Status are read as text, with NULL
                    // becoming an empty string.
                    entity.Type_ID = Convert.ToInt32(dr["Type_ID"]);

                    entity.Type_Name = dr["Type_Name"].ToString();

                    entity.Input_Code = dr["Input_Code"].ToString();

                    entity.Order_Index = Convert.ToInt32(dr["Order_Index"]);

                    entity.Status = dr["Status"].ToString();

                }
                dr.Close();

                return entity;
            } catch (Exception ex) {
                throw new Exception(CODE_PATH + "ProductType.GetEntity(...):" + ex.Message);
            }
        }

        /// <summary>
        /// 获取商品类型集合（返回：DataTable）。
        /// </summary>  
        /// <returns>返回DataTable表。</returns>
        public DataTable GetDataList(string sqlFilter, string orderBy) {
            // Null becomes empty so the following checks and the IsNullOrEmpty test treat both
            // alike.
            sqlFilter = (sqlFilter == null) ? string.Empty : sqlFilter;
            string strWhere_UT = sqlFilter.ToUpper().Trim();
            // These throws come before the try, so the caller gets the bare message without the
            // CODE_PATH prefix; "  WHERE Status='1'" fails here after trimming and uppercasing.
            if (strWhere_UT.StartsWith("WHERE")) {
                throw new Exception("参数[sqlFilter]的值不能以\"where\"开头！");
            }
            if (strWhere_UT.StartsWith("AND")) {
                throw new Exception("参数[sqlFilter]的值不能以\"and\"开头！");
            }

            string sqlSentence = SQL_GETLIST;
            if (!string.IsNullOrEmpty(sqlFilter)) {
                // "1=1 AND " lets the filter be joined directly: filter "Status='1'" with orderBy
                // "Order_Index DESC" yields "SELECT * FROM <prefix>ProductTypes WHERE 1=1 AND
                // Status='1' ORDER BY Order_Index DESC".
                sqlSentence = sqlSentence + " WHERE 1=1 AND " + sqlFilter;
            }
            if (!string.IsNullOrEmpty(orderBy)) {
                sqlSentence = sqlSentence + " ORDER BY " + orderBy;
            }
            try {
                DataSet ds = SQLHelper.ExecuteDataset(DBConfig.ConnectionString,
                    CommandType.Text, sqlSentence);

                // Returns only the first table of the DataSet.
                return ds.Tables[0];
            } catch (Exception ex) {
                throw new Exception(CODE_PATH + "ProductType.GetDataList(...):" + ex.Message);
            }
        }

        /// <summary>
        /// 获取商品类型分页。（通过存储过程实现。）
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
            // The procedure receives the table name, filter, key column Type_ID, ordering and page
            // values, and does the paging itself; a null filter arrives as an empty string.
            SqlParameter[] parms = new SqlParameter[]{
                SQLHelper.MakeInParam("@TableName", SqlDbType.VarChar, Tb_Prefix + "ProductTypes"),
                SQLHelper.MakeInParam("@SqlFilter", SqlDbType.VarChar, sqlFilter),
                SQLHelper.MakeInParam("@KeyFieldName", SqlDbType.VarChar, "Type_ID"),
                SQLHelper.MakeInParam("@OrderBy", SqlDbType.VarChar, orderBy),
                SQLHelper.MakeInParam("@PageIndex", SqlDbType.Int, currPage),
                SQLHelper.MakeInParam("@PageSize", SqlDbType.Int, pageSize),
            };
            try {
                // Uses the unqualified ConnectionString, not DBConfig.ConnectionString as the
                // single-row and list queries do.
                DataSet ds = SQLHelper.ExecuteDataset(ConnectionString,
                    CommandType.StoredProcedure, PRO_GETLIST, parms);
                return ds.Tables[0];
            } catch (Exception ex) {
                throw new Exception(CODE_PATH + "ProductType.GetDataList(...):" + ex.Message);
            }
        }

        /// <summary>
        /// 获取商品类型集合的数据条数。
        /// </summary>
        /// <param name="sqlFilter">查询条件。</param>
        /// <returns>返回商品类型集合的数据条数。</returns>
        public int GetDataListCnt(string sqlFilter) {
            try {
                // The null and prefix checks sit inside the try, so a rejected filter comes back
                // with "DAL.ProductType.ProductType.GetDataListCnt(...):" in front.
                sqlFilter = (sqlFilter == null) ? string.Empty : sqlFilter;
                string strWhere_UT = sqlFilter.ToUpper().Trim();
                if (strWhere_UT.StartsWith("WHERE")) {
                    throw new Exception("参数[sqlFilter]的值不能以\"where\"开头！");
                }
                if (strWhere_UT.StartsWith("AND")) {
                    throw new Exception("参数[sqlFilter]的值不能以\"and\"开头！");
                }
                if (!string.IsNullOrEmpty(sqlFilter)) {
                    // Only a non-empty filter gets "WHERE ": "Status='1'" gives "SELECT COUNT(*)
                    // FROM <prefix>ProductTypes WHERE Status='1'", while an empty one leaves a
                    // trailing space and counts all rows.
                    sqlFilter = "WHERE " + sqlFilter;
                }

                string sqlSentence = SQL_GETLIST_CNT + " " + sqlFilter;
                // ExecuteScalar returns the single COUNT(*) value, which SQL Server types as int,
                // so the cast unboxes directly.
                return (int)SQLHelper.ExecuteScalar(ConnectionString, CommandType.Text, sqlSentence);
            } catch (Exception ex) {
                throw new Exception(CODE_PATH + "ProductType.GetDataListCnt(...):" + ex.Message);
            }
        }

        /// <summary>
        /// Supplies the five parameters for both SQL_INSERT and SQL_UPDATE; renaming a placeholder
        /// in either statement requires the same change here.
        /// </summary>
        private SqlParameter[] GetParameters(ProductTypeInfo entity) {
            SqlParameter[] parms = new SqlParameter[] { 
                SQLHelper.MakeInParam("@Type_ID", SqlDbType.Int, entity.Type_ID),
                SQLHelper.MakeInParam("@Type_Name", SqlDbType.VarChar, entity.Type_Name),
                SQLHelper.MakeInParam("@Input_Code", SqlDbType.VarChar, entity.Input_Code),
                SQLHelper.MakeInParam("@Order_Index", SqlDbType.Int, entity.Order_Index),
                SQLHelper.MakeInParam("@Status", SqlDbType.VarChar, entity.Status)
            };
            return parms;
        }

        private SqlParameter[] GetKeyParameter(int type_ID) {
            SqlParameter[] parms = new SqlParameter[] { 
                SQLHelper.MakeInParam("@Type_ID", SqlDbType.Int, type_ID)
            };
            return parms;
        }
    }
}

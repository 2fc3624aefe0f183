/*
 * Reads and writes rows of the prefixed SKU_Items table, where Update identifies a row by its
 * SKU_ID and Spec_ID pair. Insert and DeleteBySKUID run on a caller's SqlTransaction, while Update
 * and the list and count queries open their own connections. Insert and Update both bind the
 * entity through GetParameters. The list and count methods accept a raw filter without a leading
 * WHERE or AND and splice it into SQL text, except the paged list, which passes the filter to the
 * PRO_GETLIST stored procedure. Database errors are rethrown as plain Exceptions prefixed with
 * CODE_PATH and the method name.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using PRINENOR.Modules.Portal.Core.Config;
using PRINENOR.Utils;
using PRINENOR.Modules.Portal.Core.Models.Commodity;

namespace PRINENOR.Modules.Portal.Core.DataAccess.Commodity
{
    /// <summary>
    /// 数据访问类SKUItem
    /// </summary>
    public class SKUItem : DAOBase
    {
        #region "成员变量定义"
        
        //方法、属性名称前缀
        private const string CODE_PATH = "DAL.SKUItem.";
        //SQL参数数组
        private SqlParameter[] parms;
        //表名前缀
        private static string Tb_Prefix = DBConfig.Tb_Prefix;

        #endregion

        #region "构造方法"
        #endregion

        #region "核心方法"
        
        /// <summary>
        /// Inserts one row on the caller's transaction, so it commits or rolls back with the
        /// caller's other work; true means the server reported at least one affected row. The bound
        /// parameters stay in the parms field until the next Insert or Update.
        /// </summary>
        public bool Insert(SKUItemInfo entity, SqlTransaction trans)
        {
            try
            {
              parms = GetParameters(entity);
                int rows = SQLHelper.ExecuteNonQuery(trans, CommandType.Text, SQL_INSERT, parms);
                return rows > 0;
            }
            catch (Exception ex)
            {
                // Only the message survives, with no inner exception, for example
                // "DAL.SKUItem.SKUItem.Insert(...):" followed by the server's text.
                throw new Exception(CODE_PATH + "SKUItem.Insert(...):" + ex.Message);
            }
        }
        /// <summary>
        /// Removes every row of the SKU whatever its Spec_ID; false only means that no row matched.
        /// </summary>
        public bool DeleteBySKUID(string SKUID, SqlTransaction trans)
        {
            try
            {
                SqlParameter[] param = new SqlParameter[]{
                    SQLHelper.MakeInParam("@SKU_ID",SqlDbType.VarChar,SKUID)
                };
                int rows = SQLHelper.ExecuteNonQuery(trans, CommandType.Text, SQL_DELETE_BY_SKUID, param);
                return rows > 0;
            }
            catch (Exception ex)
            {
                throw new Exception(CODE_PATH + "SKUItem.DeleteBySKUID(...):" + ex.Message);
            }
        }
        /// <summary>
        /// Runs on its own connection rather than a transaction. SQL_UPDATE finds the row by SKU_ID
        /// and Spec_ID and writes those two values back unchanged, so only Value_ID, Spec_Name and
        /// Value_Text really change; false means no row has that pair.
        /// </summary>
        public bool Update(SKUItemInfo entity)
        {
            try
            {
            parms = GetParameters(entity);
                int rows = SQLHelper.ExecuteNonQuery(DBConfig.ConnectionString, CommandType.Text, SQL_UPDATE, parms);
                return rows > 0;
            }
            catch (Exception ex)
            {
                throw new Exception(CODE_PATH + "SKUItem.Update(...):" + ex.Message);
            }
        }
        
        /// <summary>
        /// 得到数据列表(不分页)
        /// </summary>
        public DataTable GetDataList(string sqlFilter, string orderBy)
        {
            sqlFilter = sqlFilter == null ? string.Empty : sqlFilter;
            string temp = sqlFilter.ToUpper().Trim();
            // This is a prefix match on the trimmed, upper-cased text: " and Spec_ID=3" is
            // rejected and "Spec_ID=3" passes. These checks sit outside the try block, so their
            // messages reach the caller without CODE_PATH.
            if (temp.StartsWith("WHERE"))
            {
                throw new Exception("参数[sqlFilter]的值不能以\"where\"开头！");
            }
            else if (temp.StartsWith("AND"))
            {
                throw new Exception("参数[sqlFilter]的值不能以\"and\"开头！");
            }

            string sqlCmd = SQL_GETLIST;

            if (!string.IsNullOrEmpty(sqlFilter))//SQL条件过滤
            {
                // For example, filter "Spec_ID=3" with orderBy "Spec_ID DESC" makes the query end
                // in WHERE 1=1 AND Spec_ID=3 ORDER BY Spec_ID DESC.
                sqlCmd = sqlCmd + " WHERE 1=1 AND " + sqlFilter;
            }

            if (!string.IsNullOrEmpty(orderBy))//按指定字段排序
            {
                sqlCmd = sqlCmd + " ORDER BY " + orderBy;
            }

            try
            {
                DataSet ds = SQLHelper.ExecuteDataset(DBConfig.ConnectionString, CommandType.Text, sqlCmd);
                return ds.Tables[0];
            }
            catch (Exception ex)
            {
                throw new Exception(CODE_PATH + "SKUItem.GetDataList(...):" + ex.Message);
            }
        }

        /// <summary>
        /// 得到数据列表(分页)
        /// </summary>
        public DataTable GetDataList(int currPage, int pageSize, string sqlFilter, string orderBy)
        {
            sqlFilter = sqlFilter == null ? string.Empty : sqlFilter;
            string temp = sqlFilter.ToUpper().Trim();
            if (temp.StartsWith("WHERE"))
            {
                throw new Exception("参数[sqlFilter]的值不能以\"where\"开头！");
            }
            else if (temp.StartsWith("AND"))
            {
                throw new Exception("参数[sqlFilter]的值不能以\"and\"开头！");
            }

            // A local array that hides the parms field. The filter goes to the procedure unchanged
            // and without WHERE, along with Spec_ID as the key field; currPage and pageSize are
            // passed on with no range check here.
            SqlParameter[] parms = new SqlParameter[6]
            { 
                SQLHelper.MakeInParam("@TableName",SqlDbType.VarChar,Tb_Prefix+"SKU_Items"),
                SQLHelper.MakeInParam("@SqlFilter", SqlDbType.VarChar, sqlFilter),
				SQLHelper.MakeInParam("@KeyFieldName",SqlDbType.VarChar,"Spec_ID"),
                SQLHelper.MakeInParam("@OrderBy",SqlDbType.VarChar,orderBy),
				SQLHelper.MakeInParam("@PageIndex",SqlDbType.Int,currPage),
                SQLHelper.MakeInParam("@PageSize",SqlDbType.Int,pageSize)
            };

            try
            {
                // Uses the ConnectionString member instead of DBConfig.ConnectionString, and calls
                // PRO_GETLIST by name as a stored procedure.
                DataSet ds = SQLHelper.ExecuteDataset(ConnectionString, CommandType.StoredProcedure, PRO_GETLIST, parms);
                return ds.Tables[0];
            }
            catch (Exception ex)
            {
                throw new Exception(CODE_PATH + "SKUItem.GetDataList(...):" + ex.Message);
            }
        }

        /// <summary>
        /// 得到数据列表的数量
        /// </summary>
        public int GetDataListCnt(string sqlFilter)
        {
            try
            {
                // Unlike in the list methods, validation here is inside the try block, so its
                // messages come back prefixed with CODE_PATH and "SKUItem.GetDataListCnt(...):".
                sqlFilter = sqlFilter == null ? string.Empty : sqlFilter;
                string temp = sqlFilter.ToUpper().Trim();
                if (temp.StartsWith("WHERE"))
                {
                    throw new Exception("参数[sqlFilter]的值不能以\"where\"开头！");
                }
                else if (temp.StartsWith("AND"))
                {
                    throw new Exception("参数[sqlFilter]的值不能以\"and\"开头！");
                }

                if (!string.IsNullOrEmpty(sqlFilter))
                {
                    // Only "WHERE " is added, with no 1=1: "Spec_ID=3" makes the text end in WHERE
                    // Spec_ID=3, and an empty filter counts all rows.
                    sqlFilter = "WHERE " + sqlFilter;
                }

                string sqlCmd = SQL_GETLIST_CNT + " " + sqlFilter;
                // SQL Server returns COUNT(*) as int, which matches the unboxing cast.
                int total = (int)SQLHelper.ExecuteScalar(ConnectionString, CommandType.Text, sqlCmd);
                return total;
			}
            catch (Exception ex)
            {
                throw new Exception(CODE_PATH + "SKUItem.GetDataListCnt(...):" + ex.Message);
            }
        }

        #endregion

        #region "Private方法"
        //创建传入的参数
        private SqlParameter[] GetParameters(SKUItemInfo entity)
        {
            // The names match the placeholders in SQL_INSERT and SQL_UPDATE; Spec_ID and Value_ID
            // are bound as Int and the other three as VarChar.
            SqlParameter[] parms = new SqlParameter[5]
            {
                SQLHelper.MakeInParam("@SKU_ID",SqlDbType.VarChar,entity.SKU_ID),
                SQLHelper.MakeInParam("@Spec_ID",SqlDbType.Int,entity.Spec_ID),
                SQLHelper.MakeInParam("@Value_ID",SqlDbType.Int,entity.Value_ID),
                SQLHelper.MakeInParam("@Spec_Name",SqlDbType.VarChar,entity.Spec_Name),
                SQLHelper.MakeInParam("@Value_Text",SqlDbType.VarChar,entity.Value_Text),
            };
            return parms;

        }
        //创建传入的参数
        private SqlParameter[] GetKeyParameter(string sKU_ID, int spec_ID)
        {
            SqlParameter[] parms = new SqlParameter[2]
            {
                SQLHelper.MakeInParam("@SKU_ID",SqlDbType.VarChar,sKU_ID),
                SQLHelper.MakeInParam("@Spec_ID",SqlDbType.Int,spec_ID),
            };
            return parms;
        }
        #endregion

        #region "SQL语句"
        //插入数据的SQL语句
        private string SQL_INSERT = "INSERT INTO "+Tb_Prefix + "SKU_Items(SKU_ID,Spec_ID,Value_ID,Spec_Name,Value_Text)VALUES(@SKU_ID,@Spec_ID,@Value_ID,@Spec_Name,@Value_Text)";

        /// <summary>
        /// The SQL fields are built per instance from the static Tb_Prefix, which is read from
        /// DBConfig once when the type is initialised, so later changes to DBConfig.Tb_Prefix do
        /// not reach them.
        /// </summary>
        private string SQL_DELETE_BY_SKUID = "DELETE FROM " + Tb_Prefix + "SKU_Items WHERE SKU_ID=@SKU_ID";
        //更新数据的SQL语句
        private string SQL_UPDATE = "UPDATE "+Tb_Prefix+"SKU_Items SET SKU_ID=@SKU_ID,Spec_ID=@Spec_ID,Value_ID=@Value_ID,Spec_Name=@Spec_Name,Value_Text=@Value_Text WHERE SKU_ID=@SKU_ID AND Spec_ID=@Spec_ID";
              
        //查询数据的SQL语句
        private string SQL_GETLIST = "SELECT * FROM "+Tb_Prefix+"SKU_Items";
        //查询记录数的SQL语句
        private string SQL_GETLIST_CNT = "SELECT COUNT(*) FROM "+Tb_Prefix+"SKU_Items";

        //分页存储过程
        private string PRO_GETLIST = "va_Pager201301";
        #endregion
    }
}

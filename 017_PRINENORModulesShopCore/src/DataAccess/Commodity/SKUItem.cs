/*
 * Reads and writes rows of the prefixed SKU_Items table, where each row holds one spec and value
 * pair for a SKU and the update matches a row by SKU_ID plus Spec_ID. Insert and DeleteBySKUID
 * take the caller's SqlTransaction, so clearing a SKU's items and inserting new ones can commit or
 * roll back together, while Update and the list queries run on their own connection. GetParameters
 * turns an SKUItemInfo into the five named parameters that the insert and update statements share.
 * Both list methods and the count take a bare filter, rejecting one that begins with WHERE or AND.
 */
using System;
using System.Data;
using System.Data.SqlClient;

using PRINENOR.Utils;
using PRINENOR.Modules.Shop.Core.Config;
using PRINENOR.Modules.Shop.Core.Models.Commodity;

namespace PRINENOR.Modules.Shop.Core.DataAccess.Commodity
{
    public class SKUItem : DAOBase
    {
        private const string CODE_PATH = "DAL.SKUItem.";

        private static string Tb_Prefix = DBConfig.Tb_Prefix;
        private SqlParameter[] parms = null;

        #region SQL语句属性

        /// <summary>
        /// Column and placeholder names must match the ones built in GetParameters, since the
        /// parameters bind by name.
        /// </summary>
        private string SQL_INSERT = @"INSERT INTO " + Tb_Prefix + @"SKU_Items(SKU_ID,Spec_ID,Value_ID,Spec_Name,Value_Text)VALUES(@SKU_ID,@Spec_ID,@Value_ID,@Spec_Name,@Value_Text)";
        /// <summary>
        /// Removes every item row of one SKU in a single statement.
        /// </summary>
        private string SQL_DELETE_BY_SKUID = @"DELETE FROM " + Tb_Prefix + @"SKU_Items WHERE SKU_ID=@SKU_ID";
        /// <summary>
        /// SKU_ID and Spec_ID appear in both SET and WHERE with the same values, so a row's key
        /// never changes here; only Value_ID, Spec_Name and Value_Text take new values.
        /// </summary>
        private string SQL_UPDATE = @"UPDATE " + Tb_Prefix + @"SKU_Items SET SKU_ID=@SKU_ID,Spec_ID=@Spec_ID,Value_ID=@Value_ID,Spec_Name=@Spec_Name,Value_Text=@Value_Text WHERE SKU_ID=@SKU_ID AND Spec_ID=@Spec_ID";
        private string SQL_GETLIST = @"SELECT * FROM " + Tb_Prefix + @"SKU_Items";
        private string SQL_GETLIST_CNT = @"SELECT COUNT(*) FROM " + Tb_Prefix + @"SKU_Items";

        private string PRO_GETLIST = "va_Pager201301";//存储过程名称

        #endregion

        /// <summary>
        /// 增加
        /// </summary>
        /// <param name="trans"></param>
        public bool Insert(SKUItemInfo entity, SqlTransaction trans)
        {
            try
            {
                parms = GetParameters(entity);

                // Runs on the caller's transaction, so the row is kept only if that transaction
                // commits.
                int result = SQLHelper.ExecuteNonQuery(trans, CommandType.Text, SQL_INSERT, parms);
                // True when the insert added a row.
                return result > 0;
            }
            catch (Exception ex)
            {
                throw new Exception(CODE_PATH + "SKUItem.Insert(...):" + ex.Message);
            }
        }

        /// <summary>
        /// 根据SKUID删除
        /// </summary>
        /// <param name="SKUID"></param>
        /// <param name="trans"></param>
        public bool DeleteBySKUID(string SKUID, SqlTransaction trans)
        {
            try
            {
                SqlParameter[] parms1 = new SqlParameter[]{
                    SQLHelper.MakeInParam("@SKU_ID", SqlDbType.VarChar, SKUID)
                };

                int result = SQLHelper.ExecuteNonQuery(trans, CommandType.Text, SQL_DELETE_BY_SKUID, parms1);
                // A SKU with no item rows gives 0 affected rows and so returns false rather than
                // throwing.
                return result > 0;
            }
            catch (Exception ex)
            {
                throw new Exception(CODE_PATH + "SKUItem.DeleteBySKUID(...):" + ex.Message);
            }
        }

        /// <summary>
        /// 更新
        /// </summary>
        public bool Update(SKUItemInfo entity)
        {
            try
            {
                parms = GetParameters(entity);

                // Uses DBConfig.ConnectionString directly with no transaction, so each update
                // stands on its own.
                int result = SQLHelper.ExecuteNonQuery(DBConfig.ConnectionString, CommandType.Text, SQL_UPDATE, parms);
                return result > 0;
            }
            catch (Exception ex)
            {
                throw new Exception(CODE_PATH + "SKUItem.Update(...):" + ex.Message);
            }
        }

        /// <summary>
        /// 获取商品列表数据集
        /// </summary>
        public DataTable GetDataList(string sqlFilter, string orderBy)
        {
            sqlFilter = sqlFilter == null ? string.Empty : sqlFilter;

            string flag = sqlFilter.ToUpper().Trim();
            if (flag.StartsWith("WHERE"))
            {
                throw new Exception("参数[sqlFilter]的值不能以\"where\"开头！");
            }
            if (flag.StartsWith("AND"))
            {
                throw new Exception("参数[sqlFilter]的值不能以\"and\"开头！");
            }
            string cmdText = SQL_GETLIST;
            // 1=1 lets the filter follow a fixed AND; e.g. filter "Spec_ID=3" and orderBy
            // "Value_ID" give "SELECT * FROM <prefix>SKU_Items WHERE 1=1 AND Spec_ID=3 ORDER BY
            // Value_ID".
            if (!string.IsNullOrEmpty(sqlFilter))
            {
                cmdText += " WHERE 1=1 AND " + sqlFilter;
            }
            // A null or empty orderBy adds no ORDER BY, leaving row order to the server.
            if (!string.IsNullOrEmpty(orderBy))
            {
                cmdText += " ORDER BY " + orderBy;
            }

            try
            {
                // This overload uses DBConfig.ConnectionString, while the paged overload and the
                // count use the inherited ConnectionString.
                DataSet ds = SQLHelper.ExecuteDataset(DBConfig.ConnectionString, CommandType.Text, cmdText);
                return ds.Tables[0];
            }
            catch (Exception ex)
            {
                throw new Exception(CODE_PATH + "SKUItem.GetDataList(...):" + ex.Message);
            }
        }
        /// <summary>
        /// 获取商品列表数据集
        /// </summary>
        public DataTable GetDataList(int currPage, int pageSize, string sqlFilter, string orderBy)
        {
            sqlFilter = sqlFilter == null ? string.Empty : sqlFilter;
            string flag = sqlFilter.ToUpper().Trim();
            if (flag.StartsWith("WHERE"))
            {
                throw new Exception("参数[sqlFilter]的值不能以\"where\"开头！");
            }
            if (flag.StartsWith("AND"))
            {
                throw new Exception("参数[sqlFilter]的值不能以\"and\"开头！");
            }

            // Here @TableName is the bare table name, unlike ProductQuery, which passes a
            // parenthesized SELECT, and Spec_ID is given as the key field.
            SqlParameter[] parms = new SqlParameter[]{
                SQLHelper.MakeInParam("@TableName", SqlDbType.VarChar, Tb_Prefix + "SKU_Items"),
                SQLHelper.MakeInParam("@SqlFilter", SqlDbType.VarChar, sqlFilter),
                SQLHelper.MakeInParam("@KeyFieldName", SqlDbType.VarChar, "Spec_ID"),
                SQLHelper.MakeInParam("@OrderBy", SqlDbType.VarChar, orderBy),
                SQLHelper.MakeInParam("@PageIndex", SqlDbType.Int, currPage),
                SQLHelper.MakeInParam("@PageSize", SqlDbType.Int, pageSize)
            };

            try
            {
                DataSet ds = SQLHelper.ExecuteDataset(ConnectionString, CommandType.StoredProcedure, PRO_GETLIST, parms);
                return ds.Tables[0];
            }
            catch (Exception ex)
            {
                throw new Exception(CODE_PATH + "SKUItem.GetDataList(...):" + ex.Message);
            }
        }

        /// <summary>
        /// 获取查询商品列表的数据量
        /// </summary>
        public int GetDataListCnt(string sqlFilter)
        {
            try
            {
                sqlFilter = sqlFilter == null ? string.Empty : sqlFilter;

                string flag = sqlFilter.ToUpper().Trim();
                if (flag.StartsWith("WHERE"))
                {
                    throw new Exception("参数[sqlFilter]的值不能以\"where\"开头！");
                }
                if (flag.StartsWith("AND"))
                {
                    throw new Exception("参数[sqlFilter]的值不能以\"and\"开头！");
                }

                if (!string.IsNullOrEmpty(sqlFilter))
                {
                    // The space before WHERE comes from the join below; an empty filter leaves
                    // only a trailing space, which the server ignores.
                    sqlFilter = "WHERE " + sqlFilter;
                }

                string cmdText = SQL_GETLIST_CNT + " " + sqlFilter;
                object result = SQLHelper.ExecuteScalar(ConnectionString, CommandType.Text, cmdText);

                // COUNT(*) yields an SQL int, which unboxes directly to int.
                return (int)result;
            }
            catch (Exception ex)
            {
                throw new Exception(CODE_PATH + "SKUItem.GetDataListCnt(...):" + ex.Message);
            }
        }

        #region

        /// <summary>
        /// 获取SKUItem实体信息的全部字段参数
        /// </summary>
        private SqlParameter[] GetParameters(SKUItemInfo entity)
        {
            // SKU_ID and the two text columns go as VarChar and the two ids as Int; the names
            // match the placeholders in SQL_INSERT and SQL_UPDATE.
            SqlParameter[] parms = new SqlParameter[]{
                SQLHelper.MakeInParam("@SKU_ID", SqlDbType.VarChar, entity.SKU_ID),
                SQLHelper.MakeInParam("@Spec_ID", SqlDbType.Int, entity.Spec_ID),
                SQLHelper.MakeInParam("@Value_ID", SqlDbType.Int, entity.Value_ID),
                SQLHelper.MakeInParam("@Spec_Name", SqlDbType.VarChar, entity.Spec_Name),
                SQLHelper.MakeInParam("@Value_Text", SqlDbType.VarChar, entity.Value_Text)
            };
            return parms;
        }

        /// <summary>
        /// 获取SKUItem主键的字段参数
        /// </summary>
        private SqlParameter[] GetKeyParameter(string sKU_ID, int spec_ID)
        {
            // Holds the two values that SQL_UPDATE matches a row by.
            SqlParameter[] parms = new SqlParameter[]{
                SQLHelper.MakeInParam("@SKU_ID",SqlDbType.VarChar,sKU_ID),
                SQLHelper.MakeInParam("@Spec_ID",SqlDbType.Int,spec_ID)
            };
            return parms;
        }
        #endregion
    }
}

/*
 * Reads and writes rows of the prefixed SiteTemplates table through SQLHelper and maps them to and
 * from SiteTemplateInfo objects. Single-row calls (insert, update, delete, lookup by RID and the
 * two existence checks) send named parameters built by GetParameters, GetKeyParameter or small
 * inline arrays. List calls instead join caller-supplied filter and sort text into the SQL, after
 * rejecting filters that start with WHERE or AND. Every database call rethrows its errors as a
 * plain Exception whose message begins with the method's path.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using PRINENOR.Utils;
using PRINENOR.Modules.Portal.Core.Models.Basic;

namespace PRINENOR.Modules.Portal.Core.DataAccess.Basic
{
   public class SiteTemplate : DAOBase
    {
        private const string CODE_PATH = "DAL.SiteTemplate.";

        /// <summary>
        /// Holds the last parameter array built by Insert or Update; Delete, the existence checks,
        /// GetEntity and the paged list each declare a local of the same name that hides this
        /// field.
        /// </summary>
        private SqlParameter[] parms;

        /// <summary>
        /// Read from DBConfig once, when the type is first initialised, so the instance SQL strings
        /// below, built at construction, all use that one prefix; a prefix change in config needs a
        /// new AppDomain to show here.
        /// </summary>
        static string Tb_Prefix = Config.DBConfig.Tb_Prefix;

        private string SQL_INSERT = "INSERT INTO "
                                + Tb_Prefix
                                + @"SiteTemplates(Template_Code,Template_Name,Category_ID,Template_Image,Template_Author,Template_Intro,Add_Date)VALUES(@Template_Code,@Template_Name,@Category_ID,@Template_Image,@Template_Author,@Template_Intro,@Add_Date)";

        private string SQL_DELETE = "DELETE FROM "
                                + Tb_Prefix
                                + @"SiteTemplates WHERE RID=@RID";

        private string SQL_UPDATE = "UPDATE "
                                + Tb_Prefix
                                + @"SiteTemplates SET Template_Code=@Template_Code,Template_Name=@Template_Name,Category_ID=@Category_ID,Template_Image=@Template_Image,Template_Author=@Template_Author,Template_Intro=@Template_Intro,Add_Date=@Add_Date WHERE RID=@RID";

        /// <summary>
        /// Selects every column so that FillEntity can read all eight fields by name from the
        /// reader.
        /// </summary>
        private string SQL_GETENTITY = "SELECT * FROM "
                                + Tb_Prefix
                                + @"SiteTemplates WHERE RID=@RID";

        private string SQL_EXISTS_BY_ID = "SELECT * FROM "
                                + Tb_Prefix
                                + @"SiteTemplates WHERE Template_Code=@Template_Code";
        private string SQL_EXISTS_BY_NAME = "SELECT * FROM "
                                + Tb_Prefix
                                + @"SiteTemplates WHERE Template_Name=@Template_Name";

        private string SQL_GETLIST = "SELECT * FROM "
                                + Tb_Prefix
                                + @"SiteTemplates";

        private string SQL_GETLIST_CNT = "SELECT COUNT(*) FROM "
                                + Tb_Prefix
                                + @"SiteTemplates";

        private string SQL_GET_TOPX_LIST = "SELECT TOP {0} * FROM "
                                + Tb_Prefix
                                + @"SiteTemplates";
        /// <summary>
        /// Name of the stored procedure that the paged GetDataList overload calls with table,
        /// filter, key field, sort and paging values.
        /// </summary>
        private string PRO_GETLIST = "va_Pager201301";
        /// <summary>
        /// 插入记录
        /// </summary>
        /// <param name="entity">实体对象</param>
        /// <returns>操作影响行数大于0返回true，否则返回false</returns>
        public bool Insert(SiteTemplateInfo entity)
        {
            try
            {
                // Stores the array in the shared field before executing, so it reflects this
                // entity until the next Insert or Update.
                parms = GetParameters(entity);
                int result = SQLHelper.ExecuteNonQuery(PRINENOR.Modules.Portal.Core.Config.DBConfig.ConnectionString, CommandType.Text, SQL_INSERT, parms);
                // The row count from ExecuteNonQuery decides the result: 1 inserted row gives
                // true, 0 gives false.
                return result > 0 ? true : false;
            }
            catch (Exception ex)
            {
                throw new Exception("DAL.SiteTemplate.Insert(...):" + ex.Message);
            }
        }
        /// <summary>
        /// 根据主键删除记录
        /// </summary>
        /// <param name="rID"></param>
        /// <returns>操作影响行数大于0返回true，否则返回false</returns>
        public bool Delete(int rID)
        {
            try
            {
                // Only @RID is sent, so the delete matches the primary key alone; an RID that
                // matches no row returns false rather than throwing.
                SqlParameter[] parms = GetKeyParameter(rID);
                int result = SQLHelper.ExecuteNonQuery(PRINENOR.Modules.Portal.Core.Config.DBConfig.ConnectionString, CommandType.Text, SQL_DELETE, parms);
                return result > 0 ? true : false;
            }
            catch (Exception ex)
            {
                throw new Exception("DAL.SiteTemplate.Delete(...):" + ex.Message);
            }
        }
        /// <summary>
        /// 更新记录
        /// </summary>
        /// <param name="entity">实体对象</param>
        /// <returns>操作影响行数大于0返回true，否则返回false</returns>
        public bool Update(SiteTemplateInfo entity)
        {
            try
            {
                // The same eight parameters as Insert, but here @RID is used in the WHERE clause,
                // so entity.RID must hold the key of an existing row or nothing is updated.
                parms = GetParameters(entity);
                int result = SQLHelper.ExecuteNonQuery(PRINENOR.Modules.Portal.Core.Config.DBConfig.ConnectionString, CommandType.Text, SQL_UPDATE, parms);
                return result > 0 ? true : false;
            }
            catch (Exception ex)
            {
                throw new Exception("DAL.SiteTemplate.Update(...):" + ex.Message);
            }
        }
        /// <summary>
        /// 检查指定记录是否存在
        /// </summary>
        /// <param name="templateCode"></param>
        /// <returns>如果存在则返回true，否则返回false</returns>
        public bool ExistsByID(string templateCode)
        {
            bool result = false;
            try
            {
                // Despite the method name, the lookup is by Template_Code, not by RID.
                SqlParameter[] parms = new SqlParameter[]{
				    SQLHelper.MakeInParam("@Template_Code",SqlDbType.VarChar,templateCode),
                };
                SqlDataReader dr = SQLHelper.ExecuteReader(PRINENOR.Modules.Portal.Core.Config.DBConfig.ConnectionString, CommandType.Text, SQL_EXISTS_BY_ID, parms);
                // One readable row is enough for true; duplicates with the same code give the same
                // answer as a single match.
                if (dr.Read())
                {
                    result = true;
                }
                dr.Close();
                return result;
            }
            catch (Exception ex)
            {
                throw new Exception("DAL.SiteTemplate.ExistsByID(...):" + ex.Message);
            }
        }
        /// <summary>
        /// 按实体名称检查指定记录是否存在
        /// </summary>
        /// <param name="template_Name">实体名称</param>
        /// <returns>如果存在则返回true，否则返回false</returns>
        public bool ExistsByName(string template_Name)
        {
            bool result = false;
            try
            {
                SqlParameter[] parms = new SqlParameter[]{
				    SQLHelper.MakeInParam("@Template_Name",SqlDbType.VarChar,template_Name),
                };
                SqlDataReader dr = SQLHelper.ExecuteReader(PRINENOR.Modules.Portal.Core.Config.DBConfig.ConnectionString, CommandType.Text, SQL_EXISTS_BY_NAME, parms);
                if (dr.Read())
                {
                    result = true;
                }
                dr.Close();
                return result;
            }
            catch (Exception ex)
            {
                throw new Exception("DAL.SiteTemplate.ExistsByName(...):" + ex.Message);
            }
        }
        /// <summary>
        /// 根据主键获取获取实体对象
        /// </summary>
        /// <param name="rID"></param>
        /// <returns>实体对象</returns>
        public SiteTemplateInfo GetEntity(int rID)
        {
            // Created before the query, so when no row has this RID the caller gets this default
            // object, not null, and must check its fields to tell the cases apart.
            SiteTemplateInfo entity = new SiteTemplateInfo();
            try
            {
                SqlParameter[] parms = GetKeyParameter(rID);
                SqlDataReader dr = SQLHelper.ExecuteReader(PRINENOR.Modules.Portal.Core.Config.DBConfig.ConnectionString, CommandType.Text, SQL_GETENTITY, parms);
                // Only the first row is read; RID is the key, so at most one row is expected.
                if (dr.Read())
                {
                    FillEntity(entity, dr);
                }
                dr.Close();
                return entity;
            }
            catch (Exception ex)
            {
                throw new Exception("DAL.SiteTemplate.GetEntity(...):" + ex.Message);
            }
        }
        /// <summary>
        /// 根据SqlDataReader填充实体对象
        /// </summary>
        /// <param name="entity">实体对象</param>
        /// <param name="dr">SqlDataReader</param>
        private void FillEntity(SiteTemplateInfo entity, SqlDataReader dr)
        {
            #region 填充实体对象
            // No DBNull checks here: a NULL in RID, Category_ID or Add_Date makes the conversion
            // throw (rewrapped by GetEntity), while NULL text columns become empty strings through
            // DBNull.ToString.
            entity.RID = Convert.ToInt32(dr["RID"]);
            entity.Template_Code = dr["Template_Code"].ToString();
            entity.Template_Name = dr["Template_Name"].ToString();
            entity.Category_ID = Convert.ToInt32(dr["Category_ID"]);
            entity.Template_Image = dr["Template_Image"].ToString();
            entity.Template_Author = dr["Template_Author"].ToString();
            entity.Template_Intro = dr["Template_Intro"].ToString();
            entity.Add_Date = Convert.ToDateTime(dr["Add_Date"]);
            #endregion
        }
        /// <summary>
        /// 获取数据列表
        /// </summary>
        /// <param name="sqlFilter">过滤条件,不含where</param>
        /// <param name="orderBy">排序,不含order by</param>
        /// <returns>返回符合条件的数据</returns>
        public DataTable GetDataList(string sqlFilter, string orderBy)
        {
            // Null is treated as an empty filter, which skips the WHERE clause and returns the
            // whole table.
            sqlFilter = sqlFilter == null ? string.Empty : sqlFilter;
            string x = sqlFilter.ToUpper().Trim();
            // The check runs on the upper-cased, trimmed text, so "  where x=1" is rejected too;
            // it matches letters only, so a filter whose first column name begins with AND or
            // WHERE is also refused. These throws happen outside the try, so their message carries
            // no method prefix.
            if (x.StartsWith("WHERE"))
            {
                throw new Exception("参数[sqlFilter]的值不能以\"where\"开头！");
            }
            if (x.StartsWith("AND"))
            {
                throw new Exception("参数[sqlFilter]的值不能以\"and\"开头！");
            }
            // A fresh local that hides the SQL_GETLIST field, so the field's text is never changed
            // by appending.
            string SQL_GETLIST = "SELECT * FROM "
                            + Tb_Prefix
                            + @"SiteTemplates";

            // "1=1 AND" lets the caller's condition be appended as is; for example filter
            // "Category_ID=3" and orderBy "Add_Date DESC" give SELECT * FROM <prefix>SiteTemplates
            // WHERE 1=1 AND Category_ID=3 ORDER BY Add_Date DESC.
            if (!string.IsNullOrEmpty(sqlFilter))
            {
                SQL_GETLIST = SQL_GETLIST + " WHERE 1=1 AND " + sqlFilter;
            }
            if (!string.IsNullOrEmpty(orderBy))
            {
                SQL_GETLIST = SQL_GETLIST + " ORDER BY " + orderBy;
            }
            try
            {
                // The filter and sort text go into the SQL string itself, with no parameters, so
                // they must be valid T-SQL column expressions.
                DataSet ds = SQLHelper.ExecuteDataset(PRINENOR.Modules.Portal.Core.Config.DBConfig.ConnectionString, CommandType.Text, SQL_GETLIST);
                return ds.Tables[0];
            }
            catch (Exception ex)
            {
                throw new Exception("DAL.SiteTemplate.GetDataList(...):" + ex.Message);
            }
        }

        /// <summary>
        /// 获取数据列表(分页)
        /// </summary>
        /// <param name="sqlFilter">过滤条件,不含where</param>
        /// <param name="orderBy">排序,不含order by</param>
        /// <returns>返回符合条件的分页数据</returns>
        public DataTable GetDataList(int currPage, int pageSize, string sqlFilter, string orderBy)
        {
            sqlFilter = sqlFilter == null ? string.Empty : sqlFilter;
            string x = sqlFilter.ToUpper().Trim();
            if (x.StartsWith("WHERE"))
            {
                throw new Exception("参数[sqlFilter]的值不能以\"where\"开头！");
            }
            if (x.StartsWith("AND"))
            {
                throw new Exception("参数[sqlFilter]的值不能以\"and\"开头！");
            }
            // The filter is passed as a value rather than joined into SQL here; how it and the
            // page numbers are applied is decided inside the stored procedure, with RID given as
            // the key column.
            SqlParameter[] parms = new SqlParameter[]{
				                                SQLHelper.MakeInParam("@TableName",SqlDbType.VarChar, Tb_Prefix+"SiteTemplates"),
				                                SQLHelper.MakeInParam("@SqlFilter",SqlDbType.VarChar, sqlFilter),
				                                SQLHelper.MakeInParam("@KeyFieldName",SqlDbType.VarChar, "RID"),
				                                SQLHelper.MakeInParam("@OrderBy",SqlDbType.VarChar, orderBy),
				                                SQLHelper.MakeInParam("@PageIndex",SqlDbType.Int, currPage),
				                                SQLHelper.MakeInParam("@PageSize",SqlDbType.Int, pageSize),
                                            };
            try
            {
                // Uses the ConnectionString member rather than DBConfig.ConnectionString, and
                // returns only the first table of the result set.
                DataSet ds = SQLHelper.ExecuteDataset(ConnectionString, CommandType.StoredProcedure, PRO_GETLIST, parms);
                return ds.Tables[0];
            }
            catch (Exception ex)
            {
                throw new Exception("DAL.SiteTemplate.GetDataList(...):" + ex.Message);
            }
        }
        /// <summary>
        /// 获取符合指定条件的记录数
        /// </summary>
        /// <param name="sqlFilter">过滤条件,不含where</param>
        /// <returns>返回符合条件记录数</returns>
        public int GetDataListCnt(string sqlFilter)
        {
            try
            {
                // Unlike the list methods, the WHERE/AND checks sit inside the try, so their
                // exceptions come out wrapped with this method's path in the message.
                sqlFilter = sqlFilter == null ? string.Empty : sqlFilter;
                string x = sqlFilter.ToUpper().Trim();
                if (x.StartsWith("WHERE"))
                {
                    throw new Exception("参数[sqlFilter]的值不能以\"where\"开头！");
                }
                if (x.StartsWith("AND"))
                {
                    throw new Exception("参数[sqlFilter]的值不能以\"and\"开头！");
                }

                if (!string.IsNullOrEmpty(sqlFilter))
                {
                    // Here the filter gets a plain WHERE with no 1=1; for example "Category_ID=3"
                    // gives SELECT COUNT(*) FROM <prefix>SiteTemplates WHERE Category_ID=3, and an
                    // empty filter leaves only a trailing space.
                    sqlFilter = "WHERE " + sqlFilter;
                }
                string sql = SQL_GETLIST_CNT + " " + sqlFilter;
                // COUNT(*) returns an SQL int, which arrives boxed as Int32, so the direct cast
                // matches.
                return (int)SQLHelper.ExecuteScalar(ConnectionString, CommandType.Text, sql);
            }
            catch (Exception ex)
            {
                throw new Exception("DAL.SiteTemplate.GetDataListCnt(...):" + ex.Message);
            }
        }
        /// <summary>
        /// 获取前TopX符合指定条件的记录,按指定排序
        /// </summary>
        /// <param name="topNum">记录数</param>
        /// <param name="sqlFilter">过滤条件,不含where</param>
        /// <param name="orderBy">排序,不含order by</param>
        /// <returns>返回前Top X符合条件的记录</returns>
        public DataTable GetTopXDataList(int topNum, string sqlFilter, string orderBy)
        {
            sqlFilter = sqlFilter == null ? string.Empty : sqlFilter;
            string x = sqlFilter.ToUpper().Trim();
            if (x.StartsWith("WHERE"))
            {
                throw new Exception("参数[sqlFilter]的值不能以\"where\"开头！");
            }
            if (x.StartsWith("AND"))
            {
                throw new Exception("参数[sqlFilter]的值不能以\"and\"开头！");
            }
            // topNum is written into the SQL as text: 5 gives SELECT TOP 5 * FROM
            // <prefix>SiteTemplates, 0 returns no rows, and a negative value makes SQL Server
            // reject the query, which is then rewrapped below.
            string SQL_GET_TOPX_LIST = "SELECT TOP " + topNum.ToString()
                            + @" * FROM "
                            + Tb_Prefix
                            + @"SiteTemplates";
            // Filter and sort are added as in GetDataList, and ORDER BY is applied before TOP
            // picks rows, so the sort decides which rows are returned.
            if (!string.IsNullOrEmpty(sqlFilter))
            {
                SQL_GET_TOPX_LIST = SQL_GET_TOPX_LIST + " WHERE 1=1 AND " + sqlFilter;
            }
            if (!string.IsNullOrEmpty(orderBy))
            {
                SQL_GET_TOPX_LIST = SQL_GET_TOPX_LIST + " ORDER BY " + orderBy;
            }
            try
            {
                DataSet ds = SQLHelper.ExecuteDataset(PRINENOR.Modules.Portal.Core.Config.DBConfig.ConnectionString, CommandType.Text, SQL_GET_TOPX_LIST);
                return ds.Tables[0];
            }
            catch (Exception ex)
            {
                throw new Exception("DAL.SiteTemplate.GetTopXDataList(...):" + ex.Message);
            }
        }
        /// <summary>
        /// 取出T-SQL中的参数
        /// </summary>
        /// <param name="entity">Model实体</param>
        /// <returns>返回T-SQL中的参数数组</returns>
        private SqlParameter[] GetParameters(SiteTemplateInfo entity)
        {
            #region SQL参数
            // Parameters are matched by name, so their order here does not matter; Template_Intro
            // goes as SqlDbType.Text, while the other strings go as VarChar.
            SqlParameter[] parms = new SqlParameter[]{
				SQLHelper.MakeInParam("@RID",SqlDbType.Int,entity.RID),
				SQLHelper.MakeInParam("@Template_Code",SqlDbType.VarChar,entity.Template_Code),
                SQLHelper.MakeInParam("@Template_Name",SqlDbType.VarChar,entity.Template_Name),
                SQLHelper.MakeInParam("@Category_ID",SqlDbType.Int,entity.Category_ID),
                SQLHelper.MakeInParam("@Template_Image",SqlDbType.VarChar,entity.Template_Image),
				SQLHelper.MakeInParam("@Template_Author",SqlDbType.VarChar,entity.Template_Author),
				SQLHelper.MakeInParam("@Template_Intro",SqlDbType.Text,entity.Template_Intro),
				SQLHelper.MakeInParam("@Add_Date",SqlDbType.DateTime,entity.Add_Date)
            };
            #endregion
            return parms;
        }
        /// <summary>
        /// 取出T-SQL中的主键参数
        /// </summary>
        /// <param name="rID">主键</param>
        /// <returns>返回主键参数数组</returns>
        private SqlParameter[] GetKeyParameter(int rID)
        {
            #region SQL参数
            // The single @RID parameter shared by Delete and GetEntity.
            SqlParameter[] parms = new SqlParameter[]{
                SQLHelper.MakeInParam("@RID",SqlDbType.Int,rID)
				};
            #endregion
            return parms;
        }

        /// <summary>
        /// 数据行转换为实体
        /// </summary>
        /// <param name="row">数据行</param>
        public SiteTemplateInfo ConvertDataRowToEntity(DataRow row)
        {
            // Unlike FillEntity, each column is checked for DBNull, and a NULL column keeps
            // whatever SiteTemplateInfo's constructor set. The row must still contain all eight
            // columns, since the DataRow indexer throws ArgumentException for a name it lacks;
            // rows from GetDataList or GetTopXDataList (SELECT *) have them.
            PRINENOR.Modules.Portal.Core.Models.Basic.SiteTemplateInfo entity = new
                                                                        PRINENOR.Modules.Portal.Core.Models.Basic.SiteTemplateInfo();
            // Convert.ToInt32 also accepts other numeric column types, so a decimal or bigint RID
            // is converted here rather than cast.
            if (row["RID"] != DBNull.Value) entity.RID = Convert.ToInt32(row["RID"]);
            if (row["Template_Code"] != DBNull.Value) entity.Template_Code = row["Template_Code"].ToString();
            if (row["Template_Name"] != DBNull.Value) entity.Template_Name = row["Template_Name"].ToString();
            if (row["Category_ID"] != DBNull.Value) entity.Category_ID = Convert.ToInt32(row["Category_ID"]);
            if (row["Template_Image"] != DBNull.Value) entity.Template_Image = row["Template_Image"].ToString();
            if (row["Template_Author"] != DBNull.Value) entity.Template_Author = row["Template_Author"].ToString();
            if (row["Template_Intro"] != DBNull.Value) entity.Template_Intro = row["Template_Intro"].ToString();
            if (row["Add_Date"] != DBNull.Value) entity.Add_Date = Convert.ToDateTime(row["Add_Date"]);
            return entity;
        }
    }
}

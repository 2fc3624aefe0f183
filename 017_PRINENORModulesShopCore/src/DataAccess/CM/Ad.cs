/*
 * Reads and writes rows of the prefixed Ads table through SQLHelper. Writes build named parameters
 * with GetParameters or GetKeyParameter and return true when at least one row changed. Reads
 * either map one reader row onto an AdInfo through FillEntity, or return whole DataTables whose
 * rows ConvertDataRowToEntity can map. List queries take a raw filter fragment, which must not
 * start with WHERE or AND, and raw ORDER BY text, and splice both into the SQL. Failures are
 * rethrown as a plain Exception that carries only CODE_PATH, a method label and the inner message.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using PRINENOR.Utils;
using PRINENOR.Modules.Shop.Core.Models.CM;
using PRINENOR.Modules.Shop.Core.Config;
using AdInfo = PRINENOR.Modules.Portal.Core.Models.CM.AdInfo;

namespace PRINENOR.Modules.Shop.Core.DataAccess.CM
{
    /// <summary>
    /// Data access object for advertisement records, derived from DAOBase, whose ConnectionString
    /// member the paged and count queries use in place of DBConfig.ConnectionString.
    /// </summary>
    public class Ad : DAOBase
    {
        /// <summary>
        /// Prefix put in front of every wrapped exception message, so callers can tell which
        /// data-access method failed.
        /// </summary>
        private const string CODE_PATH = "DAL.Ad.";
        /// <summary>
        /// Read from DBConfig once, when the type is initialised; every SQL string below is built
        /// from it, so all statements in an instance use the same table name.
        /// </summary>
        private static string Tb_Prefix = DBConfig.Tb_Prefix;
        /// <summary>
        /// Ad_ID is listed explicitly, so the key comes from entity.Ad_ID rather than being
        /// generated here; each placeholder must match a parameter name produced by GetParameters.
        /// </summary>
        private string SQL_INSERT = "INSERT INTO " + Tb_Prefix + "Ads(" +
            "Ad_ID,Zone_ID,Ad_Name,Ad_Link,Ad_Target,Ad_Text,Ad_FilePath,Ad_BgImage,Ad_BgColor,Ad_Type,Ad_Height,Ad_Width,Ad_BeginTime,Ad_EndTime,Ad_MaxHits,Ad_Hits,Ad_State,Add_Time,Order_Index)VALUES(" +
            "@Ad_ID,@Zone_ID,@Ad_Name,@Ad_Link,@Ad_Target,@Ad_Text,@Ad_FilePath,@Ad_BgImage,@Ad_BgColor,@Ad_Type,@Ad_Height,@Ad_Width,@Ad_BeginTime,@Ad_EndTime,@Ad_MaxHits,@Ad_Hits,@Ad_State,@Add_Time,@Order_Index)";
        private string SQL_DELETE = "DELETE FROM " + Tb_Prefix + "Ads WHERE Ad_ID=@Ad_ID";
        /// <summary>
        /// Overwrites every column except Ad_ID, which only selects the row, so Ad_Hits and
        /// Add_Time are replaced with whatever the passed entity carries.
        /// </summary>
        private string SQL_UPDATE = "UPDATE " + Tb_Prefix + "Ads SET " +
            "Zone_ID=@Zone_ID,Ad_Name=@Ad_Name,Ad_Link=@Ad_Link,Ad_Target=@Ad_Target,Ad_Text=@Ad_Text,Ad_FilePath=@Ad_FilePath,Ad_BgImage=@Ad_BgImage,Ad_BgColor=@Ad_BgColor,Ad_Type=@Ad_Type,Ad_Height=@Ad_Height,Ad_Width=@Ad_Width,Ad_BeginTime=@Ad_BeginTime,Ad_EndTime=@Ad_EndTime,Ad_MaxHits=@Ad_MaxHits,Ad_Hits=@Ad_Hits,Ad_State=@Ad_State,Add_Time=@Add_Time,Order_Index=@Order_Index WHERE Ad_ID=@Ad_ID";
        /// <summary>
        /// The increment happens inside the database statement, so the current hit count never has
        /// to be read into the application first.
        /// </summary>
        private string SQL_UPDATE_HITS = "UPDATE " + Tb_Prefix + "Ads SET Ad_Hits=Ad_Hits+1 WHERE Ad_ID=@Ad_ID";
        private string SQL_UPDATE_IMAGE = "UPDATE " + Tb_Prefix + "Ads SET Ad_FilePath=@Ad_FilePath WHERE Ad_ID=@Ad_ID";
        private string SQL_UPDATE_BGIMAGE = "UPDATE " + Tb_Prefix + "Ads SET Ad_BgImage=@Ad_BgImage WHERE Ad_ID=@Ad_ID";
        private string SQL_UPDATE_ORDERINDEX = "Update " + Tb_Prefix + "Ads SET Order_Index=@Order_Index WHERE Ad_ID=@Ad_ID";
        private string SQL_GETENTITY = "SELECT * FROM " + Tb_Prefix + "Ads WHERE Ad_ID=@Ad_ID";
        /// <summary>
        /// Fetches whole rows, but ExistsByID only tests whether the reader returns a first row.
        /// </summary>
        private string SQL_EXISTS_BY_ID = "SELECT * FROM " + Tb_Prefix + "Ads WHERE Ad_ID=@Ad_ID";
        private string SQL_EXISTS_BY_NAME = "SELECT * FROM " + Tb_Prefix + "Ads WHERE Ad_Name=@Ad_Name";
        private string SQL_GETLIST = "SELECT * FROM " + Tb_Prefix + "Ads";
        private string SQL_GETLIST_CNT = "SELECT COUNT(*) FROM " + Tb_Prefix + "Ads";
        /// <summary>
        /// The {0} placeholder is filled with the row count by string.Format in GetTopXDataList.
        /// </summary>
        private string SQL_GET_TOPX_LIST = "SELECT TOP {0} * FROM " + Tb_Prefix + "Ads";
        /// <summary>
        /// Stored procedure used for paged reads; it receives the table name, filter, key field,
        /// order, page index and page size as parameters.
        /// </summary>
        private string PRO_GETLIST = "va_Pager201301";

        /// <summary>
        /// Shared by the instance: Insert, Update, UpdateHits, UpdateImage, UpdateBgImage and
        /// UpdateOrderIndex each overwrite it before executing, while the read methods declare
        /// locals of the same name instead.
        /// </summary>
        private SqlParameter[] parms;

        #region 公开方法

        /// <summary>
        /// 添加记录。
        /// </summary>
        /// <param name="entity">插入的实体。</param>
        /// <returns>是否成功。</returns>
        public bool Insert(AdInfo entity)
        {
            try
            {
                // All 19 entity values become parameters, including Ad_ID, which the INSERT stores
                // as the key.
                parms = GetParameters(entity);
                int retVal = SQLHelper.ExecuteNonQuery(DBConfig.ConnectionString, CommandType.Text, SQL_INSERT, parms);
                // ExecuteNonQuery returns the affected row count, so a single-row insert yields 1
                // and therefore true.
                return retVal > 0;
            }
            catch (Exception ex)
            { throw new Exception(CODE_PATH + "Ad.Insert(...):" + ex.Message); }
        }

        /// <summary>
        /// 根据记录ID删除记录。
        /// </summary>
        /// <param name="ad_ID">记录ID。</param>
        /// <returns>是否成功。</returns>
        public bool Delete(int ad_ID)
        {
            try
            {
                // A missing ID deletes nothing and returns false rather than throwing.
                SqlParameter[] parm = GetKeyParameter(ad_ID);
                int retVal = SQLHelper.ExecuteNonQuery(DBConfig.ConnectionString, CommandType.Text, SQL_DELETE, parm);
                return retVal > 0;
            }
            catch (Exception ex)
            { throw new Exception(CODE_PATH + "Ad.Delete(...):" + ex.Message); }
        }

        /// <summary>
        /// 更新记录。
        /// </summary>		
        /// <param name="entity">新的实体。</param>
        /// <returns>是否成功。</returns>
        public bool Update(AdInfo entity)
        {
            try
            {
                // Reuses the same 19-parameter set as Insert; here @Ad_ID only drives the WHERE
                // clause, so an unknown ID updates no row and returns false.
                parms = GetParameters(entity);
                int retVal = SQLHelper.ExecuteNonQuery(DBConfig.ConnectionString, CommandType.Text, SQL_UPDATE, parms);
                return retVal > 0;
            }
            catch (Exception ex)
            { throw new Exception(CODE_PATH + "Ad.Update(...):" + ex.Message); }
        }

        /// <summary>
        /// 更新广告访问次数
        /// </summary>
        /// <param name="adID">广告编号</param>
        /// <returns>是否成功。</returns>
        public bool UpdateHits(int adID)
        {
            try
            {
                // Only the key is needed because the statement increments the stored count itself.
                parms = new SqlParameter[] {
					SQLHelper.MakeInParam("@AD_ID", SqlDbType.Int, adID)
				};
                int retVal = SQLHelper.ExecuteNonQuery(DBConfig.ConnectionString, CommandType.Text, SQL_UPDATE_HITS, parms);
                return retVal > 0;
            }
            catch (Exception ex)
            { throw new Exception(CODE_PATH + "Product.Ad(...):" + ex.Message); }
        }

        /// <summary>
        /// 更新一个广告图片地址。
        /// </summary>
        /// <param name="key">广告ID。</param>
        /// <param name="value">图片地址。</param>
        /// <returns>是否成功。</returns>
        public bool UpdateImage(string key, string value)
        {
            try
            {
                // The key arrives as text and is parsed here: "12" becomes 12, while a non-numeric
                // key throws a FormatException that the catch below wraps.
                parms = new SqlParameter[] {
					SQLHelper.MakeInParam("@Ad_FilePath", SqlDbType.VarChar, value),
					SQLHelper.MakeInParam("@Ad_ID", SqlDbType.Int, int.Parse(key))
				};
                int retVal = SQLHelper.ExecuteNonQuery(DBConfig.ConnectionString, CommandType.Text, SQL_UPDATE_IMAGE, parms);
                return retVal > 0;
            }
            catch (Exception ex)
            { throw new Exception(CODE_PATH + "Ad.UpdateImage(...):" + ex.Message); }
        }

        /// <summary>
        /// 更新一个广告背景图片地址。
        /// </summary>
        /// <param name="key">广告ID。</param>
        /// <param name="value">背景图片地址。</param>
        /// <returns>是否成功。</returns>
        public bool UpdateBgImage(string key, string value)
        {
            try
            {
                // Same parsing rule as UpdateImage; only the background image column is written.
                parms = new SqlParameter[] {
					SQLHelper.MakeInParam("@Ad_BgImage", SqlDbType.VarChar, value),
					SQLHelper.MakeInParam("@Ad_ID", SqlDbType.Int, int.Parse(key))
				};
                int retVal = SQLHelper.ExecuteNonQuery(DBConfig.ConnectionString, CommandType.Text, SQL_UPDATE_BGIMAGE, parms);
                return retVal > 0;
            }
            catch (Exception ex)
            { throw new Exception(CODE_PATH + "Ad.UpdateBgImage(...):" + ex.Message); }
        }

        /// <summary>
        /// 更新排序ID
        /// </summary>
        /// <param name="RID">广告ID</param>
        /// <param name="orderIndex">排序ID</param>
        /// <returns>是否成功。</returns>
        public bool UpdateOrderIndex(int RID, int orderIndex)
        {
            try
            {
                // Sets one row's sort position without touching its other columns.
                parms = new SqlParameter[] {
					SQLHelper.MakeInParam("@Order_Index", SqlDbType.Int, orderIndex),
					SQLHelper.MakeInParam("@Ad_ID", SqlDbType.Int, RID)
				};
                int retVal = SQLHelper.ExecuteNonQuery(DBConfig.ConnectionString, CommandType.Text, SQL_UPDATE_ORDERINDEX, parms);
                return retVal > 0;
            }
            catch (Exception ex)
            { throw new Exception(CODE_PATH + "Ad.UpdateOrderIndex(...):" + ex.Message); }
        }

        /// <summary>
        /// 是否存在该记录
        /// </summary>
        /// <param name="ad_ID">广告ID</param>
        /// <returns>是否存在</returns>
        public bool ExistsByID(int ad_ID)
        {
            // Stays false when the reader yields no row, so a missing ID returns false.
            bool result = false;
            try
            {
                SqlParameter[] prams = GetKeyParameter(ad_ID);
                SqlDataReader reader = SQLHelper.ExecuteReader(DBConfig.ConnectionString, CommandType.Text, SQL_EXISTS_BY_ID, prams);
                if (reader.Read())
                {
                    result = true;
                }
                // The reader is closed only after Read has been called, because the result is
                // taken from that call.
                reader.Close();
                return result;
            }
            catch (Exception ex)
            { throw new Exception(CODE_PATH + "Ad.ExistsByID(...):" + ex.Message); }
        }

        /// <summary>
        /// 是否存在该记录
        /// </summary>
        /// <param name="ad_Name">广告名称</param>
        /// <returns>是否存在</returns>
        public bool ExistsByName(string ad_Name)
        {
            bool result = false;
            try
            {
                // Local array that shadows the parms field, so this lookup leaves the field
                // unchanged.
                SqlParameter[] parms = new SqlParameter[] {
					SQLHelper.MakeInParam("@Ad_Name", SqlDbType.VarChar, ad_Name)
				};
                SqlDataReader reader = SQLHelper.ExecuteReader(DBConfig.ConnectionString, CommandType.Text, SQL_EXISTS_BY_NAME, parms);
                if (reader.Read())
                {
                    result = true;
                }
                reader.Close();
                return result;
            }
            catch (Exception ex)
            { throw new Exception(CODE_PATH + "Ad.ExistsByName(...):" + ex.Message); }
        }

        /// <summary>
        /// 根据主键获取广告实体
        /// </summary>
        /// <param name="ad_ID">广告ID</param>
        /// <returns>广告实体</returns>
        public AdInfo GetEntity(int ad_ID)
        {
            // Created before the query runs, so when no row matches, the caller gets a freshly
            // constructed AdInfo with its default values rather than null.
            AdInfo entity = new AdInfo();
            try
            {
                SqlParameter[] parms = GetKeyParameter(ad_ID);
                SqlDataReader dr = SQLHelper.ExecuteReader(DBConfig.ConnectionString, CommandType.Text, SQL_GETENTITY, parms);
                if (dr.Read())
                {
                    FillEntity(entity, dr);
                }
                dr.Close();
                return entity;
            }
            catch (Exception ex)
            { throw new Exception(CODE_PATH + "GetEntity(...):" + ex.Message); }
        }

        /// <summary>
        /// 把读取器记录填充到实体类中
        /// </summary>
        /// <param name="entity">要填充的实体</param>
        /// <param name="dr">数据读取器</param>
        private void FillEntity(AdInfo entity, SqlDataReader dr)
        {
            // Unlike ConvertDataRowToEntity, nothing here checks for DBNull: a NULL in a text
            // column becomes an empty string through ToString, while a NULL in a numeric or date
            // column makes Convert throw, which GetEntity wraps.
            entity.Ad_ID = Convert.ToInt32(dr["Ad_ID"]);
            entity.Zone_ID = Convert.ToInt32(dr["Zone_ID"]);
            entity.Ad_Name = dr["Ad_Name"].ToString();
            entity.Ad_Link = dr["Ad_Link"].ToString();
            entity.Ad_Target = dr["Ad_Target"].ToString();
            entity.Ad_Text = dr["Ad_Text"].ToString();
            entity.Ad_FilePath = dr["Ad_FilePath"].ToString();
            entity.Ad_BgImage = dr["Ad_BgImage"].ToString();
            entity.Ad_BgColor = dr["Ad_BgColor"].ToString();
            // Type, height and width are kept as text both in the entity and in the parameters
            // built by GetParameters.
            entity.Ad_Type = dr["Ad_Type"].ToString();
            entity.Ad_Height = dr["Ad_Height"].ToString();
            entity.Ad_Width = dr["Ad_Width"].ToString();
            entity.Ad_BeginTime = Convert.ToDateTime(dr["Ad_BeginTime"]);
            entity.Ad_EndTime = Convert.ToDateTime(dr["Ad_EndTime"]);
            entity.Ad_MaxHits = Convert.ToInt32(dr["Ad_MaxHits"]);
            entity.Ad_Hits = Convert.ToInt32(dr["Ad_Hits"]);
            entity.Ad_State = dr["Ad_State"].ToString();
            entity.Add_Time = Convert.ToDateTime(dr["Add_Time"]);
            entity.Order_Index = Convert.ToInt32(dr["Order_Index"]);
        }

        /// <summary>
        /// 获取所有记录，按指定条件查询。
        /// </summary>
        /// <param name="sqlFilter">SQL查询条件，但不包含关键字WHERE。</param>
        /// <param name="orderBy">排序方式，多个字段排序用“，”分隔。</param>
        /// <returns>DataTable对象。</returns>
        public DataTable GetDataList(string sqlFilter, string orderBy)
        {
            // A null filter is treated as no filter.
            sqlFilter = sqlFilter == null ? string.Empty : sqlFilter;
            // The upper-cased, trimmed copy is used only for the prefix checks, and the original
            // text goes into the query; for example, " where Zone_ID=3" becomes "WHERE ZONE_ID=3"
            // and is rejected.
            string sqlFilter1 = sqlFilter.ToUpper().Trim();
            if (sqlFilter1.StartsWith("WHERE"))
            { throw new Exception("参数[sqlFilter]的值不能以\"where\"开头！"); }
            if (sqlFilter1.StartsWith("AND"))
            { throw new Exception("参数[sqlFilter]的值不能以\"and\"开头！"); }
            string query = SQL_GETLIST;
            // The fragment is appended after "1=1 AND", so a filter of "Zone_ID=3" with orderBy
            // "Order_Index DESC" gives SELECT * FROM <prefix>Ads WHERE 1=1 AND Zone_ID=3 ORDER BY
            // Order_Index DESC.
            if (!string.IsNullOrEmpty(sqlFilter))
            { query += " WHERE 1=1 AND " + sqlFilter; }
            if (!string.IsNullOrEmpty(orderBy))
            { query += " ORDER BY " + orderBy; }
            try
            {
                DataSet ds = SQLHelper.ExecuteDataset(DBConfig.ConnectionString, CommandType.Text, query);
                // The query returns a single result set, so the first table holds all matching
                // rows.
                return ds.Tables[0];
            }
            catch (Exception ex)
            { throw new Exception(CODE_PATH + "Ad.GetDataList(...):" + ex.Message); }
        }

        /// <summary>
        /// 获取记录集，按页获取，按指定条件查询。
        /// </summary>
        /// <param name="currPage">当前页码。</param>
        /// <param name="pageSize">页面大小。</param>
        /// <param name="sqlFilter">SQL查询条件，但不包含关键字WHERE。</param>
        /// <param name="orderBy">排序方式，多个字段排序用“，”分隔。</param>
        /// <returns>DataTable对象。</returns>
        public DataTable GetDataList(int currPage, int pageSize, string sqlFilter, string orderBy)
        {
            // Same null handling and leading-keyword checks as the unpaged GetDataList; as there,
            // they run outside the try, so a rejection reaches the caller without the CODE_PATH
            // prefix.
            sqlFilter = sqlFilter == null ? string.Empty : sqlFilter;
            string sqlFilter1 = sqlFilter.ToUpper().Trim();
            if (sqlFilter1.StartsWith("WHERE"))
            { throw new Exception("参数[sqlFilter]的值不能以\"where\"开头！"); }
            if (sqlFilter1.StartsWith("AND"))
            { throw new Exception("参数[sqlFilter]的值不能以\"and\"开头！"); }
            // The filter and sort text go to the stored procedure as parameter values, and the
            // procedure is told that Ad_ID is the key field.
            SqlParameter[] parms = {
				SQLHelper.MakeInParam("@TableName",SqlDbType.VarChar,(Tb_Prefix+"Ads")),
				SQLHelper.MakeInParam("@SqlFilter",SqlDbType.VarChar,sqlFilter),
				SQLHelper.MakeInParam("@KeyFieldName",SqlDbType.VarChar,"Ad_ID"),
				SQLHelper.MakeInParam("@OrderBy",SqlDbType.VarChar,orderBy),
				SQLHelper.MakeInParam("@PageIndex",SqlDbType.Int,currPage),
				SQLHelper.MakeInParam("@PageSize",SqlDbType.Int,pageSize),
			};
            DataTable dt;
            try
            {
                // Calls the paging procedure with the inherited ConnectionString member.
                DataSet ds = SQLHelper.ExecuteDataset(ConnectionString, CommandType.StoredProcedure, PRO_GETLIST, parms);
                dt = ds.Tables[0];
            }
            catch (Exception ex)
            { throw new Exception(CODE_PATH + "Ad.GetDataList(...):" + ex.Message); }
            return dt;
        }

        /// <summary>
        /// 获取指定过滤条件的记录数。
        /// </summary>
        /// <param name="sqlFilter">SQL查询条件，但不包含关键字WHERE。</param>
        /// <returns>指定过滤条件的记录数。</returns>
        public int GetDataListCnt(string sqlFilter)
        {
            try
            {
                // Here the checks sit inside the try, so a rejected filter is rethrown with the
                // CODE_PATH prefix added, unlike the other list methods.
                sqlFilter = sqlFilter == null ? string.Empty : sqlFilter;
                string sqlFilter1 = sqlFilter.ToUpper().Trim();
                if (sqlFilter1.StartsWith("WHERE"))
                { throw new Exception("参数[sqlFilter]的值不能以\"where\"开头！"); }
                if (sqlFilter1.StartsWith("AND"))
                { throw new Exception("参数[sqlFilter]的值不能以\"and\"开头！"); }
                // Unlike the list queries, no "1=1 AND" is added: "Zone_ID=3" gives SELECT
                // COUNT(*) FROM <prefix>Ads WHERE Zone_ID=3, and an empty filter leaves only a
                // trailing space.
                if (!string.IsNullOrEmpty(sqlFilter))
                { sqlFilter = "WHERE " + sqlFilter; }
                string query = SQL_GETLIST_CNT + " " + sqlFilter;
                // COUNT(*) comes back as an int, so the direct cast from the scalar object works.
                return (int)SQLHelper.ExecuteScalar(ConnectionString, CommandType.Text, query);
            }
            catch (Exception ex)
            { throw new Exception(CODE_PATH + "Ad.GetDataListCnt(...):" + ex.Message); }
        }

        /// <summary>
        /// 获取前几条记录，按指定条件查询。
        /// </summary>
        /// <param name="topNum">返回的记录条数。</param>
        /// <param name="sqlFilter">SQL查询条件，但不包含关键字WHERE。</param>
        /// <param name="orderBy">排序方式，多个字段排序用“，”分隔。</param>
        /// <returns>DataTable对象。</returns>
        public DataTable GetTopXDataList(int topNum, string sqlFilter, string orderBy)
        {
            sqlFilter = sqlFilter == null ? string.Empty : sqlFilter;
            string sqlFilter1 = sqlFilter.ToUpper().Trim();
            if (sqlFilter1.StartsWith("WHERE"))
            { throw new Exception("参数[sqlFilter]的值不能以\"where\"开头！"); }
            if (sqlFilter1.StartsWith("AND"))
            { throw new Exception("参数[sqlFilter]的值不能以\"and\"开头！"); }
            // The count is written into the SQL text: a topNum of 5 gives SELECT TOP 5 * FROM
            // <prefix>Ads, and 0 returns an empty table.
            string query = string.Format(SQL_GET_TOPX_LIST, topNum.ToString());
            if (!string.IsNullOrEmpty(sqlFilter))
            { query += " WHERE 1=1 AND " + sqlFilter; }
            if (!string.IsNullOrEmpty(orderBy))
            { query += " ORDER BY " + orderBy; }
            try
            {
                DataSet ds = SQLHelper.ExecuteDataset(DBConfig.ConnectionString, CommandType.Text, query);
                // As in GetDataList, the single result set is returned as the first table.
                return ds.Tables[0];
            }
            catch (Exception ex)
            { throw new Exception(CODE_PATH + "GetTopXDataList(...):" + ex.Message); }
        }
        #endregion

        #region 内部方法
        /// <summary>
        /// 获取参数列表
        /// </summary>
        /// <param name="entity">广告实体</param>
        /// <returns>参数列表</returns>
        private SqlParameter[] GetParameters(AdInfo entity)
        {
            // Parameters are matched by name, so their order here does not matter, but each name
            // must appear in both SQL_INSERT and SQL_UPDATE, which share this array.
            SqlParameter[] parms = {
				SQLHelper.MakeInParam("@Ad_ID",SqlDbType.Int,entity.Ad_ID),
				SQLHelper.MakeInParam("@Zone_ID",SqlDbType.Int,entity.Zone_ID),
				SQLHelper.MakeInParam("@Ad_Name",SqlDbType.VarChar,entity.Ad_Name),
				SQLHelper.MakeInParam("@Ad_Link",SqlDbType.VarChar,entity.Ad_Link),
				SQLHelper.MakeInParam("@Ad_Target",SqlDbType.VarChar,entity.Ad_Target),
				SQLHelper.MakeInParam("@Ad_Text",SqlDbType.VarChar,entity.Ad_Text),
				SQLHelper.MakeInParam("@Ad_FilePath",SqlDbType.VarChar,entity.Ad_FilePath),
				SQLHelper.MakeInParam("@Ad_BgImage",SqlDbType.VarChar,entity.Ad_BgImage),
				SQLHelper.MakeInParam("@Ad_BgColor",SqlDbType.VarChar,entity.Ad_BgColor),
				SQLHelper.MakeInParam("@Ad_Type",SqlDbType.VarChar,entity.Ad_Type),
				SQLHelper.MakeInParam("@Ad_Height",SqlDbType.VarChar,entity.Ad_Height),
				SQLHelper.MakeInParam("@Ad_Width",SqlDbType.VarChar,entity.Ad_Width),
				SQLHelper.MakeInParam("@Ad_BeginTime",SqlDbType.DateTime,entity.Ad_BeginTime),
				SQLHelper.MakeInParam("@Ad_EndTime",SqlDbType.DateTime,entity.Ad_EndTime),
				SQLHelper.MakeInParam("@Ad_MaxHits",SqlDbType.Int,entity.Ad_MaxHits),
				SQLHelper.MakeInParam("@Ad_Hits",SqlDbType.Int,entity.Ad_Hits),
				SQLHelper.MakeInParam("@Ad_State",SqlDbType.VarChar,entity.Ad_State),
				SQLHelper.MakeInParam("@Add_Time",SqlDbType.DateTime,entity.Add_Time),
				SQLHelper.MakeInParam("@Order_Index",SqlDbType.Int,entity.Order_Index)
			};
            return parms;
        }

        /// <summary>
        /// 根据主键获取参数值
        /// </summary>
        /// <param name="ad_ID">主键ID</param>
        /// <returns>参数列表</returns>
        private SqlParameter[] GetKeyParameter(int ad_ID)
        {
            // Single key parameter used by Delete, ExistsByID and GetEntity, whose statements all
            // filter on @Ad_ID.
            SqlParameter[] parms = {
                SQLHelper.MakeInParam("@Ad_ID",SqlDbType.Int,ad_ID)
            };
            return parms;
        }

        /// <summary>
        /// 把通用数据表行转换为【广告】实体
        /// </summary>
        /// <param name="row">数据行对象</param>
        /// <returns>【广告】实体</returns>
        public AdInfo ConvertDataRowToEntity(DataRow row)
        {
            // Each column is copied only when it is not DBNull, so NULL columns leave the defaults
            // of a new AdInfo in place. Every listed column must exist in the row's table, which
            // holds for tables from GetDataList and GetTopXDataList because they select every
            // column.
            AdInfo acc = new AdInfo();
            if (row["Ad_ID"] != DBNull.Value)
            { acc.Ad_ID = Convert.ToInt32(row["Ad_ID"]); }
            if (row["Zone_ID"] != DBNull.Value)
            { acc.Zone_ID = Convert.ToInt32(row["Zone_ID"]); }
            if (row["Ad_Name"] != DBNull.Value)
            { acc.Ad_Name = row["Ad_Name"].ToString(); }
            if (row["Ad_Link"] != DBNull.Value)
            { acc.Ad_Link = row["Ad_Link"].ToString(); }
            if (row["Ad_Target"] != DBNull.Value)
            { acc.Ad_Target = row["Ad_Target"].ToString(); }
            if (row["Ad_Text"] != DBNull.Value)
            { acc.Ad_Text = row["Ad_Text"].ToString(); }
            if (row["Ad_FilePath"] != DBNull.Value)
            { acc.Ad_FilePath = row["Ad_FilePath"].ToString(); }
            if (row["Ad_BgImage"] != DBNull.Value)
            { acc.Ad_BgImage = row["Ad_BgImage"].ToString(); }
            if (row["Ad_BgColor"] != DBNull.Value)
            { acc.Ad_BgColor = row["Ad_BgColor"].ToString(); }
            if (row["Ad_Type"] != DBNull.Value)
            { acc.Ad_Type = row["Ad_Type"].ToString(); }
            if (row["Ad_Height"] != DBNull.Value)
            { acc.Ad_Height = row["Ad_Height"].ToString(); }
            if (row["Ad_Width"] != DBNull.Value)
            { acc.Ad_Width = row["Ad_Width"].ToString(); }
            if (row["Ad_BeginTime"] != DBNull.Value)
            { acc.Ad_BeginTime = Convert.ToDateTime(row["Ad_BeginTime"]); }
            if (row["Ad_EndTime"] != DBNull.Value)
            { acc.Ad_EndTime = Convert.ToDateTime(row["Ad_EndTime"]); }
            if (row["Ad_MaxHits"] != DBNull.Value)
            { acc.Ad_MaxHits = Convert.ToInt32(row["Ad_MaxHits"]); }
            if (row["Ad_Hits"] != DBNull.Value)
            { acc.Ad_Hits = Convert.ToInt32(row["Ad_Hits"]); }
            if (row["Ad_State"] != DBNull.Value)
            { acc.Ad_State = row["Ad_State"].ToString(); }
            if (row["Add_Time"] != DBNull.Value)
            { acc.Add_Time = Convert.ToDateTime(row["Add_Time"]); }
            if (row["Order_Index"] != DBNull.Value)
            { acc.Order_Index = Convert.ToInt32(row["Order_Index"]); }
            // Returns the entity with every non-null column applied.
            return acc;
        }
        #endregion

    }
}

/*
 * Reads and writes rows of the prefixed Ads table through SQLHelper, using SQL text built once per
 * instance from the table prefix. Writes bind AdInfo fields as named parameters, while list
 * queries splice caller-supplied filter and ORDER BY text directly into the statement after
 * rejecting filters that begin with WHERE or AND. Single rows come back as AdInfo through
 * FillEntity, and rows from the returned DataTables can be turned into AdInfo with
 * ConvertDataRowToEntity. Each public method rethrows failures as a plain Exception whose message
 * starts with a location prefix.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using PRINENOR.Modules.Portal.Core.Config;
using PRINENOR.Modules.Portal.Core.Models.CM;
using PRINENOR.Utils;

namespace PRINENOR.Modules.Portal.Core.DataAccess.CM
{
    ///<summary>
    ///广告表数据访问类
    ///</summary>
    public class Ad : DAOBase
    {
        /// <summary>
        /// Static, so it is set during type initialization, before the instance SQL strings below
        /// concatenate it; every statement targets the table named prefix + "Ads".
        /// </summary>
        private static string Tb_Prefix = DBConfig.Tb_Prefix;
        /// <summary>
        /// Prepended to most rethrown messages so a caller can tell which method failed, e.g.
        /// "DAL.Ad.Ad.Insert(...):" followed by the inner message.
        /// </summary>
        private const string CODE_PATH = "DAL.Ad.";

        #region sql语句定义
        /// <summary>
        /// Lists Ad_ID explicitly, so the ID written is whatever the caller set on the entity;
        /// column order here has no effect because the values bind by parameter name.
        /// </summary>
        private string SQL_INSERT =
            "INSERT INTO " + Tb_Prefix + "Ads(" +
            "Ad_ID," +
            "Zone_ID,Ad_Name,Ad_Link,Ad_Target,Ad_Text,Ad_FilePath,Ad_BgImage,Ad_BgColor,Ad_Type,Ad_Height,Ad_Width,Ad_BeginTime,Ad_EndTime,Ad_MaxHits,Ad_Hits,Ad_State,Add_Time,Order_Index" +
            ")VALUES(" +
            "@Ad_ID,@Zone_ID,@Ad_Name,@Ad_Link,@Ad_Target,@Ad_Text,@Ad_FilePath,@Ad_BgImage,@Ad_BgColor,@Ad_Type,@Ad_Height,@Ad_Width,@Ad_BeginTime,@Ad_EndTime,@Ad_MaxHits,@Ad_Hits,@Ad_State,@Add_Time,@Order_Index)";
        /// <summary>
        /// Matches on the key only, so at most the row with that Ad_ID is removed.
        /// </summary>
        private string SQL_DELETE = "DELETE FROM " + Tb_Prefix + "Ads WHERE Ad_ID=@Ad_ID";
        /// <summary>
        /// Rewrites every column except the key from the entity, so any field the caller left at
        /// its default overwrites the stored value.
        /// </summary>
        private string SQL_UPDATE =
            "UPDATE " + Tb_Prefix +
            "Ads SET Zone_ID=@Zone_ID,Ad_Name=@Ad_Name,Ad_Link=@Ad_Link,Ad_Target=@Ad_Target,Ad_Text=@Ad_Text,Ad_FilePath=@Ad_FilePath,Ad_BgImage=@Ad_BgImage,Ad_BgColor=@Ad_BgColor,Ad_Type=@Ad_Type,Ad_Height=@Ad_Height,Ad_Width=@Ad_Width,Ad_BeginTime=@Ad_BeginTime,Ad_EndTime=@Ad_EndTime,Ad_MaxHits=@Ad_MaxHits,Ad_Hits=@Ad_Hits,Ad_State=@Ad_State,Add_Time=@Add_Time,Order_Index=@Order_Index " +
            " WHERE Ad_ID=@Ad_ID";

        /// <summary>
        /// The increment happens inside the database in one statement, so the current count never
        /// has to be read first.
        /// </summary>
        private string SQL_UPDATE_HITS = "UPDATE " + Tb_Prefix + "Ads SET" +
                                           " Ad_Hits=Ad_Hits+1" +
                                           " WHERE Ad_ID=@Ad_ID";

        private string SQL_UPDATE_IMAGE = "UPDATE " + Tb_Prefix + "Ads SET" +
                                            " Ad_FilePath=@Ad_FilePath" +
                                            " WHERE Ad_ID=@Ad_ID";
        private string SQL_UPDATE_BGIMAGE = "UPDATE " + Tb_Prefix + "Ads SET" +
                                              " Ad_BgImage=@Ad_BgImage" +
                                              " WHERE Ad_ID=@Ad_ID";

        /// <summary>
        /// Touches only Order_Index, leaving every other column of the row unchanged.
        /// </summary>
        private string SQL_UPDATE_ORDERINDEX = "Update " + Tb_Prefix + "Ads SET" +
            " Order_Index=@Order_Index" +
            " WHERE Ad_ID=@Ad_ID";

        private string SQL_GETENTITY = "SELECT * FROM " + Tb_Prefix + "Ads WHERE Ad_ID=@Ad_ID";
        /// <summary>
        /// Selects full rows, but the callers only test whether a first row exists.
        /// </summary>
        private string SQL_EXISTS_BY_ID = "SELECT * FROM " + Tb_Prefix + "Ads WHERE Ad_ID=@Ad_ID";
        private string SQL_EXISTS_BY_NAME = "SELECT * FROM " + Tb_Prefix + "Ads WHERE Ad_Name=@Ad_Name";
        private string SQL_GETLIST = "SELECT * FROM " + Tb_Prefix + "Ads";

        private string SQL_GETLIST_CNT = "SELECT COUNT(*) FROM " + Tb_Prefix + "Ads";

        /// <summary>
        /// The {0} placeholder receives the row count in GetTopXDataList through string.Format.
        /// </summary>
        private string SQL_GET_TOPX_LIST = "SELECT TOP {0} * FROM " + Tb_Prefix + "Ads";

        /// <summary>
        /// Stored procedure used for paged reads; it receives the table name, filter, key column,
        /// ordering and page values as parameters.
        /// </summary>
        private string PRO_GETLIST = "va_Pager201301";
        #endregion

        /// <summary>
        /// Shared per-instance slot that Insert, Update and the single-field updates assign before
        /// executing; Delete, the Exists methods and the readers use locals of the same name
        /// instead.
        /// </summary>
        SqlParameter[] parms = null;

        #region 写入
        ///<summary>
        /// 写入一条记录
        ///</summary>
        public bool Insert(AdInfo entity)
        {
            try
            {
                // Builds all nineteen parameters, including @Ad_ID, which the insert statement
                // uses as a value.
                parms = GetParameters(entity);
                int rowsAffected = SQLHelper.ExecuteNonQuery(DBConfig.ConnectionString, CommandType.Text, SQL_INSERT, parms);
                // True when at least one row was written.
                return rowsAffected > 0;
            }
            catch (Exception ex)
            {
                // Only the inner message is carried over, so the original exception type and stack
                // trace are not preserved.
                throw new Exception(CODE_PATH + "Ad.Insert(...):" + ex.Message);
            }
        }
        #endregion

        #region 删除
        ///<summary>
        /// 删除一条记录
        ///</summary>
        public bool Delete(int ad_ID)
        {
            try
            {
                SqlParameter[] parms = GetKeyParameter(ad_ID);
                int rowsAffected = SQLHelper.ExecuteNonQuery(DBConfig.ConnectionString, CommandType.Text, SQL_DELETE, parms);
                // False when no row had that ID, so deleting a missing ad is reported rather than
                // thrown.
                return rowsAffected > 0;
            }
            catch (Exception ex)
            {
                throw new Exception(CODE_PATH + "Ad.Delete(...):" + ex.Message);
            }
        }
        #endregion

        #region 更新

        ///<summary>
        ///修改一条记录
        ///</summary>
        public bool Update(AdInfo entity)
        {
            try
            {
                // Uses the same parameter set as Insert; here @Ad_ID selects the row in the WHERE
                // clause while the other eighteen supply the new values.
                parms = GetParameters(entity);

                int rowsAffected = SQLHelper.ExecuteNonQuery(DBConfig.ConnectionString, CommandType.Text, SQL_UPDATE, parms);
                // False means no row matched entity.Ad_ID, not that the values were unchanged.
                return rowsAffected > 0;
            }
            catch (Exception ex)
            {
                throw new Exception(CODE_PATH + "Ad.Update(...):" + ex.Message);
            }
        }

        ///<summary>
        ///点击加1
        ///</summary>
        public bool UpdateHits(int adID)
        {
            try
            {
                // The parameter is named "@AD_ID" while the statement uses "@Ad_ID"; the two
                // spellings differ only in letter case.
                parms = new SqlParameter[] { 
                    SQLHelper.MakeInParam("@AD_ID",SqlDbType.Int,adID)                    
                };
                int rowsAffected = SQLHelper.ExecuteNonQuery(DBConfig.ConnectionString, CommandType.Text, SQL_UPDATE_HITS, parms);
                // True when the ad existed and its count was raised by one; the count is raised
                // regardless of Ad_MaxHits.
                return rowsAffected > 0;
            }
            catch (Exception ex)
            {
                // Unlike the other methods, this message does not start with CODE_PATH.
                throw new Exception("DAL.Ad.Product.Ad(...):" + ex.Message);
            }
        }

        ///<summary>
        ///用名称/数值更新图片地址
        ///</summary>
        public bool UpdateImage(string key, string value)
        {
            try
            {
                // key must be the numeric ad ID as text; int.Parse throws for non-numeric or
                // out-of-range text, and that error is rewrapped by the catch below.
                parms = new SqlParameter[]{
                    SQLHelper.MakeInParam("@Ad_FilePath",SqlDbType.VarChar,value),
                    SQLHelper.MakeInParam("@Ad_ID",SqlDbType.Int,int.Parse(key))
                };

                int rowsAffected = SQLHelper.ExecuteNonQuery(DBConfig.ConnectionString, CommandType.Text, SQL_UPDATE_IMAGE, parms);
                return rowsAffected > 0;
            }
            catch (Exception ex)
            {
                throw new Exception(CODE_PATH + "Ad.UpdateImage(...):" + ex.Message);
            }
        }

        ///<summary>
        ///用名称/数值更新背景图片地址
        ///</summary>
        public bool UpdateBgImage(string key, string value)
        {
            try
            {
                // Same pattern as UpdateImage: value becomes the new Ad_BgImage and key is parsed
                // into the Ad_ID to match, e.g. key "12" updates the row with ID 12.
                parms = new SqlParameter[]{
                    SQLHelper.MakeInParam("@Ad_BgImage",SqlDbType.VarChar,value),
                    SQLHelper.MakeInParam("@Ad_ID",SqlDbType.Int,int.Parse(key))
                };

                int rowsAffected = SQLHelper.ExecuteNonQuery(DBConfig.ConnectionString, CommandType.Text, SQL_UPDATE_BGIMAGE, parms);
                return rowsAffected > 0;
            }
            catch (Exception ex)
            {
                throw new Exception(CODE_PATH + "Ad.UpdateBgImage(...):" + ex.Message);
            }
        }

        ///<summary>
        ///用关系标识/排序号更新排序号
        ///</summary>
        public bool UpdateOrderIndex(int RID, int orderIndex)
        {
            try
            {
                // RID is bound to @Ad_ID, so it is the ad's own ID; parameter order in the array
                // does not matter because binding is by name.
                parms = new SqlParameter[] { 
                    SQLHelper.MakeInParam("@Order_Index", SqlDbType.Int, orderIndex),	
                     SQLHelper.MakeInParam("@Ad_ID", SqlDbType.Int, RID)                    
                };
                int rowsAffected = SQLHelper.ExecuteNonQuery(DBConfig.ConnectionString, CommandType.Text, SQL_UPDATE_ORDERINDEX, parms);
                return rowsAffected > 0;
            }
            catch (Exception ex)
            {
                throw new Exception(CODE_PATH + "Ad.UpdateOrderIndex(...):" + ex.Message);
            }
        }
        #endregion

        #region 是否存在该记录
        ///<summary>
        ///根据流水号判断是否存在一件记录
        ///</summary>
        public bool ExistsByID(int ad_ID)
        {
            bool result = false;
            try
            {
                // A method-local array, separate from the shared parms field.
                SqlParameter[] parms = GetKeyParameter(ad_ID);
                SqlDataReader rdr = SQLHelper.ExecuteReader(DBConfig.ConnectionString, CommandType.Text, SQL_EXISTS_BY_ID, parms);
                // A single successful Read is enough: any row with that ID makes the result true.
                if (rdr.Read())
                {
                    result = true;
                }
                // The reader is closed before returning; if Read throws, execution jumps to the
                // catch and this close is skipped.
                rdr.Close();
                return result;
            }
            catch (Exception ex)
            {
                throw new Exception(CODE_PATH + "Ad.ExistsByID(...):" + ex.Message);
            }
        }

        ///<summary>
        ///根据名称判断是否存在一件记录
        ///</summary>
        public bool ExistsByName(string ad_Name)
        {
            bool result = false;
            try
            {
                SqlParameter[] parms = new SqlParameter[] {
                    SQLHelper.MakeInParam("@Ad_Name",SqlDbType.VarChar,ad_Name)
                };

                // Compares names with the database's equality rules, so whether "Banner" and
                // "banner" both count as a match depends on the column collation.
                SqlDataReader rdr = SQLHelper.ExecuteReader(DBConfig.ConnectionString, CommandType.Text, SQL_EXISTS_BY_NAME, parms);
                if (rdr.Read())
                {
                    result = true;
                }
                rdr.Close();
                return result;
            }
            catch (Exception ex)
            {
                throw new Exception(CODE_PATH + "Ad.ExistsByName(...):" + ex.Message);
            }
        }

        #endregion

        #region 读取记录实体
        ///<summary>
        ///获取一个实体
        ///</summary>
        public AdInfo GetEntity(int ad_ID)
        {
            // Created before the query, so an ID with no row yields an AdInfo holding only its
            // default field values instead of null.
            AdInfo entity = new AdInfo();
            try
            {
                SqlParameter[] parms = GetKeyParameter(ad_ID);
                SqlDataReader rdr = SQLHelper.ExecuteReader(DBConfig.ConnectionString, CommandType.Text, SQL_GETENTITY, parms);
                if (rdr.Read())
                {
                    // Only the first row is used; the key makes more than one row impossible to
                    // match anyway.
                    FillEntity(entity, rdr);
                }
                rdr.Close();
                return entity;
            }
            catch (Exception ex)
            {
                // This message omits the "Ad." segment that the other methods include after
                // CODE_PATH.
                throw new Exception(CODE_PATH + "GetEntity(...):" + ex.Message);
            }
        }

        ///<summary>
        ///填充实体
        ///</summary>
        private void FillEntity(AdInfo entity, SqlDataReader dr)
        {
            entity.Ad_ID = Convert.ToInt32(dr["Ad_ID"]);
            entity.Zone_ID = Convert.ToInt32(dr["Zone_ID"]);
            entity.Ad_Name = dr["Ad_Name"].ToString();
            entity.Ad_Link = dr["Ad_Link"].ToString();
            entity.Ad_Target = dr["Ad_Target"].ToString();
            entity.Ad_Text = dr["Ad_Text"].ToString();
            entity.Ad_FilePath = dr["Ad_FilePath"].ToString();
            entity.Ad_BgImage = dr["Ad_BgImage"].ToString();
            entity.Ad_BgColor = dr["Ad_BgColor"].ToString();
            entity.Ad_Type = dr["Ad_Type"].ToString();
            // Height and width are held as strings, so any text stored in the column is carried
            // through unchanged.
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
        #endregion

        #region 获取记录集
        ///<summary>
        ///获取记录集
        ///</summary>
        public DataTable GetDataList(string sqlFilter, string orderBy)
        {
            // Null is treated as an empty filter so the upper-casing below cannot fail.
            sqlFilter = (sqlFilter == null) ? string.Empty : sqlFilter;
            // The check works on an upper-cased, trimmed copy, so "  where Zone_ID=1" is rejected
            // the same as "WHERE Zone_ID=1"; the untouched original is what gets appended later.
            string sqlfilter = sqlFilter.ToUpper().Trim();
            if (sqlfilter.StartsWith("WHERE"))
            {
                throw new Exception("参数[sqlFilter]的值不能以\"where\"开头！");
            }
            if (sqlfilter.StartsWith("AND"))
            {
                throw new Exception("参数[sqlFilter]的值不能以\"and\"开头！");
            }
            string SqlCmd = SQL_GETLIST;
            if (!string.IsNullOrEmpty(sqlFilter))
            {
                // The filter is added after "1=1 AND", which is why it must not start with WHERE
                // or AND itself; e.g. "Zone_ID=3" gives "... Ads WHERE 1=1 AND Zone_ID=3".
                SqlCmd += " WHERE 1=1 AND " + sqlFilter;
            }
            if (!string.IsNullOrEmpty(orderBy))
            {
                // orderBy is raw SQL, e.g. "Order_Index DESC", appended after the filter so the
                // clause order stays valid.
                SqlCmd += " ORDER BY " + orderBy;
            }
            try
            {
                DataSet ds = SQLHelper.ExecuteDataset(DBConfig.ConnectionString, CommandType.Text, SqlCmd);
                // The first table of the returned set holds the selected rows.
                DataTable dataTable = ds.Tables[0];
                return dataTable;
            }
            catch (Exception ex)
            {
                throw new Exception(CODE_PATH + "Ad.GetDataList(...):" + ex.Message);
            }
        }

        ///<summary>
        ///获取记录集
        ///</summary>
        public DataTable GetDataList(int currPage, int pageSize, string sqlFilter, string orderBy)
        {
            // Same null handling and prefix checks as the unpaged overload; here the filter is not
            // spliced into SQL text in this method but passed as a parameter to the paging
            // procedure.
            sqlFilter = (sqlFilter == null) ? string.Empty : sqlFilter;
            string sqlfilter = sqlFilter.ToUpper().Trim();
            if (sqlfilter.StartsWith("WHERE"))
            {
                throw new Exception("参数[sqlFilter]的值不能以\"where\"开头！");
            }
            if (sqlfilter.StartsWith("AND"))
            {
                throw new Exception("参数[sqlFilter]的值不能以\"and\"开头！");
            }
            // currPage and pageSize are passed through unchanged; how the procedure applies them,
            // including whether pages count from zero or one, is decided inside it.
            SqlParameter[] parms = new SqlParameter[]{
                    SQLHelper.MakeInParam("@TableName",SqlDbType.VarChar,Tb_Prefix + "Ads"),
                    SQLHelper.MakeInParam("@SqlFilter",SqlDbType.VarChar,sqlFilter),
                    SQLHelper.MakeInParam("@KeyFieldName",SqlDbType.VarChar,"Ad_ID"),
                    SQLHelper.MakeInParam("@OrderBy",SqlDbType.VarChar,orderBy),
                    SQLHelper.MakeInParam("@PageIndex",SqlDbType.Int,currPage),
                    SQLHelper.MakeInParam("@PageSize",SqlDbType.Int,pageSize)
                };
            try
            {
                // Uses the ConnectionString member visible here rather than
                // DBConfig.ConnectionString used by the other methods.
                DataSet ds = SQLHelper.ExecuteDataset(ConnectionString, CommandType.StoredProcedure, PRO_GETLIST, parms);
                DataTable dataTable = ds.Tables[0];
                return dataTable;
            }
            catch (Exception ex)
            {
                throw new Exception(CODE_PATH + "Ad.GetDataList(...):" + ex.Message);
            }
        }

        ///<summary>
        ///获取记录集总数
        ///</summary>
        public int GetDataListCnt(string sqlFilter)
        {
            try
            {
                // These checks sit inside the try, so a rejected filter is rethrown with the
                // CODE_PATH prefix, unlike in the list methods where the check runs before the
                // try.
                sqlFilter = (sqlFilter == null) ? string.Empty : sqlFilter;
                string sqlfilter = sqlFilter.ToUpper().Trim();
                if (sqlfilter.StartsWith("WHERE"))
                {
                    throw new Exception("参数[sqlFilter]的值不能以\"where\"开头！");
                }
                if (sqlfilter.StartsWith("AND"))
                {
                    throw new Exception("参数[sqlFilter]的值不能以\"and\"开头！");
                }
                if (!string.IsNullOrEmpty(sqlFilter))
                {
                    // Here the filter follows WHERE directly without "1=1 AND", e.g. "Zone_ID=3"
                    // gives "SELECT COUNT(*) FROM <prefix>Ads WHERE Zone_ID=3".
                    sqlFilter = "WHERE " + sqlFilter;
                }
                // With an empty filter the statement ends in a harmless trailing space and counts
                // every row.
                string SqlCmd = SQL_GETLIST_CNT + " " + sqlFilter;
                // COUNT(*) returns an int in SQL Server, so the unboxing cast matches the scalar's
                // type.
                int ret = (int)SQLHelper.ExecuteScalar(ConnectionString, CommandType.Text, SqlCmd);
                return ret;
            }
            catch (Exception ex)
            {
                throw new Exception(CODE_PATH + "Ad.GetDataListCnt(...):" + ex.Message);
            }
        }

        ///<summary>
        ///获取TOP X 记录集
        ///</summary>
        public DataTable GetTopXDataList(int topNum, string sqlFilter, string orderBy)
        {
            sqlFilter = (sqlFilter == null) ? string.Empty : sqlFilter;
            string sqlfilter = sqlFilter.ToUpper().Trim();
            if (sqlfilter.StartsWith("WHERE"))
            {
                throw new Exception("参数[sqlFilter]的值不能以\"where\"开头！");
            }
            if (sqlfilter.StartsWith("AND"))
            {
                throw new Exception("参数[sqlFilter]的值不能以\"and\"开头！");
            }

            // topNum is inserted as literal text, e.g. 5 gives "SELECT TOP 5 * FROM <prefix>Ads".
            string SqlCmd = string.Format(SQL_GET_TOPX_LIST, topNum.ToString());
            if (!string.IsNullOrEmpty(sqlFilter))
            {
                // Filter and ordering are appended after TOP exactly as in the unpaged
                // GetDataList, so TOP applies to the filtered, ordered result.
                SqlCmd += " WHERE 1=1 AND " + sqlFilter;
            }
            if (!string.IsNullOrEmpty(orderBy))
            {
                SqlCmd += " ORDER BY " + orderBy;
            }
            try
            {
                DataSet ds = SQLHelper.ExecuteDataset(DBConfig.ConnectionString, CommandType.Text, SqlCmd);
                DataTable dataTable = ds.Tables[0];
                return dataTable;
            }
            catch (Exception ex)
            {
                throw new Exception(CODE_PATH + "GetTopXDataList(...):" + ex.Message);
            }
        }
        #endregion

        #region 返回参数组
        ///<summary>
        ///获取参数组
        ///</summary>
        private SqlParameter[] GetParameters(AdInfo entity)
        {
            // Maps every AdInfo field to a parameter with a fixed SQL type; Insert and Update both
            // depend on these names matching the @ names in their statements.
            SqlParameter[] parameters = {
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
            return parameters;
        }

        ///<summary>
        ///获取参数组
        ///</summary>
        private SqlParameter[] GetKeyParameter(int ad_ID)
        {
            // One-element array used wherever only the key is needed: Delete, ExistsByID and
            // GetEntity.
            SqlParameter[] parameters = {
				SQLHelper.MakeInParam("@Ad_ID",SqlDbType.Int,ad_ID)
			};
            return parameters;
        }
        #endregion

        #region 转换函数
        ///<summary>
        ///转换数据行
        ///</summary>
        public AdInfo ConvertDataRowToEntity(DataRow row)
        {
            // Works on rows from the DataTables returned by the list methods; each column is
            // checked for DBNull first, so NULL columns leave the entity's defaults in place
            // instead of throwing.
            AdInfo entity = new AdInfo();
            // Every column read here must exist in the row's table, so rows from a query that
            // selects fewer columns would make the indexer throw.
            if (row["Ad_ID"] != DBNull.Value)
            {
                entity.Ad_ID = Convert.ToInt32(row["Ad_ID"]);
            }
            if (row["Zone_ID"] != DBNull.Value)
            {
                entity.Zone_ID = Convert.ToInt32(row["Zone_ID"]);
            }
            if (row["Ad_Name"] != DBNull.Value)
            {
                entity.Ad_Name = row["Ad_Name"].ToString();
            }
            if (row["Ad_Link"] != DBNull.Value)
            {
                entity.Ad_Link = row["Ad_Link"].ToString();
            }
            if (row["Ad_Target"] != DBNull.Value)
            {
                entity.Ad_Target = row["Ad_Target"].ToString();
            }
            if (row["Ad_Text"] != DBNull.Value)
            {
                entity.Ad_Text = row["Ad_Text"].ToString();
            }
            if (row["Ad_FilePath"] != DBNull.Value)
            {
                entity.Ad_FilePath = row["Ad_FilePath"].ToString();
            }
            if (row["Ad_BgImage"] != DBNull.Value)
            {
                entity.Ad_BgImage = row["Ad_BgImage"].ToString();
            }
            if (row["Ad_BgColor"] != DBNull.Value)
            {
                entity.Ad_BgColor = row["Ad_BgColor"].ToString();
            }
            if (row["Ad_Type"] != DBNull.Value)
            {
                entity.Ad_Type = row["Ad_Type"].ToString();
            }
            if (row["Ad_Height"] != DBNull.Value)
            {
                entity.Ad_Height = row["Ad_Height"].ToString();
            }
            if (row["Ad_Width"] != DBNull.Value)
            {
                entity.Ad_Width = row["Ad_Width"].ToString();
            }
            // Date columns are converted only when present; a NULL begin or end time keeps
            // whatever default AdInfo gives the field.
            if (row["Ad_BeginTime"] != DBNull.Value)
            {
                entity.Ad_BeginTime = Convert.ToDateTime(row["Ad_BeginTime"]);
            }
            if (row["Ad_EndTime"] != DBNull.Value)
            {
                entity.Ad_EndTime = Convert.ToDateTime(row["Ad_EndTime"]);
            }
            if (row["Ad_MaxHits"] != DBNull.Value)
            {
                entity.Ad_MaxHits = Convert.ToInt32(row["Ad_MaxHits"]);
            }
            if (row["Ad_Hits"] != DBNull.Value)
            {
                entity.Ad_Hits = Convert.ToInt32(row["Ad_Hits"]);
            }
            if (row["Ad_State"] != DBNull.Value)
            {
                entity.Ad_State = row["Ad_State"].ToString();
            }
            if (row["Add_Time"] != DBNull.Value)
            {
                entity.Add_Time = Convert.ToDateTime(row["Add_Time"]);
            }
            if (row["Order_Index"] != DBNull.Value)
            {
                entity.Order_Index = Convert.ToInt32(row["Order_Index"]);
            }
            // The entity is returned even if every column was NULL, carrying only default values
            // in that case.
            return entity;
        }
        #endregion        
    }
}

/*
 * Maps rows of the prefixed CM_Articles table to ArticleInfo objects and back, using SQLHelper for
 * every database call. Writes fill a parameter array from an entity or from a key/value pair, run
 * one statement, and report success when at least one row was affected. Reads either fill a single
 * entity from a data reader or return a DataTable, and ConvertDataRowToEntity turns those table
 * rows back into entities. Every list query takes a caller-written filter fragment, which must not
 * begin with WHERE or AND because the class adds that prefix itself. Failures are rethrown as new
 * exceptions whose message starts with a code path.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using PRINENOR.Utils;
using PRINENOR.Modules.Portal.Core.Config;
using PRINENOR.Modules.Portal.Core.Models.CM;

namespace PRINENOR.Modules.Portal.Core.DataAccess.CM
{
	/// <summary>
	/// Data access class for articles; all SQL text is built from Tb_Prefix, so every statement
	/// targets the same prefixed table.
	/// </summary>
	public class Article : DAOBase
	{
        /// <summary>
        /// Prefix for rethrown error messages; methods append "Article" and the method name, giving
        /// for example "DAL.Article.Article.Insert(...):" followed by the original message.
        /// </summary>
        private const string CODE_PATH = "DAL.Article.";

        #region SQl语句

        private string SQL_INSERT = "INSERT INTO " + Tb_Prefix + "CM_Articles" + "(Category_ID,Title,Title_LinkURL,Content,Summary,Article_Image,Article_Image_Is_ShowInView,Hits,Is_Highlight,Is_SetTop,Is_Headline,Article_Author,Article_From,Attachment,Attachment_Download_Cnt,SEO_Title,SEO_Keywords,SEO_Description,Create_Date,Create_Operator_Code,Create_Operator_Name,Status,Is_Locked)VALUES(@Category_ID,@Title,@Title_LinkURL,@Content,@Summary,@Article_Image,@Article_Image_Is_ShowInView,@Hits,@Is_Highlight,@Is_SetTop,@Is_Headline,@Article_Author,@Article_From,@Attachment,@Attachment_Download_Cnt,@SEO_Title,@SEO_Keywords,@SEO_Description,@Create_Date,@Create_Operator_Code,@Create_Operator_Name,@Status,@Is_Locked)";

        private string SQL_DELETE = "DELETE FROM " + Tb_Prefix + "CM_Articles WHERE Article_ID=@Article_ID";

        /// <summary>
        /// Sets every column from GetParameters except Attachment_Download_Cnt, so a full update
        /// keeps the stored download count but overwrites Hits and Create_Date with whatever the
        /// entity carries.
        /// </summary>
        private string SQL_UPDATE = "UPDATE " + Tb_Prefix + "CM_Articles SET Category_ID=@Category_ID,Title=@Title,Title_LinkURL=@Title_LinkURL,Content=@Content,Summary=@Summary,Article_Image=@Article_Image,Article_Image_Is_ShowInView=@Article_Image_Is_ShowInView,Hits=@Hits,Is_Highlight=@Is_Highlight,Is_SetTop=@Is_SetTop,Is_Headline=@Is_Headline,Article_Author=@Article_Author,Article_From=@Article_From,Attachment=@Attachment,SEO_Title=@SEO_Title,SEO_Keywords=@SEO_Keywords,SEO_Description=@SEO_Description,Create_Date=@Create_Date,Create_Operator_Code=@Create_Operator_Code,Create_Operator_Name=@Create_Operator_Name,Status=@Status,Is_Locked=@Is_Locked WHERE Article_ID=@Article_ID";

        private string SQL_UPDATE_STATUS = "UPDATE " + Tb_Prefix + "CM_Articles SET Status=@Status WHERE Article_ID=@Article_ID";

        private string SQL_UPDATE_LOCKEDSTATUS = "UPDATE " + Tb_Prefix + "CM_Articles SET Is_Locked=@Is_Locked WHERE Article_ID=@Article_ID";

        /// <summary>
        /// The increment happens inside the statement itself, so the current value is never read
        /// into the program first.
        /// </summary>
        private string SQL_UPDATE_HITS = "UPDATE " + Tb_Prefix + "CM_Articles SET Hits=Hits+1 WHERE Article_ID=@Article_ID";

        private string SQL_UPDATE_IMAGE = "UPDATE " + Tb_Prefix + "CM_Articles SET Article_Image=@Article_Image WHERE Article_ID=@Article_ID";

        private string SQL_UPDATE_ATTACHMENT = "UPDATE " + Tb_Prefix + "CM_Articles SET Attachment=@Attachment WHERE Article_ID=@Article_ID";

        private string SQL_UPDATE_ATTACHMENTDOWNLOADCNT = "UPDATE " + Tb_Prefix + "CM_Articles SET Attachment_Download_Cnt=Attachment_Download_Cnt+1 WHERE Article_ID=@Article_ID";

        private string SQL_GETENTITY = "SELECT * FROM " + Tb_Prefix + "CM_Articles WHERE Article_ID=@Article_ID";

        /// <summary>
        /// Selects the same 24 columns that FillEntity and ConvertDataRowToEntity read, so rows
        /// from GetDataList can be converted without a missing-column error.
        /// </summary>
        private string SQL_GETLIST = "SELECT Article_ID,Category_ID,Title,Title_LinkURL,Summary,Article_Image,Hits,Is_Highlight,Is_SetTop,Is_Headline,Article_Author,Article_From,Attachment,SEO_Title,SEO_Keywords,SEO_Description,Create_Date,Create_Operator_Code,Create_Operator_Name,Status,Content,Article_Image_Is_ShowInView,Attachment_Download_Cnt,Is_Locked FROM " + Tb_Prefix + "CM_Articles";

        private string SQL_GETLIST_CNT = "SELECT COUNT(*) FROM " + Tb_Prefix + "CM_Articles";

        /// <summary>
        /// The {0} placeholder is replaced with the row count by string.Format in GetTopXDataList.
        /// </summary>
        private string SQL_GET_TOPX_LIST = "SELECT TOP {0} * FROM " + Tb_Prefix + "CM_Articles";

		/// <summary>
		/// Name of the stored procedure that the paged GetDataList overload calls.
		/// </summary>
		private string PRO_GETLIST="va_Pager201301";

        #endregion

		//对参数数组赋值
		private SqlParameter[] parms;
		
		/// <summary>
		/// Static initializers run before instance field initializers, so the SQL strings above
		/// already see the configured prefix when an instance is built.
		/// </summary>
		private static string Tb_Prefix = DBConfig.Tb_Prefix;

        #region 增加/删除/修改

        /// <summary>
        /// Inserts a new article row built from every field of the entity except its key.
        /// </summary>
        public Boolean Insert(ArticleInfo entity)
        {
            try
            {
                // The shared parms field is overwritten here, as it is by Update and the
                // single-column update methods; Delete and GetEntity use a local array instead.
                parms = GetParameters(entity);
                int result = SQLHelper.ExecuteNonQuery(DBConfig.ConnectionString, CommandType.Text, SQL_INSERT, parms);
                // ExecuteNonQuery's row count becomes the result, so 1 inserted row gives true and
                // 0 gives false.
                return result > 0 ? true : false;
            }
            catch (Exception err)
            {
                // Only the original message text is carried into the new exception, prefixed with
                // the code path.
                throw new Exception(CODE_PATH+"Article" + ".Insert(...):" + err.Message);
            }
        }

        /// <summary>
        /// Deletes by key; an ID that matches no row affects 0 rows and returns false instead of
        /// throwing.
        /// </summary>
        public Boolean Delete(Int32 article_ID)
        {
            try
            {
                SqlParameter[] parms = GetKeyParameter(article_ID);
                int result = SQLHelper.ExecuteNonQuery(DBConfig.ConnectionString, CommandType.Text, SQL_DELETE, parms);
                return result > 0 ? true : false;
            }
            catch (Exception err)
            {
                throw new Exception(CODE_PATH+"Article" + ".Delete(...):" + err.Message);
            }
        }

        /// <summary>
        /// Overwrites the row whose Article_ID matches entity.Article_ID, so the entity must carry
        /// an existing key or nothing changes and false is returned.
        /// </summary>
        public Boolean Update(ArticleInfo entity)
        {
            try
            {
                parms=GetParameters(entity);
                int result=SQLHelper.ExecuteNonQuery(DBConfig.ConnectionString,CommandType.Text,SQL_UPDATE,parms);
                return result>0?true:false;
            }
            catch(Exception err)
            {
                throw new Exception(CODE_PATH+"Article" + ".Update(...):"+err.Message);
            }
        }

        //修改状态
        public Boolean UpdateStatus(string key, string value)
        {
            // key must be the article ID as decimal text; int.Parse throws for anything else, and
            // that error is caught below and rethrown with the method's prefix.
            try
            {
                // The status value is stored as VarChar text exactly as given, with no check on
                // which values are allowed.
                parms = new SqlParameter[]{
                     SQLHelper.MakeInParam("@Status", SqlDbType.VarChar, value)
                    ,SQLHelper.MakeInParam("@Article_ID", SqlDbType.Int, int.Parse(key))
                };
                int result = SQLHelper.ExecuteNonQuery(DBConfig.ConnectionString, CommandType.Text, SQL_UPDATE_STATUS, parms);
                return result > 0 ? true : false;
            }
            catch (Exception err)
            {
                throw new Exception(CODE_PATH + "Article" + ".UpdateStatus(...):" + err.Message);
            }
        }

        //修改锁定状态
        public Boolean UpdateLockedStatus(string key, string value)
        {
            // Follows the same pattern as UpdateStatus, but writes the text value into Is_Locked;
            // key again has to parse as an integer ID.
            try
            {
                parms = new SqlParameter[]{
                     SQLHelper.MakeInParam("@Is_Locked", SqlDbType.VarChar, value)
                    ,SQLHelper.MakeInParam("@Article_ID", SqlDbType.Int, int.Parse(key))
                };
                int result = SQLHelper.ExecuteNonQuery(DBConfig.ConnectionString, CommandType.Text, SQL_UPDATE_LOCKEDSTATUS, parms);
                return result > 0 ? true : false;
            }
            catch (Exception err)
            {
                throw new Exception(CODE_PATH + "Article" + ".UpdateLockedStatus(...):" + err.Message);
            }
        }

        //更新点击数
        public Boolean UpdateHits(Int32 articleID)
        {
            try
            {
                // Only the key is bound, because SQL_UPDATE_HITS adds 1 to the stored value in the
                // database.
                parms = new SqlParameter[]{
                    SQLHelper.MakeInParam("@Article_ID", SqlDbType.Int, articleID)
                };
                int result = SQLHelper.ExecuteNonQuery(DBConfig.ConnectionString, CommandType.Text, SQL_UPDATE_HITS, parms);
                // A missing article gives 0 affected rows and false, so a caller can tell the hit
                // was not counted.
                return result > 0 ? true : false;
            }
            catch (Exception err)
            {
                throw new Exception(CODE_PATH + "Article" + ".UpdateHits(...):" + err.Message);
            }
        }

        //更新图片
        public Boolean UpdateImage(string key, string value)
        {
            try
            {
                // Replaces only the image path column and leaves the rest of the row unchanged;
                // key is parsed the same way as in UpdateStatus.
                parms = new SqlParameter[]{
                     SQLHelper.MakeInParam("@Article_Image", SqlDbType.VarChar, value)
                    ,SQLHelper.MakeInParam("@Article_ID", SqlDbType.Int, int.Parse(key))
                };
                int result = SQLHelper.ExecuteNonQuery(DBConfig.ConnectionString, CommandType.Text, SQL_UPDATE_IMAGE, parms);
                return result > 0 ? true : false;
            }
            catch (Exception err)
            {
                throw new Exception(CODE_PATH + "Article" + ".UpdateImage(...):" + err.Message);
            }
        }

        //更新附件
        public Boolean UpdateAttachment(string key, string value)
        {
            try
            {
                // Replaces only the attachment column; the download counter is not reset by this
                // statement.
                parms = new SqlParameter[]{
                     SQLHelper.MakeInParam("@Attachment", SqlDbType.VarChar, value)
                    ,SQLHelper.MakeInParam("@Article_ID", SqlDbType.Int, int.Parse(key))
                };
                int result = SQLHelper.ExecuteNonQuery(DBConfig.ConnectionString, CommandType.Text, SQL_UPDATE_ATTACHMENT, parms);
                return result > 0 ? true : false;
            }
            catch (Exception err)
            {
                throw new Exception(CODE_PATH + "Article" + ".UpdateAttachment(...):" + err.Message);
            }
        }

        //更新附件下载数
        public Boolean UpdateAttachmentDownloadCnt(Int32 articleID)
        {
            try
            {
                // Like UpdateHits, the increment of Attachment_Download_Cnt is done entirely by
                // the SQL statement.
                parms = new SqlParameter[]{
                    SQLHelper.MakeInParam("@Article_ID", SqlDbType.Int, articleID)
                };
                int result = SQLHelper.ExecuteNonQuery(DBConfig.ConnectionString, CommandType.Text, SQL_UPDATE_ATTACHMENTDOWNLOADCNT, parms);
                return result > 0 ? true : false;
            }
            catch (Exception err)
            {
                throw new Exception(CODE_PATH + "Article" + ".UpdateAttachmentDownloadCnt(...):" + err.Message);
            }
        }

        #endregion

        #region 获取实体

        /// <summary>
        /// Returns a new, empty ArticleInfo instead of null when no row matches, so callers have to
        /// check a field such as Article_ID to detect a miss.
        /// </summary>
        public ArticleInfo GetEntity(Int32 article_ID)
        {
            ArticleInfo entity = new ArticleInfo();
            try
            {
                SqlParameter[] parms = GetKeyParameter(article_ID);
                SqlDataReader dr = SQLHelper.ExecuteReader(DBConfig.ConnectionString, CommandType.Text, SQL_GETENTITY, parms);
                // Only the first row is read; Article_ID is the key in the WHERE clause, so at
                // most one match is expected.
                if (dr.Read())
                {
                    FillEntity(entity, dr);
                }
                dr.Close();
                return entity;
            }
            catch (Exception err)
            {
                // This prefix leaves out the "Article" segment, giving
                // "DAL.Article.GetEntity(...):" followed by the original message.
                throw new Exception(CODE_PATH + "GetEntity(...):" + err.Message);
            }
        }

        /// <summary>
        /// Copies one reader row into the entity; Convert.ToInt32 and Convert.ToDateTime throw on a
        /// DBNull column, while ToString turns DBNull into an empty string.
        /// </summary>
        private void FillEntity(ArticleInfo entity, SqlDataReader dr)
        {
            entity.Article_ID = Convert.ToInt32(dr["Article_ID"]);
            entity.Category_ID = Convert.ToInt32(dr["Category_ID"]);
            entity.Title = dr["Title"].ToString();
            entity.Title_LinkURL = dr["Title_LinkURL"].ToString();
            entity.Content = dr["Content"].ToString();
            entity.Summary = dr["Summary"].ToString();
            entity.Article_Image = dr["Article_Image"].ToString();
            entity.Article_Image_Is_ShowInView = dr["Article_Image_Is_ShowInView"].ToString();
            entity.Hits = Convert.ToInt32(dr["Hits"]);
            entity.Is_Highlight = dr["Is_Highlight"].ToString();
            entity.Is_SetTop = dr["Is_SetTop"].ToString();
            entity.Is_Headline = dr["Is_Headline"].ToString();
            entity.Article_Author = dr["Article_Author"].ToString();
            entity.Article_From = dr["Article_From"].ToString();
            entity.Attachment = dr["Attachment"].ToString();
            entity.Attachment_Download_Cnt = Convert.ToInt32(dr["Attachment_Download_Cnt"]);
            entity.SEO_Title = dr["SEO_Title"].ToString();
            entity.SEO_Keywords = dr["SEO_Keywords"].ToString();
            entity.SEO_Description = dr["SEO_Description"].ToString();
            entity.Create_Date = Convert.ToDateTime(dr["Create_Date"]);
            entity.Create_Operator_Code = dr["Create_Operator_Code"].ToString();
            entity.Create_Operator_Name = dr["Create_Operator_Name"].ToString();
            entity.Status = dr["Status"].ToString();
            entity.Is_Locked = dr["Is_Locked"].ToString();
        }

        #endregion

        #region 获取列表

        /// <summary>
        /// Returns every matching row as a DataTable; sqlFilter is a condition without its keyword,
        /// for example "Status='1'", and orderBy is a column list such as "Create_Date DESC".
        /// </summary>
        public DataTable GetDataList(string sqlFilter, string orderBy)
        {
            // Null is treated as no filter, so the checks below never dereference null.
            sqlFilter = sqlFilter == null ? string.Empty : sqlFilter;

            // The check is case-insensitive and ignores leading spaces, so " where x=1" is
            // rejected too; any filter whose first three letters are AND is also rejected.
            string _really_filter = sqlFilter.ToUpper().Trim();
            // These checks run outside the try block, so their messages reach the caller without
            // the code-path prefix.
            if (_really_filter.StartsWith("WHERE")) { throw new Exception("参数[sqlFilter]的值不能以\"where\"开头！"); }
            if (_really_filter.StartsWith("AND")) { throw new Exception("参数[sqlFilter]的值不能以\"and\"开头！"); }

            string _sql = SQL_GETLIST;
            // With "Status='1'" and orderBy "Hits DESC" the text becomes "... FROM
            // <prefix>CM_Articles WHERE 1=1 AND Status='1' ORDER BY Hits DESC"; "1=1 AND" lets the
            // filter be appended as written.
            if (!string.IsNullOrEmpty(sqlFilter)) _sql += " WHERE 1=1 AND " + sqlFilter;
            if (!string.IsNullOrEmpty(orderBy)) _sql += " ORDER BY " + orderBy;

            try
            {
                DataSet ds = SQLHelper.ExecuteDataset(DBConfig.ConnectionString, CommandType.Text, _sql);
                // The single SELECT produces one result table, which is returned directly.
                return ds.Tables[0];
            }
            catch (Exception err)
            {
                throw new Exception(CODE_PATH + "Article" + ".GetDataList(...):" + err.Message);
            }
        }

        /// <summary>
        /// Paged variant: the same filter rules apply, but paging, filtering and ordering are done
        /// by the stored procedure, not by SQL text built here.
        /// </summary>
        public DataTable GetDataList(Int32 currPage, Int32 pageSize, string sqlFilter, string orderBy)
        {
            sqlFilter = sqlFilter == null ? string.Empty : sqlFilter;

            string _really_filter = sqlFilter.ToUpper().Trim();
            if (_really_filter.StartsWith("WHERE")) { throw new Exception("参数[sqlFilter]的值不能以\"where\"开头！"); }
            if (_really_filter.StartsWith("AND")) { throw new Exception("参数[sqlFilter]的值不能以\"and\"开头！"); }

            // The filter and order are passed as plain parameters, with no WHERE or ORDER BY
            // keyword, together with the table name and Article_ID as the key column for the
            // procedure.
            SqlParameter[] parms = new SqlParameter[]
			{
				SQLHelper.MakeInParam("@TableName", SqlDbType.VarChar, Tb_Prefix+"CM_Articles")
				,SQLHelper.MakeInParam("@SqlFilter", SqlDbType.VarChar, sqlFilter)
				,SQLHelper.MakeInParam("@KeyFieldName", SqlDbType.VarChar, "Article_ID")
				,SQLHelper.MakeInParam("@OrderBy", SqlDbType.VarChar, orderBy)				
				,SQLHelper.MakeInParam("@PageIndex", SqlDbType.Int, currPage)
				,SQLHelper.MakeInParam("@PageSize", SqlDbType.Int, pageSize)
			};

            try
            {
                // This overload uses the ConnectionString member rather than
                // DBConfig.ConnectionString, as GetDataListCnt does; the first table the procedure
                // returns is the page.
                DataSet ds = SQLHelper.ExecuteDataset(ConnectionString, CommandType.StoredProcedure, PRO_GETLIST, parms);
                return ds.Tables[0];
            }
            catch (Exception err)
            {
                throw new Exception(CODE_PATH + "Article" + ".GetDataList(...):" + err.Message);
            }
        }

        /// <summary>
        /// Counts rows for the same filter format as the list methods, which lets a caller combine
        /// it with the paged overload to work out the page count.
        /// </summary>
        public int GetDataListCnt(string sqlFilter)
        {
            try
            {
                sqlFilter = sqlFilter == null ? string.Empty : sqlFilter;

                string _really_filter = sqlFilter.ToUpper().Trim();
                // Here the validation runs inside the try, so these messages are rethrown with the
                // GetDataListCnt code-path prefix.
                if (_really_filter.StartsWith("WHERE")) { throw new Exception("参数[sqlFilter]的值不能以\"where\"开头！"); }
                if (_really_filter.StartsWith("AND")) { throw new Exception("参数[sqlFilter]的值不能以\"and\"开头！"); }
                // Unlike the list methods, no "1=1 AND" is added; "Status='1'" becomes "WHERE
                // Status='1'", and an empty filter leaves only a trailing space.
                if (!string.IsNullOrEmpty(sqlFilter)) sqlFilter = "WHERE " + sqlFilter;

                string _sql = SQL_GETLIST_CNT + " " + sqlFilter;
                // COUNT(*) comes back from SQL Server as an int, so the boxed scalar can be
                // unboxed straight to int.
                int recordCnt = (int)SQLHelper.ExecuteScalar(ConnectionString, CommandType.Text, _sql);
                return recordCnt;
            }
            catch (Exception err)
            {
                throw new Exception(CODE_PATH + "Article" + ".GetDataListCnt(...):" + err.Message);
            }
        }
        #endregion

        #region 获取前N条记录

        /// <summary>
        /// Returns at most topNum rows; all columns are selected with *, so the result shape
        /// follows the table itself.
        /// </summary>
        public DataTable GetTopXDataList(int topNum, string sqlFilter, string orderBy)
        {
            sqlFilter = sqlFilter == null ? string.Empty : sqlFilter;

            string _really_filter = sqlFilter.ToUpper().Trim();
            if (_really_filter.StartsWith("WHERE")) { throw new Exception("参数[sqlFilter]的值不能以\"where\"开头！"); }
            if (_really_filter.StartsWith("AND")) { throw new Exception("参数[sqlFilter]的值不能以\"and\"开头！"); }

            // topNum is written into the SQL text, so 5 gives "SELECT TOP 5 * FROM
            // <prefix>CM_Articles" before the filter and order are added.
            string _sql = string.Format(SQL_GET_TOPX_LIST, topNum.ToString());
            // Filter and order are appended in the same way as in the unpaged GetDataList.
            if (!string.IsNullOrEmpty(sqlFilter)) _sql += " WHERE 1=1 AND " + sqlFilter;
            if (!string.IsNullOrEmpty(orderBy)) _sql += " ORDER BY " + orderBy;

            try
            {
                DataSet ds = SQLHelper.ExecuteDataset(DBConfig.ConnectionString, CommandType.Text, _sql);

                return ds.Tables[0];
            }
            catch (Exception err)
            {
                // As in GetEntity, this prefix leaves out the "Article" segment.
                throw new Exception(CODE_PATH + "GetTopXDataList(...):" + err.Message);
            }
        }

        #endregion

        #region 参数处理

        /// <summary>
        /// Builds the full set of 24 parameters shared by Insert and Update; each statement uses
        /// the names it needs, and parameters are matched by name, so their order here does not
        /// matter.
        /// </summary>
        private SqlParameter[] GetParameters(ArticleInfo entity)
		{
			// Content is bound as SqlDbType.Text for long bodies, while the other strings use
			// VarChar; Create_Date is sent as a DateTime.
			SqlParameter[] parameters={
				 SQLHelper.MakeInParam("@Article_ID", SqlDbType.Int, entity.Article_ID)
				,SQLHelper.MakeInParam("@Category_ID", SqlDbType.Int, entity.Category_ID)
				,SQLHelper.MakeInParam("@Title", SqlDbType.VarChar, entity.Title)
				,SQLHelper.MakeInParam("@Title_LinkURL", SqlDbType.VarChar, entity.Title_LinkURL)
                , SQLHelper.MakeInParam("@Content", SqlDbType.Text, entity.Content)
				,SQLHelper.MakeInParam("@Summary", SqlDbType.VarChar, entity.Summary)
				,SQLHelper.MakeInParam("@Article_Image", SqlDbType.VarChar, entity.Article_Image)
				,SQLHelper.MakeInParam("@Article_Image_Is_ShowInView", SqlDbType.VarChar, entity.Article_Image_Is_ShowInView)
				,SQLHelper.MakeInParam("@Hits", SqlDbType.Int, entity.Hits)
				,SQLHelper.MakeInParam("@Is_Highlight", SqlDbType.VarChar, entity.Is_Highlight)
				,SQLHelper.MakeInParam("@Is_SetTop", SqlDbType.VarChar, entity.Is_SetTop)
				,SQLHelper.MakeInParam("@Is_Headline", SqlDbType.VarChar, entity.Is_Headline)
				,SQLHelper.MakeInParam("@Article_Author", SqlDbType.VarChar, entity.Article_Author)
				,SQLHelper.MakeInParam("@Article_From", SqlDbType.VarChar, entity.Article_From)
				,SQLHelper.MakeInParam("@Attachment", SqlDbType.VarChar, entity.Attachment)
				,SQLHelper.MakeInParam("@Attachment_Download_Cnt", SqlDbType.Int, entity.Attachment_Download_Cnt)
				,SQLHelper.MakeInParam("@SEO_Title", SqlDbType.VarChar, entity.SEO_Title)
				,SQLHelper.MakeInParam("@SEO_Keywords", SqlDbType.VarChar, entity.SEO_Keywords)
				,SQLHelper.MakeInParam("@SEO_Description", SqlDbType.VarChar, entity.SEO_Description)
				,SQLHelper.MakeInParam("@Create_Date", SqlDbType.DateTime, entity.Create_Date)
				,SQLHelper.MakeInParam("@Create_Operator_Code", SqlDbType.VarChar, entity.Create_Operator_Code)
				,SQLHelper.MakeInParam("@Create_Operator_Name", SqlDbType.VarChar, entity.Create_Operator_Name)
				,SQLHelper.MakeInParam("@Status", SqlDbType.VarChar, entity.Status)
				,SQLHelper.MakeInParam("@Is_Locked", SqlDbType.VarChar, entity.Is_Locked)
			};
			return parameters;
		}

        /// <summary>
        /// Single key parameter used by Delete and GetEntity, returned as a fresh array each call.
        /// </summary>
        private SqlParameter[] GetKeyParameter(Int32 article_ID)
        {
            SqlParameter[] parms = { SQLHelper.MakeInParam("@Article_ID", SqlDbType.Int, article_ID) };
            return parms;
        }

        #endregion

        #region convert

        /// <summary>
        /// Turns one DataTable row, for example from GetDataList, into an entity; the row must
        /// contain all 24 columns, because reading a column the table lacks throws.
        /// </summary>
        public ArticleInfo ConvertDataRowToEntity(DataRow row)
        {
            ArticleInfo defaultInstance = new ArticleInfo();
            // Each column is copied only when not DBNull, so a null column leaves the ArticleInfo
            // default instead of throwing as it would in FillEntity.
            if ((row["Article_ID"] != System.DBNull.Value))
            {
                defaultInstance.Article_ID = System.Convert.ToInt32(row["Article_ID"]);
            }
            if ((row["Category_ID"] != System.DBNull.Value))
            {
                defaultInstance.Category_ID = System.Convert.ToInt32(row["Category_ID"]);
            }
            if ((row["Title"] != System.DBNull.Value))
            {
                defaultInstance.Title = row["Title"].ToString();
            }
            if ((row["Title_LinkURL"] != System.DBNull.Value))
            {
                defaultInstance.Title_LinkURL = row["Title_LinkURL"].ToString();
            }
            if ((row["Content"] != System.DBNull.Value))
            {
                defaultInstance.Content = row["Content"].ToString();
            }
            if ((row["Summary"] != System.DBNull.Value))
            {
                defaultInstance.Summary = row["Summary"].ToString();
            }
            if ((row["Article_Image"] != System.DBNull.Value))
            {
                defaultInstance.Article_Image = row["Article_Image"].ToString();
            }
            if ((row["Article_Image_Is_ShowInView"] != System.DBNull.Value))
            {
                defaultInstance.Article_Image_Is_ShowInView = row["Article_Image_Is_ShowInView"].ToString();
            }
            if ((row["Hits"] != System.DBNull.Value))
            {
                defaultInstance.Hits = System.Convert.ToInt32(row["Hits"]);
            }
            if ((row["Is_Highlight"] != System.DBNull.Value))
            {
                defaultInstance.Is_Highlight = row["Is_Highlight"].ToString();
            }
            if ((row["Is_SetTop"] != System.DBNull.Value))
            {
                defaultInstance.Is_SetTop = row["Is_SetTop"].ToString();
            }
            if ((row["Is_Headline"] != System.DBNull.Value))
            {
                defaultInstance.Is_Headline = row["Is_Headline"].ToString();
            }
            if ((row["Article_Author"] != System.DBNull.Value))
            {
                defaultInstance.Article_Author = row["Article_Author"].ToString();
            }
            if ((row["Article_From"] != System.DBNull.Value))
            {
                defaultInstance.Article_From = row["Article_From"].ToString();
            }
            if ((row["Attachment"] != System.DBNull.Value))
            {
                defaultInstance.Attachment = row["Attachment"].ToString();
            }
            if ((row["Attachment_Download_Cnt"] != System.DBNull.Value))
            {
                defaultInstance.Attachment_Download_Cnt = System.Convert.ToInt32(row["Attachment_Download_Cnt"]);
            }
            if ((row["SEO_Title"] != System.DBNull.Value))
            {
                defaultInstance.SEO_Title = row["SEO_Title"].ToString();
            }
            if ((row["SEO_Keywords"] != System.DBNull.Value))
            {
                defaultInstance.SEO_Keywords = row["SEO_Keywords"].ToString();
            }
            if ((row["SEO_Description"] != System.DBNull.Value))
            {
                defaultInstance.SEO_Description = row["SEO_Description"].ToString();
            }
            if ((row["Create_Date"] != System.DBNull.Value))
            {
                defaultInstance.Create_Date = System.Convert.ToDateTime(row["Create_Date"]);
            }
            if ((row["Create_Operator_Code"] != System.DBNull.Value))
            {
                defaultInstance.Create_Operator_Code = row["Create_Operator_Code"].ToString();
            }
            if ((row["Create_Operator_Name"] != System.DBNull.Value))
            {
                defaultInstance.Create_Operator_Name = row["Create_Operator_Name"].ToString();
            }
            if ((row["Status"] != System.DBNull.Value))
            {
                defaultInstance.Status = row["Status"].ToString();
            }
            if ((row["Is_Locked"] != System.DBNull.Value))
            {
                defaultInstance.Is_Locked = row["Is_Locked"].ToString();
            }

            // A row that is all nulls still yields an entity, populated only with ArticleInfo's
            // defaults.
            return defaultInstance;
        }
        #endregion

    }
}

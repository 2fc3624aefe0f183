/*
 * Maps rows of the prefixed CM_Articles table in SQL Server to and from ArticleInfo objects,
 * covering insert, full update, delete, single-column updates, single-row lookup, counting and
 * three kinds of list query. Every database call goes through SQLHelper, with parameters built by
 * GetParameters, GetKeyParameter or inline MakeInParam calls. Exceptions inside each try block are
 * rethrown as a plain Exception whose message starts with CODE_PATH and a method name. The list
 * methods take caller-written filter and sort text that becomes part of the SQL, after rejecting a
 * filter that begins with WHERE or AND. Results come back as an ArticleInfo filled by FillEntity
 * from a reader, or as a DataTable whose rows ConvertDataRowToEntity can turn into entities.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using PRINENOR.Modules.Shop.Core.Config;
using PRINENOR.Modules.Shop.Core.Models.CM;
using PRINENOR.Utils;
using ArticleInfo = PRINENOR.Modules.Portal.Core.Models.CM.ArticleInfo;

namespace PRINENOR.Modules.Shop.Core.DataAccess.CM
{
    ///<summary>
    ///Article数据访问类:This class encapsulates all data logic necessary to add/query/delete... Article objects from a SQL Server table
    ///</summary>
    public class Article : DAOBase
    {
        #region "Constructors"
        /// <summary>
        /// The constructor does nothing. The SQL strings come from their field initializers, which
        /// read Tb_Prefix; it is already set because static initializers run before any instance is
        /// created.
        /// </summary>
        public Article()
        {
        }
        #endregion
        #region "private area"
        /// <summary>
        /// Read from DBConfig once, when the type is first used, so every instance builds its
        /// commands from that same prefix.
        /// </summary>
        private static string Tb_Prefix = DBConfig.Tb_Prefix;
        /// <summary>
        /// Starts every wrapped error message. With the method names used below, a failed insert
        /// reads "DAL.Article.Article.Insert(...):" followed by the original message, while
        /// GetEntity and GetTopXDataList leave out the "Article." part.
        /// </summary>
        private const string CODE_PATH = "DAL.Article."; //错误追踪定位代码用   
        #endregion

        #region "SQL CMD"
        private string SQL_INSERT = "INSERT INTO " + Tb_Prefix + "CM_Articles(Category_ID,Title,Title_LinkURL,Content,Summary,Article_Image,Article_Image_Is_ShowInView,Hits,Is_Highlight,Is_SetTop,Is_Headline,Article_Author,Article_From,Attachment,SEO_Title,SEO_Keywords,SEO_Description,Create_Date,Create_Operator_Code,Create_Operator_Name,Status,Is_Locked)"
                                    + "VALUES(@Category_ID,@Title,@Title_LinkURL,@Content,@Summary,@Article_Image,@Article_Image_Is_ShowInView,@Hits,@Is_Highlight,@Is_SetTop,@Is_Headline,@Article_Author,@Article_From,@Attachment,@SEO_Title,@SEO_Keywords,@SEO_Description,@Create_Date,@Create_Operator_Code,@Create_Operator_Name,@Status,@Is_Locked)";
        private string SQL_DELETE = "DELETE FROM " + Tb_Prefix + "CM_Articles WHERE Article_ID=@Article_ID";
        /// <summary>
        /// Overwrites every column except the key, including Create_Date and the two creator
        /// fields. The entity passed to Update must therefore carry the stored values of all of
        /// them, for instance by starting from GetEntity, or they are replaced by whatever the
        /// object holds.
        /// </summary>
        private string SQL_UPDATE = "UPDATE " + Tb_Prefix + "CM_Articles SET Category_ID=@Category_ID,Title=@Title,Title_LinkURL=@Title_LinkURL,Content=@Content,Summary=@Summary,Article_Image=@Article_Image,Article_Image_Is_ShowInView=@Article_Image_Is_ShowInView,Hits=@Hits,Is_Highlight=@Is_Highlight,Is_SetTop=@Is_SetTop,Is_Headline=@Is_Headline,Article_Author=@Article_Author,Article_From=@Article_From,Attachment=@Attachment,SEO_Title=@SEO_Title,SEO_Keywords=@SEO_Keywords,SEO_Description=@SEO_Description,Create_Date=@Create_Date,Create_Operator_Code=@Create_Operator_Code,Create_Operator_Name=@Create_Operator_Name,Status=@Status,Is_Locked=@Is_Locked WHERE Article_ID=@Article_ID";
        private string SQL_UPDATE_STATUS = "UPDATE " + Tb_Prefix + "CM_Articles SET Status=@Status WHERE Article_ID=@Article_ID";
        private string SQL_UPDATE_LOCKEDSTATUS = "UPDATE " + Tb_Prefix + "CM_Articles SET Is_Locked=@Is_Locked WHERE Article_ID=@Article_ID";
        /// <summary>
        /// The server adds one inside a single statement, so a hit needs no prior read and the
        /// current count never passes through this class.
        /// </summary>
        private string SQL_UPDATE_HITS = "UPDATE " + Tb_Prefix + "CM_Articles SET Hits=Hits+1 WHERE Article_ID=@Article_ID";
        private string SQL_UPDATE_IMAGE = "UPDATE " + Tb_Prefix + "CM_Articles SET Article_Image=@Article_Image WHERE Article_ID=@Article_ID";
        /// <summary>
        /// Feeds FillEntity, which reads 23 columns by name, so all of them must exist in the
        /// table.
        /// </summary>
        private string SQL_GETENTITY = "SELECT * FROM " + Tb_Prefix + "CM_Articles WHERE Article_ID=@Article_ID";
        /// <summary>
        /// Leaves out the Content and Is_Locked columns, so tables from the unpaged GetDataList
        /// carry neither.
        /// </summary>
        private string SQL_GETLIST = "SELECT Article_ID,Category_ID,Title,Title_LinkURL,Summary,Article_Image,Hits,Is_Highlight,Is_SetTop,Is_Headline,Article_Author,Article_From,Attachment,SEO_Title,SEO_Keywords,SEO_Description,Create_Date,Create_Operator_Code,Create_Operator_Name,Status FROM " + Tb_Prefix + "CM_Articles";
        /// <summary>
        /// GetDataListCnt appends its filter after a space, adding "WHERE " in front of it.
        /// </summary>
        private string SQL_GETLIST_CNT = "SELECT COUNT(*) FROM " + Tb_Prefix + "CM_Articles";
        /// <summary>
        /// GetTopXDataList fills the {0} placeholder with string.Format; a count of 10 gives
        /// "SELECT TOP 10 * FROM " followed by the prefixed table name.
        /// </summary>
        private string SQL_GET_TOPX_LIST = "SELECT TOP {0} * FROM " + Tb_Prefix + "CM_Articles";
        /// <summary>
        /// Stored procedure called by the paged GetDataList overload, with the table name, filter,
        /// key column, sort, page index and page size.
        /// </summary>
        private string PRO_GETLIST = "va_Pager201301";
        #endregion

        //----FIELDS------------------------------------------------------------------------------
        #region "Fields"
        private SqlParameter[] parms;
        #endregion
        //----CRUD METHODS-------------------------------------------------------------------------
        #region "CRUD Methods"

        /// <summary>
        /// 插入一条数据
        /// </summary>
        /// <param name="entity">一个实体对象</param>
        public bool Insert(ArticleInfo entity)
        {
            try
            {
                // Stored in the shared parms field, which Insert, Update and each single-column
                // update replace before they execute.
                parms = GetParameters(entity);
                int r = SQLHelper.ExecuteNonQuery(DBConfig.ConnectionString, CommandType.Text, SQL_INSERT, parms);
                // ExecuteNonQuery returns the affected row count, so true means SQL Server
                // reported at least one inserted row.
                return r > 0 ? true : false;
            }
            catch (Exception ex)
            {
                // Only the message text is kept: the original exception type and stack trace do
                // not reach the caller.
                throw new Exception(CODE_PATH + "Article.Insert(...):" + ex.Message);
            }
        }

        /// <summary>
        /// 删除一条数据
        /// </summary>
        /// <param name="article_ID">主键</param>
        public bool Delete(Int32 article_ID)
        {
            try
            {
                // Delete and GetEntity both use this single @Article_ID parameter.
                SqlParameter[] myParm = GetKeyParameter(article_ID);
                int r = SQLHelper.ExecuteNonQuery(DBConfig.ConnectionString, CommandType.Text, SQL_DELETE, myParm);
                // False when no row has that ID, so deleting an article that does not exist
                // returns a result instead of throwing.
                return r > 0 ? true : false;
            }
            catch (Exception ex)
            {
                throw new Exception(CODE_PATH + "Article.Delete(...):" + ex.Message);
            }
        }

        /// <summary>
        /// 更新一条数据
        /// </summary>
        /// <param name="entity">唯一实体对象</param>
        public bool Update(ArticleInfo entity)
        {
            try
            {
                // The same 23 parameters as Insert. Here @Article_ID, in the WHERE clause, picks
                // the row to change.
                parms = GetParameters(entity);
                int r = SQLHelper.ExecuteNonQuery(DBConfig.ConnectionString, CommandType.Text, SQL_UPDATE, parms);
                // False when the entity's Article_ID matches no row. An entity whose ID was never
                // set keeps 0 and updates nothing unless a row has ID 0.
                return r > 0 ? true : false;
            }
            catch (Exception ex)
            {
                throw new Exception(CODE_PATH + "Article.Update(...):" + ex.Message);
            }
        }

        /// <summary>
        /// 更新串见实体对象的【状态】字段
        /// </summary>
        /// <param name="key">the value of Article_ID </param>
        /// <param name="value">the value of Status </param>
        public bool UpdateStatus(string key, string value)
        {
            try
            {
                // Replaces the shared parms array with a fresh two-element one for this call.
                parms = new SqlParameter[2];
                parms[0] = SQLHelper.MakeInParam("@Status", SqlDbType.VarChar, value);
                // The key is parsed with int.Parse, so "42" targets article 42. "abc" or null
                // throws inside the try and surfaces as "DAL.Article.Article.UpdateStatus(...):"
                // plus the parse error's message.
                parms[1] = SQLHelper.MakeInParam("@Article_ID", SqlDbType.Int, int.Parse(key));

                int r = SQLHelper.ExecuteNonQuery(DBConfig.ConnectionString, CommandType.Text, SQL_UPDATE_STATUS, parms);
                // False when no article has the parsed ID; the status value itself is sent as
                // VarChar without checks.
                return r > 0 ? true : false;
            }
            catch (Exception ex)
            {
                throw new Exception(CODE_PATH + "Article.UpdateStatus(...):" + ex.Message);
            }
        }

        /// <summary>
        /// 更新串见实体对象的【Is_Locked】字段
        /// </summary>
        /// <param name="key">the value of Article_ID </param>
        /// <param name="value">the value of Is_Locked </param>
        public bool UpdateLockedStatus(string key, string value)
        {
            try
            {
                parms = new SqlParameter[2];
                // Is_Locked is passed as a VarChar string, as every flag column is in this class,
                // and is stored exactly as supplied.
                parms[0] = SQLHelper.MakeInParam("@Is_Locked", SqlDbType.VarChar, value);
                // Same parsing rule as UpdateStatus: a non-numeric or null key fails inside the
                // try and is rethrown with the UpdateLockedStatus prefix.
                parms[1] = SQLHelper.MakeInParam("@Article_ID", SqlDbType.Int, int.Parse(key));

                int r = SQLHelper.ExecuteNonQuery(DBConfig.ConnectionString, CommandType.Text, SQL_UPDATE_LOCKEDSTATUS, parms);
                return r > 0 ? true : false;
            }
            catch (Exception ex)
            {
                throw new Exception(CODE_PATH + "Article.UpdateLockedStatus(...):" + ex.Message);
            }
        }

        /// <summary>
        /// 更新串见实体对象的【点击数】字段
        /// </summary>
        /// <param name="articleID">文章ID</param>
        public bool UpdateHits(int articleID)
        {
            try
            {
                parms = new SqlParameter[1];
                // Takes the ID as an int, so unlike the string-keyed updates there is no parse
                // step that could fail.
                parms[0] = SQLHelper.MakeInParam("@Article_ID", SqlDbType.Int, articleID);

                int r = SQLHelper.ExecuteNonQuery(DBConfig.ConnectionString, CommandType.Text, SQL_UPDATE_HITS, parms);
                // False when the ID matches no row; the new count is not returned and would need
                // GetEntity to read.
                return r > 0 ? true : false;
            }
            catch (Exception ex)
            {
                throw new Exception(CODE_PATH + "Article.UpdateHits(...):" + ex.Message);
            }
        }

        /// <summary>
        /// 更新串见实体对象的【文章图片】字段
        /// </summary>
        /// <param name="key">the value of Article_ID</param>
        /// <param name="value">the value of Article_Image</param>
        public bool UpdateImage(string key, string value)
        {
            try
            {
                parms = new SqlParameter[2];
                // Only Article_Image changes. Article_Image_Is_ShowInView and every other column
                // keep their stored values.
                parms[0] = SQLHelper.MakeInParam("@Article_Image", SqlDbType.VarChar, value);
                // Same int.Parse rule for the key as the other string-keyed updates.
                parms[1] = SQLHelper.MakeInParam("@Article_ID", SqlDbType.Int, int.Parse(key));

                int r = SQLHelper.ExecuteNonQuery(DBConfig.ConnectionString, CommandType.Text, SQL_UPDATE_IMAGE, parms);
                return r > 0 ? true : false;
            }
            catch (Exception ex)
            {
                throw new Exception(CODE_PATH + "Article.UpdateImage(...):" + ex.Message);
            }
        }
        
        /// <summary>
        /// 获取一条数据
        /// </summary>
        /// <param name="article_ID">主键</param>
        public ArticleInfo GetEntity(Int32 article_ID)
        {
            // Created before the query, so when no row matches, the caller gets this object with
            // default property values, not null.
            ArticleInfo entity = new ArticleInfo();
            try
            {
                SqlParameter[] myParm = GetKeyParameter(article_ID);
                SqlDataReader dr = SQLHelper.ExecuteReader(DBConfig.ConnectionString, CommandType.Text, SQL_GETENTITY, myParm);
                // Only the first row is read; the WHERE clause filters on Article_ID, which is the
                // key every other method uses.
                if (dr.Read())
                {
                    FillEntity(entity, dr);
                }
                dr.Close();

                return entity;
            }
            catch (Exception ex)
            {
                // This message has no "Article." after CODE_PATH, unlike most methods here.
                throw new Exception(CODE_PATH + "GetEntity(...):" + ex.Message);
            }
        }
        // 将SqlDataReader对象转成实体对象
        private void FillEntity(ArticleInfo entity, SqlDataReader dr)
        {
            // Reads by column name without DBNull checks. A NULL text column becomes an empty
            // string through DBNull.ToString, while a NULL in Article_ID, Category_ID, Hits or
            // Create_Date makes Convert throw InvalidCastException, which GetEntity wraps.
            entity.Article_ID = Convert.ToInt32(dr["Article_ID"]);
            entity.Category_ID = Convert.ToInt32(dr["Category_ID"]);
            entity.Title = dr["Title"].ToString();
            entity.Title_LinkURL = dr["Title_LinkURL"].ToString();
            // Content is available here because SQL_GETENTITY selects every column.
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
            entity.SEO_Title = dr["SEO_Title"].ToString();
            entity.SEO_Keywords = dr["SEO_Keywords"].ToString();
            entity.SEO_Description = dr["SEO_Description"].ToString();
            entity.Create_Date = Convert.ToDateTime(dr["Create_Date"]);
            entity.Create_Operator_Code = dr["Create_Operator_Code"].ToString();
            entity.Create_Operator_Name = dr["Create_Operator_Name"].ToString();
            entity.Status = dr["Status"].ToString();
            // Is_Locked is read as text, matching the VarChar parameter used when it is written.
            entity.Is_Locked = dr["Is_Locked"].ToString();
        }

        /// <summary>
        /// 获取一组对象实体.采用传统SQL查询(性能较差,数据量大时不推荐使用)
        /// </summary>
        /// <param name="sqlFilter">SQL条件(不需where),比如:name like '%aa%'  or  age = 22</param>
        /// <param name="orderBy">排序方式(不需order by),比如:create_time desc,name asc </param>
        public DataTable GetDataList(string sqlFilter, string orderBy)
        {
            // A null filter becomes empty so that the checks and the IsNullOrEmpty test below
            // work; a null orderBy simply skips sorting.
            sqlFilter = sqlFilter == null ? string.Empty : sqlFilter;

            //避免 sqlFilter 以where开头
            string strTemp = sqlFilter.ToUpper().Trim();
            // The test runs on an uppercased, trimmed copy, so "  where Hits>1" and "And x=1" are
            // both rejected, while the original text is what gets appended. These throw before the
            // try, so they reach the caller unwrapped.
            if (strTemp.StartsWith("WHERE"))
            {
                throw new Exception("参数[sqlFilter]的值不能以\"where\"开头！");
            }
            if (strTemp.StartsWith("AND"))
            {
                throw new Exception("参数[sqlFilter]的值不能以\"and\"开头！");
            }

            //执行SQL查询
            string strSQL = this.SQL_GETLIST;
            if (!string.IsNullOrEmpty(sqlFilter))
            {
                // "WHERE 1=1 AND " lets the filter be appended unchanged. Filter "Hits > 10" with
                // order "Create_Date desc" gives "...CM_Articles WHERE 1=1 AND Hits > 10 ORDER BY
                // Create_Date desc". An empty filter returns every row.
                strSQL += " WHERE 1=1 AND " + sqlFilter;
            }
            if (!string.IsNullOrEmpty(orderBy))
            {
                strSQL += " ORDER BY " + orderBy;
            }
            try
            {
                DataSet ds = SQLHelper.ExecuteDataset(DBConfig.ConnectionString, CommandType.Text, strSQL);
                // The single SELECT yields one result set, so the first table holds all rows.
                return ds.Tables[0];
            }
            catch (Exception ex)
            {
                throw new Exception(CODE_PATH + "Article.GetDataList(...):" + ex.Message);
            }
        }


        /// <summary>
        /// 使用存储过程进行分页/获取数据集
        /// </summary>
        /// <param name="currPage">第几页</param>
        /// <param name="pageSize">每页几行</param>
        /// <param name="sqlFilter">SQL查询条件(不需where),比如:name like '%aa%'  or  age = 22</param>
        /// <param name="orderBy">排序方式(必选),比如:create_time desc,name asc </param>
        /// <returns></returns>
        public DataTable GetDataList(Int32 currPage, Int32 pageSize, string sqlFilter, string orderBy)
        {
            // Same null handling as the unpaged overload; orderBy is passed on as given, even when
            // null.
            sqlFilter = sqlFilter == null ? string.Empty : sqlFilter;

            //避免 sqlFilter 以where开头
            string strTemp = sqlFilter.ToUpper().Trim();
            // Same WHERE/AND rejection as the unpaged overload, also thrown before the try and so
            // unwrapped.
            if (strTemp.StartsWith("WHERE"))
            {
                throw new Exception("参数[sqlFilter]的值不能以\"where\"开头！");
            }
            if (strTemp.StartsWith("AND"))
            {
                throw new Exception("参数[sqlFilter]的值不能以\"and\"开头！");
            }

            // Filter and sort text travel as procedure parameters, together with the prefixed
            // table name and Article_ID as the key column. How paging is carried out is up to the
            // procedure.
            SqlParameter[] myParms = {
               SQLHelper.MakeInParam("@TableName", SqlDbType.VarChar, Tb_Prefix + "CM_Articles"),
               SQLHelper.MakeInParam("@SqlFilter", SqlDbType.VarChar, sqlFilter),
               SQLHelper.MakeInParam("@KeyFieldName", SqlDbType.VarChar, "Article_ID"),
               SQLHelper.MakeInParam("@OrderBy",SqlDbType.VarChar , orderBy),
               SQLHelper.MakeInParam("@PageIndex",SqlDbType.Int , currPage),
               SQLHelper.MakeInParam("@PageSize",SqlDbType.Int , pageSize)     
            };
            try
            {
                // Uses the ConnectionString inherited from DAOBase, where most other methods pass
                // DBConfig.ConnectionString directly.
                DataSet ds = SQLHelper.ExecuteDataset(ConnectionString, CommandType.StoredProcedure, PRO_GETLIST, myParms);
                return ds.Tables[0];
            }
            catch (Exception ex)
            {
                throw new Exception(CODE_PATH + "Article.GetDataList(...):" + ex.Message);
            }
        }


        /// <summary>
        /// 获取数据集的记录总数
        /// </summary>
        /// <param name="sqlFilter">eg: (1>0) and (1 < 3)</param>
        public int GetDataListCnt(string sqlFilter)
        {
            try
            {
                // Here the checks sit inside the try, so a rejected filter comes back wrapped,
                // with "DAL.Article.Article.GetDataListCnt(...):" before its message.
                sqlFilter = sqlFilter == null ? string.Empty : sqlFilter;

                //避免 sqlFilter 以where开头
                string strTemp = sqlFilter.ToUpper().Trim();
                if (strTemp.StartsWith("WHERE"))
                {
                    throw new Exception("参数[sqlFilter]的值不能以\"where\"开头！");
                }
                if (strTemp.StartsWith("AND"))
                {
                    throw new Exception("参数[sqlFilter]的值不能以\"and\"开头！");
                }

                if (!string.IsNullOrEmpty(sqlFilter))
                {
                    // WHERE is added without "1=1 AND". "Hits > 10" gives "SELECT COUNT(*) FROM
                    // <prefix>CM_Articles WHERE Hits > 10"; an empty filter leaves a trailing
                    // space and counts every row.
                    sqlFilter = "WHERE " + sqlFilter;
                }

                string strCmd = SQL_GETLIST_CNT + " " + sqlFilter;
                // COUNT(*) yields a SQL int, which matches the unboxing cast to int. Connection
                // string from the base class, as in the paged list.
                return (int)SQLHelper.ExecuteScalar(base.ConnectionString, CommandType.Text, strCmd);
            }
            catch (Exception ex)
            {
                throw new Exception(CODE_PATH + "Article.GetDataListCnt(...):" + ex.Message);
            }
        }

        /// <summary>
        /// 获取指定条数的数据
        /// </summary>
        /// <param name="topNum">数据条数</param>
        /// <param name="sqlFilter">SQL条件(不需where),比如:name like '%aa%'  or  age = 22</param>
        /// <param name="orderBy">排序方式(必选),比如:create_time desc,name asc </param>
        public DataTable GetTopXDataList(Int32 topNum, string sqlFilter, string orderBy)
        {
            // Same null handling and WHERE/AND rejection as the unpaged GetDataList, thrown before
            // the try.
            sqlFilter = sqlFilter == null ? string.Empty : sqlFilter;
            //避免 sqlFilter 以where开头
            string strTemp = sqlFilter.ToUpper().Trim();
            if (strTemp.StartsWith("WHERE"))
            {
                throw new Exception("参数[sqlFilter]的值不能以\"where\"开头！");
            }
            if (strTemp.StartsWith("AND"))
            {
                throw new Exception("参数[sqlFilter]的值不能以\"and\"开头！");
            }

            //执行SQL查询
            string strSQL = string.Format(this.SQL_GET_TOPX_LIST, topNum.ToString());
            if (!string.IsNullOrEmpty(sqlFilter))
            {
                // topNum 5, filter "Hits > 10" and order "Hits desc" give "SELECT TOP 5 * FROM
                // <prefix>CM_Articles WHERE 1=1 AND Hits > 10 ORDER BY Hits desc". Without an
                // ORDER BY, SQL does not define which rows TOP keeps.
                strSQL += " WHERE 1=1 AND " + sqlFilter;
            }
            if (!string.IsNullOrEmpty(orderBy))
            {
                strSQL += " ORDER BY " + orderBy;
            }
            try
            {
                DataSet ds = SQLHelper.ExecuteDataset(DBConfig.ConnectionString, CommandType.Text, strSQL);
                // Rows carry every column because of SELECT *, so they suit
                // ConvertDataRowToEntity.
                return ds.Tables[0];
            }
            catch (Exception ex)
            {
                throw new Exception(CODE_PATH + "GetTopXDataList(...):" + ex.Message);
            }
        }
         /// <summary>
        /// 设置要传入的参数
        /// </summary>
        private SqlParameter[] GetParameters(ArticleInfo entity)
        {
            // Builds 23 parameters used by both Insert and Update, so each name must match a
            // placeholder in SQL_INSERT or SQL_UPDATE. Content is typed Text, Create_Date
            // DateTime, the three numeric fields Int and every other field VarChar.
            SqlParameter[] myParms =
            {
                SQLHelper.MakeInParam("@Article_ID" , SqlDbType.Int , entity.Article_ID),
                SQLHelper.MakeInParam("@Category_ID" , SqlDbType.Int , entity.Category_ID),
                SQLHelper.MakeInParam("@Title" , SqlDbType.VarChar , entity.Title),
                SQLHelper.MakeInParam("@Title_LinkURL" , SqlDbType.VarChar , entity.Title_LinkURL),
                SQLHelper.MakeInParam("@Content" , SqlDbType.Text , entity.Content),
                SQLHelper.MakeInParam("@Summary" , SqlDbType.VarChar , entity.Summary),
                SQLHelper.MakeInParam("@Article_Image" , SqlDbType.VarChar , entity.Article_Image),
				SQLHelper.MakeInParam("@Article_Image_Is_ShowInView" , SqlDbType.VarChar , entity.Article_Image_Is_ShowInView),
                SQLHelper.MakeInParam("@Hits" , SqlDbType.Int , entity.Hits),
                SQLHelper.MakeInParam("@Is_Highlight" , SqlDbType.VarChar , entity.Is_Highlight),
                SQLHelper.MakeInParam("@Is_SetTop" , SqlDbType.VarChar , entity.Is_SetTop),
                SQLHelper.MakeInParam("@Is_Headline" , SqlDbType.VarChar , entity.Is_Headline),
                SQLHelper.MakeInParam("@Article_Author" , SqlDbType.VarChar , entity.Article_Author),
                SQLHelper.MakeInParam("@Article_From" , SqlDbType.VarChar , entity.Article_From),
                SQLHelper.MakeInParam("@Attachment" , SqlDbType.VarChar , entity.Attachment),
                SQLHelper.MakeInParam("@SEO_Title" , SqlDbType.VarChar , entity.SEO_Title),
                SQLHelper.MakeInParam("@SEO_Keywords" , SqlDbType.VarChar , entity.SEO_Keywords),
                SQLHelper.MakeInParam("@SEO_Description" , SqlDbType.VarChar , entity.SEO_Description),
                SQLHelper.MakeInParam("@Create_Date" , SqlDbType.DateTime , entity.Create_Date),
                SQLHelper.MakeInParam("@Create_Operator_Code" , SqlDbType.VarChar , entity.Create_Operator_Code),
                SQLHelper.MakeInParam("@Create_Operator_Name" , SqlDbType.VarChar , entity.Create_Operator_Name),
                SQLHelper.MakeInParam("@Status" , SqlDbType.VarChar , entity.Status),
                SQLHelper.MakeInParam("@Is_Locked" , SqlDbType.VarChar , entity.Is_Locked)
            };
            return myParms;
        }

        // 参数: key Field Name
        private SqlParameter[] GetKeyParameter(Int32 article_ID)
        {
            SqlParameter[] myParms ={
                SQLHelper.MakeInParam("@Article_ID" , SqlDbType.Int , article_ID)
            };
            return myParms;
        }

        /// <summary>
        /// Turns a DataTable row into an ArticleInfo, skipping NULL columns so they keep the new
        /// object's default values; unlike FillEntity, a NULL number or date does not throw. The
        /// row's table must contain all 23 named columns, because the DataRow indexer throws for a
        /// missing column.
        /// </summary>
        public ArticleInfo ConvertDataRowToEntity(DataRow row)
        {
            ArticleInfo entity = new ArticleInfo();

            if (row["Article_ID"] != DBNull.Value)
            {
                // Guarding each column first is what keeps Convert from meeting DBNull, which
                // would throw InvalidCastException.
                entity.Article_ID = Convert.ToInt32(row["Article_ID"]);
            }
            if (row["Category_ID"] != DBNull.Value)
            {
                entity.Category_ID = Convert.ToInt32(row["Category_ID"]);
            }
            if (row["Title"] != DBNull.Value)
            {
                entity.Title = row["Title"].ToString();
            }
            if (row["Title_LinkURL"] != DBNull.Value)
            {
                entity.Title_LinkURL = row["Title_LinkURL"].ToString();
            }
            if (row["Content"] != DBNull.Value)
            {
                entity.Content = row["Content"].ToString();
            }
            if (row["Summary"] != DBNull.Value)
            {
                entity.Summary = row["Summary"].ToString();
            }
            if (row["Article_Image"] != DBNull.Value)
            {
                entity.Article_Image = row["Article_Image"].ToString();
            }
            if (row["Article_Image_Is_ShowInView"] != DBNull.Value)
            {
                entity.Article_Image_Is_ShowInView = row["Article_Image_Is_ShowInView"].ToString();
            }
            if (row["Hits"] != DBNull.Value)
            {
                // A NULL Hits leaves the entity's Hits at its default instead of failing the whole
                // conversion.
                entity.Hits = Convert.ToInt32(row["Hits"]);
            }
            if (row["Is_Highlight"] != DBNull.Value)
            {
                entity.Is_Highlight = row["Is_Highlight"].ToString();
            }
            if (row["Is_SetTop"] != DBNull.Value)
            {
                entity.Is_SetTop = row["Is_SetTop"].ToString();
            }
            if (row["Is_Headline"] != DBNull.Value)
            {
                entity.Is_Headline = row["Is_Headline"].ToString();
            }
            if (row["Article_Author"] != DBNull.Value)
            {
                entity.Article_Author = row["Article_Author"].ToString();
            }
            if (row["Article_From"] != DBNull.Value)
            {
                entity.Article_From = row["Article_From"].ToString();
            }
            if (row["Attachment"] != DBNull.Value)
            {
                entity.Attachment = row["Attachment"].ToString();
            }
            if (row["SEO_Title"] != DBNull.Value)
            {
                entity.SEO_Title = row["SEO_Title"].ToString();
            }
            if (row["SEO_Keywords"] != DBNull.Value)
            {
                entity.SEO_Keywords = row["SEO_Keywords"].ToString();
            }
            if (row["SEO_Description"] != DBNull.Value)
            {
                entity.SEO_Description = row["SEO_Description"].ToString();
            }
            if (row["Create_Date"] != DBNull.Value)
            {
                // A NULL Create_Date leaves whatever date the new ArticleInfo already holds.
                entity.Create_Date = Convert.ToDateTime(row["Create_Date"]);
            }
            if (row["Create_Operator_Code"] != DBNull.Value)
            {
                entity.Create_Operator_Code = row["Create_Operator_Code"].ToString();
            }
            if (row["Create_Operator_Name"] != DBNull.Value)
            {
                entity.Create_Operator_Name = row["Create_Operator_Name"].ToString();
            }
            if (row["Status"] != DBNull.Value)
            {
                entity.Status = row["Status"].ToString();
            }
            if (row["Is_Locked"] != DBNull.Value)
            {
                // Is_Locked is read when the row has it; rows selected with SQL_GETLIST do not
                // include this column.
                entity.Is_Locked = row["Is_Locked"].ToString();
            }
            // Every column that is present and non-NULL has been copied by this point; nothing is
            // written to the database.
            return entity;
        }
        #endregion
    }
}

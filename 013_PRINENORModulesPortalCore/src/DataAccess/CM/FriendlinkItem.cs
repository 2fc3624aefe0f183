/*
 * Maps FriendlinkItemInfo objects to rows of the prefixed FriendLinkItems table and back, using
 * SQLHelper for every database call. Write methods build SqlParameter arrays and return true when
 * at least one row is affected. GetParameters builds them for whole-row writes, GetKeyParameter
 * for key lookups, and the single-column updates build their own inline. Read methods either fill
 * one entity from a data reader, or append a caller's bare filter and order clause to a base
 * SELECT and return the first DataSet table. ConvertDataRowToEntity turns rows from those tables
 * back into entities.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using PRINENOR.Utils;
using PRINENOR.Modules.Portal.Core.Config;
using PRINENOR.Modules.Portal.Core.Models.CM;

namespace PRINENOR.Modules.Portal.Core.DataAccess.CM
{
    public class FriendlinkItem : DAOBase
    {
        #region 变量定义

        private const string CODE_PATH = "DAL.FriendlinkItem.";
        /// <summary>
        /// Read from DBConfig once, when the type is first used. Static initializers run before
        /// instance field initializers, so every SQL string below already contains the prefix. With
        /// a prefix of "cms_", for example, the table becomes cms_FriendLinkItems.
        /// </summary>
        private static string Tb_Prefix = DBConfig.Tb_Prefix;
        #region SQLString

        /// <summary>
        /// The column list and the VALUES list must stay in the same order. LinkItem_ID is not in
        /// either list, so this statement does not write the row's key.
        /// </summary>
        private string SQL_INSERT = "INSERT INTO " + Tb_Prefix + "FriendLinkItems"
                    + "(Category_ID,LinkItem_Name,LinkItem_Url,LinkItem_Image,Order_Index,Create_Date,Create_Operator_Code,Create_Operator_Name,Status)"
                    + "VALUES"
                    + "(@Category_ID,@LinkItem_Name,@LinkItem_Url,@LinkItem_Image,@Order_Index,@Create_Date,@Create_Operator_Code,@Create_Operator_Name,@Status)";
        private string SQL_DELETE = "DELETE FROM " + Tb_Prefix + "FriendLinkItems WHERE LinkItem_ID=@LinkItem_ID";
        /// <summary>
        /// Rewrites every non-key column, including the creation date and operator fields, so
        /// callers must pass an entity with all fields filled, for example one loaded by GetEntity.
        /// LinkItem_ID only selects the row.
        /// </summary>
        private string SQL_UPDATE = "UPDATE " + Tb_Prefix + "FriendLinkItems "
                    + "SET Category_ID=@Category_ID,LinkItem_Name=@LinkItem_Name,LinkItem_Url=@LinkItem_Url,LinkItem_Image=@LinkItem_Image,Order_Index=@Order_Index,Create_Date=@Create_Date,Create_Operator_Code=@Create_Operator_Code,Create_Operator_Name=@Create_Operator_Name,Status=@Status "
                    + "WHERE LinkItem_ID=@LinkItem_ID";

        /// <summary>
        /// These three statements each change one column of the row chosen by LinkItem_ID and leave
        /// the others untouched.
        /// </summary>
        private string SQL_UPDATE_STATUS = "UPDATE " + Tb_Prefix + "FriendLinkItems SET Status=@Status WHERE LinkItem_ID=@LinkItem_ID";
        private string SQL_UPDATE_IMAGE = "UPDATE " + Tb_Prefix + "FriendLinkItems SET LinkItem_Image=@LinkItem_Image WHERE LinkItem_ID=@LinkItem_ID";
        private string SQL_UPDATE_ORDERINDEX = "Update " + Tb_Prefix + "FriendLinkItems SET Order_Index=@Order_Index WHERE LinkItem_ID=@LinkItem_ID";

        private string SQL_GETENTITY = "SELECT * FROM " + Tb_Prefix + "FriendLinkItems WHERE LinkItem_ID=@LinkItem_ID";
        /// <summary>
        /// ExistsByName only checks whether a first row comes back, so the selected columns do not
        /// matter.
        /// </summary>
        private string SQL_EXISTS_BY_NAME = "SELECT * FROM " + Tb_Prefix + "FriendLinkItems WHERE LinkItem_Name=@LinkItem_Name";
        #endregion

        

        #region 查询
        private string SQL_GETLIST = "SELECT * FROM " + Tb_Prefix + "FriendLinkItems";
        private string SQL_GETLIST_CNT = "SELECT COUNT(*) FROM " + Tb_Prefix + "FriendLinkItems";
        /// <summary>
        /// The {0} placeholder is filled by string.Format in GetTopXDataList; a topNum of 10 gives
        /// SELECT TOP 10 * FROM the prefixed table.
        /// </summary>
        private string SQL_GET_TOPX_LIST = "SELECT TOP {0} * FROM " + Tb_Prefix + "FriendLinkItems";

        /// <summary>
        /// Name of the stored procedure called by the paged GetDataList overload, which passes it
        /// the table name, filter, key field, order clause, page index and page size.
        /// </summary>
        private string PRO_GETLIST = "va_Pager201301";
        #endregion

        #region 参数
        /// <summary>
        /// Insert, Update, UpdateStatus, UpdateImage and UpdateOrderIndex overwrite this field on
        /// each call. Delete, ExistsByName and the paged query declare locals of the same name
        /// instead.
        /// </summary>
        SqlParameter[] parms;
        #endregion

        #endregion 

        #region 增删改
        /// <summary>
        /// 插入一个实体对象
        /// </summary>
        /// <param name="entity">FriendlinkItemInfo实体对象</param>
        /// <returns>true:成功 false:失败</returns>
        public bool Insert(FriendlinkItemInfo entity)
        {
            // One or more affected rows gives true and zero gives false. Any error from building
            // parameters or executing is rethrown as a new Exception with the method tag
            // prepended; only the original message is kept.
            try
            {
                parms = GetParameters(entity);
                int val = SQLHelper.ExecuteNonQuery(DBConfig.ConnectionString, CommandType.Text, SQL_INSERT, parms);
                return val > 0 ? true : false;
            }
            catch (Exception ex)
            {
                throw new Exception("DAL.FriendlinkItem.FriendlinkItem.Insert(...):" + ex.Message);
            }
        }

        /// <summary>
        /// 删除关联记录
        /// </summary>
        /// <param name="linkItem_ID">int</param>
        /// <returns>删除成功返回true,否则返回false</returns>
        public bool Delete(int linkItem_ID)
        {
            // A key that matches no row returns false rather than throwing.
            try
            {
                SqlParameter[] parms = GetKeyParameter(linkItem_ID);
                int val = SQLHelper.ExecuteNonQuery(DBConfig.ConnectionString, CommandType.Text, SQL_DELETE, parms);
                return val > 0 ? true : false;
            }
            catch (Exception ex)
            {
                throw new Exception("DAL.FriendlinkItem.FriendlinkItem.Delete(...):" + ex.Message);
            }
        }

        /// <summary>
        /// 更新信息
        /// </summary>
        /// <param name="entity">实例</param>
        /// <returns></returns>
        public bool Update(FriendlinkItemInfo entity)
        {
            try
            {
                // GetParameters supplies @LinkItem_ID, which the WHERE clause uses. An entity
                // whose LinkItem_ID matches no row gives false.
                parms = GetParameters(entity);
                int val = SQLHelper.ExecuteNonQuery(DBConfig.ConnectionString, CommandType.Text, SQL_UPDATE, parms);
                return val > 0 ? true : false;
            }
            catch (Exception ex)
            {
                throw new Exception("DAL.FriendlinkItem.FriendlinkItem.Update(...):" + ex.Message);
            }
        }

        /// <summary>
        /// 更新状态
        /// </summary>
        /// <param name="key">主键</param>
        /// <param name="value">状态</param>
        /// <returns></returns>
        public bool UpdateStatus(string key, string value)
        {
            try
            {
                // The key is parsed with int.Parse inside the try, so a non-numeric key such as
                // "abc" surfaces as the wrapped exception rather than as a bare FormatException.
                // The status is sent as VarChar text.
                parms = new SqlParameter[] {
                SQLHelper.MakeInParam("@Status", SqlDbType.VarChar, value),
                SQLHelper.MakeInParam("@LinkItem_ID", SqlDbType.Int, int.Parse(key))
            };
                int val = SQLHelper.ExecuteNonQuery(DBConfig.ConnectionString, CommandType.Text, SQL_UPDATE_STATUS, parms);
                return val > 0 ? true : false;
            }
            catch (Exception ex)
            {
                throw new Exception("DAL.FriendlinkItem.FriendlinkItem.UpdateStatus(...):" + ex.Message);
            }
        }

        /// <summary>
        /// 更新图片
        /// </summary>
        /// <param name="key">主键</param>
        /// <param name="value">图片</param>
        /// <returns></returns>
        public bool UpdateImage(string key, string value)
        {
            try
            {
                // Same pattern as UpdateStatus: the string key is parsed inside the try, and the
                // image value is written as VarChar.
                parms = new SqlParameter[] {
                SQLHelper.MakeInParam("@LinkItem_Image", SqlDbType.VarChar, value),
                SQLHelper.MakeInParam("@LinkItem_ID", SqlDbType.Int, int.Parse(key))
            };
                int val = SQLHelper.ExecuteNonQuery(DBConfig.ConnectionString, CommandType.Text, SQL_UPDATE_IMAGE, parms);
                return val > 0 ? true : false;
            }
            catch (Exception ex)
            {
                throw new Exception("DAL.FriendlinkItem.FriendlinkItem.UpdateImage(...):" + ex.Message);
            }
        }

        /// <summary>
        /// UpdateOrderIndex
        /// </summary>
        /// <param name="RID"></param>
        /// <param name="orderIndex"></param>
        /// <returns></returns>
        public bool UpdateOrderIndex(int RID, int orderIndex)
        {
            try
            {
                // Unlike UpdateStatus and UpdateImage, the key arrives as an int, so no parsing
                // can fail here.
                parms = new SqlParameter[]{
                    SQLHelper.MakeInParam("@Order_Index",SqlDbType.Int,orderIndex),
                    SQLHelper.MakeInParam("@LinkItem_ID",SqlDbType.Int,RID)
               };
                int val = SQLHelper.ExecuteNonQuery(DBConfig.ConnectionString, CommandType.Text, SQL_UPDATE_ORDERINDEX, parms);
                return val > 0 ? true : false;
            }
            catch (Exception ex)
            {
                throw new Exception("DAL.FriendlinkItem.FriendlinkItem.UpdateOrderIndex(...):" + ex.Message);
            }
        }
        #endregion

        

        #region 查询
        /// <summary>
        /// 根据友情链接Name检查其是否在数据库中存在
        /// </summary>
        /// <param name="linkItem_Name">友情链接Name</param>
        /// <returns>true:存在 false:不存在</returns>
        public bool ExistsByName(string linkItem_Name)
        {
            // Only the first row is read, so any match, even among several rows with the same
            // name, gives true. No row gives false.
            bool result = false;
            try
            {
                SqlParameter[] parms = new SqlParameter[]{
                        SQLHelper.MakeInParam("@LinkItem_Name", SqlDbType.VarChar, linkItem_Name)
                    };
                SqlDataReader reader =
                    SQLHelper.ExecuteReader(
                        DBConfig.ConnectionString,
                        CommandType.Text,
                        SQL_EXISTS_BY_NAME,
                        parms);
                if (reader.Read())
                {
                    result = true;
                }
                reader.Close();
                return result;
            }
            catch (Exception ex)
            {
                throw new Exception("DAL.FriendlinkItem.FriendlinkItem.ExistsByName(...):" + ex.Message);
            }
        }

        /// <summary>
        /// 根据友情链接ID得到实体对象
        /// </summary>
        /// <param name="linkItem_ID">int</param>
        /// <returns>FriendlinkItemInfo</returns>
        public FriendlinkItemInfo GetEntity(int linkItem_ID)
        {
            // Created before the query, so an id with no row returns an entity holding
            // FriendlinkItemInfo's default values, never null. Callers must inspect the result to
            // detect absence.
            FriendlinkItemInfo friendLinkEntity = new FriendlinkItemInfo();
            try
            {
                SqlParameter[] parm = GetKeyParameter(linkItem_ID);
                SqlDataReader reader = SQLHelper.ExecuteReader(DBConfig.ConnectionString,
                    CommandType.Text, SQL_GETENTITY, parm);
                if (reader.Read())
                {
                    // 主键
                    friendLinkEntity.LinkItem_ID = Convert.ToInt32(reader["LinkItem_ID"]);
                   // Unlike ConvertDataRowToEntity, these reads make no DBNull checks. A NULL in
                   // an int or date column makes Convert throw InvalidCastException, which
                   // surfaces wrapped. A NULL in a text column becomes an empty string, because
                   // DBNull.ToString returns "".
                   friendLinkEntity.Category_ID = Convert.ToInt32(reader["Category_ID"]);
                   friendLinkEntity.LinkItem_Name = reader["LinkItem_Name"].ToString();
                   friendLinkEntity.LinkItem_Url = reader["LinkItem_Url"].ToString();
                   friendLinkEntity.LinkItem_Image = reader["LinkItem_Image"].ToString();
                   friendLinkEntity.Order_Index = Convert.ToInt32(reader["Order_Index"]);
                   friendLinkEntity.Create_Date = Convert.ToDateTime(reader["Create_Date"]);
                   friendLinkEntity.Create_Operator_Code = reader["Create_Operator_Code"].ToString();
                   friendLinkEntity.Create_Operator_Name = reader["Create_Operator_Name"].ToString();
                    friendLinkEntity.Status = reader["Status"].ToString();
                }
                reader.Close();
                return friendLinkEntity;
            }
            catch (Exception ex)
            {
                throw new Exception("DAL.FriendlinkItem.FriendlinkItem.GetEntity(...):" + ex.Message);
            }
        }

        /// <summary>
        /// 根据查询条件得到数据列表
        /// </summary>
        /// <param name="sqlFilter">查询条件</param>
        /// <param name="orderBy">排序字段</param>
        /// <returns>结果集</returns>
        public DataTable GetDataList(string sqlFilter, string orderBy)
        {
            // The filter must be a bare condition such as Status='1'. After trimming and
            // upper-casing, a leading WHERE or AND is rejected because the method adds WHERE 1=1
            // AND itself. These checks run outside the try, so their exceptions are not wrapped. A
            // null filter is treated as empty.
            sqlFilter = sqlFilter == null ? "" : sqlFilter;
            string tempSqlFilter = sqlFilter.ToUpper().Trim();
            if (tempSqlFilter.StartsWith("WHERE"))
            {
                throw new Exception("参数[sqlFilter]的值不能以\"where\"开头！");
            }
            if (tempSqlFilter.StartsWith("AND"))
            {
                throw new Exception("参数[sqlFilter]的值不能以\"and\"开头！");
            }
            string sql = SQL_GETLIST;
            if (!string.IsNullOrEmpty(sqlFilter))
            {
                // For filter Status='1' and orderBy Order_Index, the text becomes SELECT * FROM
                // the prefixed table WHERE 1=1 AND Status='1' ORDER BY Order_Index. An empty
                // filter or order leaves out that clause.
                sql += " WHERE 1=1 AND " + sqlFilter;
            }
            if (!string.IsNullOrEmpty(orderBy))
            {
                sql += " ORDER BY " + orderBy;
            }
            try
            {
                DataSet ds = SQLHelper.ExecuteDataset(DBConfig.ConnectionString, CommandType.Text, sql);
                // Only the first table is returned. A query with no matching rows still yields a
                // table with the column schema and zero rows.
                return ds.Tables[0];
            }
            catch (Exception ex)
            {
                throw new Exception("DAL.FriendlinkItem.FriendlinkItem.GetDataList(...):" + ex.Message);
            }
        }

        /// <summary>
        /// 获取数据（分页）
        /// </summary>
        /// <param name="currPage">当前页码</param>
        /// <param name="pageSize">每页数量</param>
        /// <param name="sqlFilter">条件</param>
        /// <param name="orderBy">Orderby条件(也就是排序条件)</param>
        /// <returns></returns>
        public DataTable GetDataList(int currPage, int pageSize, string sqlFilter, string orderBy)
        {
            // Applies the same filter rule as the other overload. Here the bare filter is passed
            // to the stored procedure as @SqlFilter instead of being appended to SQL text. The
            // page index, page size and order are passed through unchanged.
            sqlFilter = sqlFilter == null ? "" : sqlFilter;
            string tempSqlFilter = sqlFilter.ToUpper().Trim();
            if (tempSqlFilter.StartsWith("WHERE"))
            {
                throw new Exception("参数[sqlFilter]的值不能以\"where\"开头！");
            }
            if (tempSqlFilter.StartsWith("AND"))
            {
                throw new Exception("参数[sqlFilter]的值不能以\"and\"开头！");
            }
            SqlParameter[] parms = new SqlParameter[] {
				SQLHelper.MakeInParam("@TableName",SqlDbType.VarChar,Tb_Prefix+"FriendLinkItems"),
				SQLHelper.MakeInParam("@SqlFilter",SqlDbType.VarChar,sqlFilter),
				SQLHelper.MakeInParam("@KeyFieldName",SqlDbType.VarChar,"LinkItem_ID"),
				SQLHelper.MakeInParam("@OrderBy",SqlDbType.VarChar,orderBy),
				SQLHelper.MakeInParam("@PageIndex",SqlDbType.Int,currPage),
				SQLHelper.MakeInParam("@PageSize",SqlDbType.Int,pageSize)
				};
            try
            {
                // This call uses ConnectionString rather than DBConfig.ConnectionString, which the
                // other methods use.
                DataSet ds = SQLHelper.ExecuteDataset(ConnectionString, CommandType.StoredProcedure, PRO_GETLIST, parms);
                return ds.Tables[0];
            }
            catch (Exception ex)
            {
                throw new Exception("DAL.FriendlinkItem.FriendlinkItem.GetDataList(...):" + ex.Message);
            }
        }

        /// <summary>
        /// 获取记录总数
        /// </summary>
        ///<param name="sqlFilter">条件</param>
        public int GetDataListCnt(string sqlFilter)
        {
            try
            {
                // Here the validation sits inside the try, so a rejected filter surfaces with this
                // method's tag prepended. The filter gets a plain WHERE without 1=1 AND. An empty
                // filter gives SELECT COUNT(*) FROM the prefixed table followed by a trailing
                // space.
                sqlFilter = sqlFilter == null ? "" : sqlFilter;
                string tempSqlFilter = sqlFilter.ToUpper().Trim();
                if (tempSqlFilter.StartsWith("WHERE"))
                {
                    throw new Exception("参数[sqlFilter]的值不能以\"where\"开头！");
                }
                if (tempSqlFilter.StartsWith("AND"))
                {
                    throw new Exception("参数[sqlFilter]的值不能以\"and\"开头！");
                }
                if (!string.IsNullOrEmpty(sqlFilter))
                {
                    sqlFilter = "WHERE " + sqlFilter;
                }
                string sql = SQL_GETLIST_CNT + " " + sqlFilter;

                // SQL Server types COUNT(*) as int, so the boxed scalar unboxes directly to int.
                return (int)SQLHelper.ExecuteScalar(ConnectionString, CommandType.Text, sql);
            }
            catch (Exception ex)
            {
                throw new Exception("DAL.FriendlinkItem.FriendlinkItem.GetDataListCnt(...):" + ex.Message);
            }
        }

        /// <summary>
        /// 获取前N条数据
        /// </summary>
        ///<param name="topNum">Top条数</param>
        ///<param name="sqlFilter">条件</param>
        ///<param name="orderBy">Order子句,如:Order_Index</param>
        public DataTable GetTopXDataList(int topNum, string sqlFilter, string orderBy)
        {
            sqlFilter = sqlFilter == null ? "" : sqlFilter;
            string tempSqlFilter = sqlFilter.ToUpper().Trim();
            if (tempSqlFilter.StartsWith("WHERE"))
            {
                throw new Exception("参数[sqlFilter]的值不能以\"where\"开头！");
            }
            if (tempSqlFilter.StartsWith("AND"))
            {
                throw new Exception("参数[sqlFilter]的值不能以\"and\"开头！");
            }
            // topNum goes into TOP as text, so 5 yields SELECT TOP 5 * FROM the prefixed table,
            // and 0 returns no rows. A negative value makes the statement fail inside the try, and
            // the error is rethrown wrapped. Without an orderBy, the database decides which rows
            // form the top.
            string sql = string.Format(SQL_GET_TOPX_LIST, topNum.ToString());
            if (!string.IsNullOrEmpty(sqlFilter))
            {
                sql += " WHERE 1=1 AND " + sqlFilter;
            }
            if (!string.IsNullOrEmpty(orderBy))
            {
                sql += " ORDER BY " + orderBy;
            }
            try
            {
                DataSet ds = SQLHelper.ExecuteDataset(DBConfig.ConnectionString, CommandType.Text, sql);
                return ds.Tables[0];
            }
            catch (Exception ex)
            {
                throw new Exception("DAL.FriendlinkItem.GetTopXDataList(...):" + ex.Message);
            }
        }
        #endregion


        #region private method

        /// <summary>
        /// 得到参数数组
        /// </summary>
        /// <param name="entity">实体</param>
        /// <returns>SqlParameter[]</returns>
        private SqlParameter[] GetParameters(FriendlinkItemInfo entity)
        {
            // Builds all ten parameters, including @LinkItem_ID, so one array serves both Insert
            // and Update. Parameters in text commands are matched by name, so their order here
            // does not need to follow the SQL. Text fields are sent as VarChar.
            SqlParameter[] parms = new SqlParameter[]{
                SQLHelper.MakeInParam("@LinkItem_ID",SqlDbType.Int, entity.LinkItem_ID),
                SQLHelper.MakeInParam("@Category_ID",SqlDbType.Int, entity.Category_ID),
                SQLHelper.MakeInParam("@LinkItem_Name",SqlDbType.VarChar, entity.LinkItem_Name),
                SQLHelper.MakeInParam("@LinkItem_Url",SqlDbType.VarChar, entity.LinkItem_Url),
                SQLHelper.MakeInParam("@LinkItem_Image",SqlDbType.VarChar, entity.LinkItem_Image),
                SQLHelper.MakeInParam("@Order_Index",SqlDbType.Int, entity.Order_Index),
                SQLHelper.MakeInParam("@Create_Date",SqlDbType.DateTime, entity.Create_Date),
                SQLHelper.MakeInParam("@Create_Operator_Code",SqlDbType.VarChar, entity.Create_Operator_Code),
                SQLHelper.MakeInParam("@Create_Operator_Name",SqlDbType.VarChar, entity.Create_Operator_Name),
                SQLHelper.MakeInParam("@Status",SqlDbType.VarChar, entity.Status),
            };
            return parms;
        }

        /// <summary>
        /// 得到主键参数数组
        /// </summary>
        /// <param name="linkItem_ID">友情链接ID</param>
        /// <returns></returns>
        private SqlParameter[] GetKeyParameter(int linkItem_ID)
        {
            // Shared by Delete and GetEntity, both of whose statements filter on @LinkItem_ID
            // alone.
            SqlParameter[] param = new SqlParameter[] { 
				SQLHelper.MakeInParam("@LinkItem_ID",SqlDbType.Int, linkItem_ID) 
			};
            return param;
        }
        #endregion

        #region 数据行转换为实体对象
        /// <summary>
        /// 数据行转换为实体对象
        /// </summary>
        /// <param name="row">DataRow</param>
        /// <returns>FriendlinkItemInfo</returns>
        public FriendlinkItemInfo ConvertDataRowToEntity(DataRow row)
        {
            // Each column is copied only when it is not DBNull, so NULL columns leave the property
            // at FriendlinkItemInfo's default. The row must contain every column named here.
            // Tables from GetDataList and GetTopXDataList select *, so they qualify; a missing
            // column makes the DataRow indexer throw ArgumentException. Unlike the other public
            // methods, this one does no exception wrapping.
            FriendlinkItemInfo entity = new FriendlinkItemInfo();
            // 主键
            if (row["LinkItem_ID"] != DBNull.Value)
            {
                entity.LinkItem_ID = Convert.ToInt32(row["LinkItem_ID"]);
            }
            if (row["Category_ID"] != DBNull.Value)
            {
                entity.Category_ID = Convert.ToInt32(row["Category_ID"]);
            }
            if (row["LinkItem_Name"] != DBNull.Value)
            {
                entity.LinkItem_Name = row["LinkItem_Name"].ToString();
            }
            if (row["LinkItem_Url"] != DBNull.Value)
            {
                entity.LinkItem_Url = row["LinkItem_Url"].ToString();
            }
            if (row["LinkItem_Image"] != DBNull.Value)
            {
                entity.LinkItem_Image = row["LinkItem_Image"].ToString();
            }
            if (row["Order_Index"] != DBNull.Value)
            {
                entity.Order_Index = Convert.ToInt32(row["Order_Index"]);
            }
            if (row["Create_Date"] != DBNull.Value)
            {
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
            return entity;
        }
        #endregion
    }
}

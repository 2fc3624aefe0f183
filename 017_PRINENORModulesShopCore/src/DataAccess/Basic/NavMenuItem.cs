/*
 * Reads and writes the NavMenuItems table (its name prefixed by DBConfig.Tb_Prefix) as
 * NavMenuItemInfo entities. Each public method builds its SQL parameters, runs one statement or
 * stored procedure through SQLHelper, and turns the result into a bool, an entity, a DataTable or
 * a count. Full-row writes get their parameters from GetParameters, and lookups by RID get theirs
 * from GetKeyParameter. The listing methods take a bare filter that must not start with WHERE or
 * AND, because they add the WHERE themselves. Errors are rethrown with CODE_PATH and the method
 * name in front of the message.
 */
namespace PRINENOR.Modules.Shop.Core.DataAccess.Basic
{
    using System;
    using System.Data;
    using System.Data.SqlClient;
    using PRINENOR.Utils;
    using PRINENOR.Modules.Shop.Core.Config;
    using PRINENOR.Modules.Shop.Core.Models.Basic;

    /// <summary>
	/// 数据库操作
	/// 创建时间：2015-07-20 09:39:22 
	/// 命名空间：PRINENOR.Modules.Shop.Core.DataAccess.Basic
	/// 数据表：NavMenuItems
	/// </summary>
	public class NavMenuItem : DAOBase
	{
	    #region constructor
        
	    /// <summary>
		/// 构造函数
		/// </summary>
		public NavMenuItem()
		{

		}
        
	    #endregion
                
	    
	    #region constant
        
	    /// <summary>
	    /// 数据代码区域
	    /// </summary>
 	    static string Tb_Prefix = DBConfig.Tb_Prefix;
        /// <summary>
        /// Every rethrown message begins with this prefix, for example
        /// "DAL.NavMenuItem.Insert(...):" followed by the original message, so the text alone shows
        /// where the failure happened.
        /// </summary>
        const string CODE_PATH ="DAL.NavMenuItem.";        
        /// <summary>
        /// Insert, Update, UpdateStatus and UpdateOrderIndex assign this shared field just before
        /// they execute, so no call reads a value that an earlier call left here.
        /// </summary>
        SqlParameter[] parms;
             
        /// <summary>
        /// 插入语句
        /// </summary>
        private string SQL_INSERT = "INSERT INTO " + Tb_Prefix + "NavMenuItems(Item_Name,Item_Link,Order_Index,Item_Type,Open_Type,Status)VALUES(@Item_Name,@Item_Link,@Order_Index,@Item_Type,@Open_Type,@Status)";

        /// <summary>
        /// 删除语句
        /// </summary>
        private string SQL_DELETE = "DELETE FROM " + Tb_Prefix + "NavMenuItems WHERE RID=@RID";            

        /// <summary>
        /// 更新语句
        /// </summary>
        private string SQL_UPDATE = "UPDATE " + Tb_Prefix + "NavMenuItems SET Item_Name=@Item_Name,Item_Link=@Item_Link,Order_Index=@Order_Index,Item_Type=@Item_Type,Open_Type=@Open_Type,Status=@Status WHERE RID=@RID";

        /// <summary>
        /// Changes only the Status column of the row with the matching RID and leaves every other
        /// column as it was.
        /// </summary>
        private string SQL_UPDATE_STATUS = "UPDATE " + Tb_Prefix + "NavMenuItems SET Status=@Status WHERE RID=@RID";

        /// <summary>
        /// Changes only Order_Index of one row, so a single menu item can be moved without
        /// rewriting it.
        /// </summary>
        private string SQL_UPDATE_ORDERINDEX = "Update " + Tb_Prefix + "NavMenuItems SET Order_Index=@Order_Index WHERE RID=@RID";
        
        /// <summary>
        /// 读取指定行数据的SQL语句
        /// </summary>
        private string SQL_GETENTITY = "SELECT * FROM " + Tb_Prefix + "NavMenuItems WHERE RID=@RID";

        /// <summary>
        /// 检查指定ID是否存在的SQL语句
        /// </summary>
        private string SQL_EXISTS_BY_ID = "SELECT * FROM " + Tb_Prefix + "NavMenuItems WHERE RID=@RID";

        /// <summary> 
        /// 检查指定内容是否存在的SQL语句
        /// </summary>
        private string SQL_EXISTS_BY_NAME = "SELECT * FROM " + Tb_Prefix + "NavMenuItems WHERE Item_Name=@Item_Name";
                            
        /// <summary>
        /// 列表查询SQL语句
        /// </summary>
        private string SQL_GETLIST = "SELECT * FROM " + Tb_Prefix + "NavMenuItems";
        
        /// <summary>
        /// 列表总数SQL语句
        /// </summary>
        private string SQL_GETLIST_CNT = "SELECT COUNT(*) FROM " + Tb_Prefix + "NavMenuItems";
        
        /// <summary>
        /// 分页存储过程名称
        /// </summary>
        private string PRO_GETLIST = "va_Pager201301";

        /// <summary>
        /// 获取前几条记录的SQL语句
        /// </summary>
        private string SQL_GET_TOPX_LIST = "SELECT TOP {0} * FROM " + Tb_Prefix + "NavMenuItems";
        
	    #endregion

	    #region define
        
        #region base method        
        
        #region Insert
        
        /// <summary>
        /// 向数据库插入数据
        /// </summary>
        public bool Insert(NavMenuItemInfo entity)
        {
            try
            {                
                // GetParameters also supplies @RID, but SQL_INSERT does not reference it, so the
                // statement never sets RID on insert and the entity's RID is ignored.
                parms = GetParameters(entity);
                
				int result = SQLHelper.ExecuteNonQuery(DBConfig.ConnectionString, CommandType.Text, SQL_INSERT, parms);
                    
                // Returns true when the helper reports at least one affected row, and false
                // otherwise.
                return result > 0 ? true : false;
                
            }
            catch(Exception ex)
            {
                // Only the message is carried into the new Exception, so callers see the plain
                // Exception type with CODE_PATH in front of the original text.
                throw new Exception(CODE_PATH + "Insert(...):" + ex.Message);
            }
        }                   
        #endregion

        #region Delete
        /// <summary>
        /// 删除指定编号的数据
        /// </summary>
        public bool Delete(int rID)
        {
                            
            try
            {                
                SqlParameter[] param = GetKeyParameter(rID);
                
                // Deletes only the row whose RID matches. When no row has that RID, the result is
                // 0 and the method returns false instead of throwing.
                int result = SQLHelper.ExecuteNonQuery(DBConfig.ConnectionString, CommandType.Text, SQL_DELETE, param);
                    
                return result > 0 ? true : false;                         
            }
            catch(Exception ex)
            {
                throw new Exception(CODE_PATH + "Delete(...):" + ex.Message);
            }
        }
        #endregion

        #region Update
        /// <summary>
        /// 编辑指定ID的数据
        /// </summary>
        public bool Update(NavMenuItemInfo entity)
        {      
            try
            {
                // Uses the same seven parameters as Insert. Here @RID picks the row, and all six
                // data columns are overwritten with whatever the entity holds, so the caller must
                // pass a fully filled entity.
                parms = GetParameters(entity);       
                int result = SQLHelper.ExecuteNonQuery(DBConfig.ConnectionString, CommandType.Text, SQL_UPDATE, parms);         
                // Returns false when no row has entity.RID, for example for an entity that was
                // never saved.
                return result > 0 ? true : false;
            }
            catch(Exception ex)
            {
                throw new Exception(CODE_PATH + "Update(...):" + ex.Message);
            }
        }
        #endregion

        #region UpdateStatus
        /// <summary>
        /// 更新数据行的状态字段值
        /// </summary>
        public bool UpdateStatus(int RID,string newStatus)
        {
            try
            {
                // The parameter names must match @Status and @RID in SQL_UPDATE_STATUS. Status is
                // sent as VarChar, the same type GetParameters uses for this column.
                parms = new SqlParameter[]
                {
                   SQLHelper.MakeInParam("@Status",SqlDbType.VarChar,newStatus),
                   SQLHelper.MakeInParam("@RID",SqlDbType.Int,RID)
                };

                int result = SQLHelper.ExecuteNonQuery(DBConfig.ConnectionString, CommandType.Text, SQL_UPDATE_STATUS, parms);

                return result > 0 ? true : false;
            }
            catch (Exception ex)
            {
                throw new Exception(CODE_PATH + "NavMenuItem.UpdateStatus(...):" + ex.Message);
            }
        }
        #endregion

        #region UpdateOrderIndex
        /// <summary>
        /// 更新指定id的排序索引字段的值
        /// </summary>
        public bool UpdateOrderIndex(int RID, int orderIndex)
        {
            try
            {
                // Order_Index is an Int here, the same as in GetParameters, so a reorder writes
                // the same type as a full update.
                parms = new SqlParameter[]
                {
                   SQLHelper.MakeInParam("@Order_Index",SqlDbType.Int,orderIndex),
                   SQLHelper.MakeInParam("@RID",SqlDbType.Int,RID)
                };

                int result = SQLHelper.ExecuteNonQuery(DBConfig.ConnectionString, CommandType.Text, SQL_UPDATE_ORDERINDEX, parms);

                return result > 0 ? true : false;
            }
            catch (Exception ex)
            {
                throw new Exception(CODE_PATH + "NavMenuItem.UpdateOrderIndex(...):" + ex.Message);
            }
        }
        #endregion

        #region ExistsByID
        /// <summary>
        /// 检查指定ID是否存在
        /// </summary>
        public bool ExistsByID(int rID)
        {
            bool result = false;
                            
            try
            {
                SqlParameter[] param = GetKeyParameter(rID);
                
                // Only whether a first row can be read matters; no column of the row is examined.
                SqlDataReader sdf = SQLHelper.ExecuteReader(DBConfig.ConnectionString, CommandType.Text, SQL_EXISTS_BY_ID, param);
                        
                if (sdf.Read())
                {
                    result = true;                
                }
                
                // The reader is closed before returning, so its connection is released once the
                // answer is known.
                sdf.Close();
                
                return result;       

            }
            catch(Exception ex)
            {
                throw new Exception(CODE_PATH + "ExistsByID(...):" + ex.Message);
            }          
        }
        
        #endregion

        #region ExistsByName
        /// <summary>
        /// 检查指定名称是否存在（Item_Name）
        /// </summary>
        public bool ExistsByName(String item_Name)
        {
            bool result = false;
                            
            try
            {
                // The name must match exactly. The method returns true when one or more rows carry
                // the name, so duplicate names also give true.
                SqlParameter[] param = {
                    SQLHelper.MakeInParam("@Item_Name",SqlDbType.VarChar,item_Name)
                    };      
                
                SqlDataReader sdf = SQLHelper.ExecuteReader(DBConfig.ConnectionString, CommandType.Text, SQL_EXISTS_BY_NAME, param);
                        
                if (sdf.Read())
                {
                    result = true;                
                }
                
                sdf.Close();
                
                return result;       

            }
            catch(Exception ex)
            {
                throw new Exception(CODE_PATH + "ExistsByName(...):" + ex.Message);
            }         
        }                
        #endregion

        #region GetEntity 
        /// <summary>
        /// 获取指定行数据
        /// </summary>
        public NavMenuItemInfo GetEntity(int rID)
        {
            // The entity is created before the query, so a RID with no row returns an unfilled
            // NavMenuItemInfo rather than null. Callers cannot use a null check to detect a
            // missing row.
            NavMenuItemInfo entity = new NavMenuItemInfo();
                            
            try
            {
                SqlParameter[] param = GetKeyParameter(rID);
                
                SqlDataReader sdf = SQLHelper.ExecuteReader(DBConfig.ConnectionString, CommandType.Text, SQL_GETENTITY, param);
                        
                if (sdf.Read())
                {
                    // RID selects at most the one row that is read here. Only the first row is
                    // mapped.
                    FillEntity(entity,sdf);                
                }
                
                sdf.Close();
                
                return entity;       

            }
            catch(Exception ex)
            {
                throw new Exception(CODE_PATH + "GetEntity(...):" + ex.Message);
            }          
        }

        /// <summary>
        /// 填充实体对象
        /// </summary>
        private void FillEntity(NavMenuItemInfo entity, SqlDataReader dr)
        {
            // Convert.ToInt32 throws on DBNull, so a null RID or Order_Index fails here. For null
            // string columns, ToString on DBNull gives an empty string. ConvertDataRowToEntity
            // instead skips null columns.
            entity.RID = Convert.ToInt32(dr["RID"]);
            entity.Item_Name = dr["Item_Name"].ToString();
            entity.Item_Link = dr["Item_Link"].ToString();
            entity.Order_Index = Convert.ToInt32(dr["Order_Index"]);
            entity.Item_Type = dr["Item_Type"].ToString();
            entity.Open_Type = dr["Open_Type"].ToString();
            entity.Status = dr["Status"].ToString();
                     
        }
        #endregion

        #region GetDataList
        /// <summary> 
        /// 获取列表信息   
        /// </summary>
        public DataTable GetDataList(string sqlFilter,string orderBy)
        {
            // A null filter is treated the same as no filter.
            sqlFilter = sqlFilter == null ? string.Empty : sqlFilter;

            // The check runs on an upper-cased, trimmed copy, so " where x" and "And x" are also
            // rejected, while the original text is what gets appended.
            string tempSqlFilter = sqlFilter.ToUpper().Trim();

            if (tempSqlFilter.StartsWith("WHERE"))
            {
                throw new Exception("参数[sqlFilter]的值不能以\"where\"开头！");            
            }
            if(tempSqlFilter.StartsWith("AND"))
            {
                throw new Exception("参数[sqlFilter]的值不能以\"and\"开头！");                          
            }
                        
            // 生成SQL语句
            String strSql=SQL_GETLIST;
                                            
            if (!string.IsNullOrEmpty(sqlFilter))
            {
                // Putting "1=1 AND" in front lets the bare filter be appended as it is. For
                // example, filter "Status='1'" with orderBy "Order_Index ASC" produces "SELECT *
                // FROM <prefix>NavMenuItems WHERE 1=1 AND Status='1' ORDER BY Order_Index ASC".
                strSql = strSql + " WHERE 1=1 AND " + sqlFilter;               
            }
            
            if (!string.IsNullOrEmpty(orderBy))
            {
                // orderBy is appended as given, so it must be valid ORDER BY text such as
                // "Order_Index DESC".
                strSql = strSql + " ORDER BY " + orderBy;
            }

            try
            {
                DataSet tmpDataSet = SQLHelper.ExecuteDataset(DBConfig.ConnectionString, CommandType.Text, strSql);
                
                // The single SELECT produces one result table, and that table is returned.
                return tmpDataSet.Tables[0];    
            }
            catch(Exception ex)
            {
                throw new Exception(CODE_PATH + "GetDataList(...):" + ex.Message);                
            }
        }
        #endregion   

        #region GetDataList  列表查询
        /// <summary>   
        /// 列表查询
        /// </summary>
        /// <param name="currPage">当前页码</param>
        /// <param name="pageSize">显示项数</param>
        /// <param name="sqlFilter">过滤字符串</param>
        /// <param name="orderBy">排序字符串</param>
        /// <returns>datatable</returns>  
        public DataTable GetDataList(int currPage,int pageSize,string sqlFilter,string orderBy)
        {
            sqlFilter = sqlFilter == null ? string.Empty : sqlFilter;

            string tempSqlFilter = sqlFilter.ToUpper().Trim();

            if (tempSqlFilter.StartsWith("WHERE"))
            {
                throw new Exception("参数[sqlFilter]的值不能以\"where\"开头！");            
            }
            if(tempSqlFilter.StartsWith("AND"))
            {
                throw new Exception("参数[sqlFilter]的值不能以\"and\"开头！");                          
            }

            
            //构建 SQL 语句
            SqlParameter[] param = { 
                    SQLHelper.MakeInParam("@TableName",SqlDbType.VarChar,DBConfig.Tb_Prefix + "NavMenuItems"),                   
                    SQLHelper.MakeInParam("@SqlFilter",SqlDbType.VarChar,sqlFilter),                   
                    SQLHelper.MakeInParam("@KeyFieldName",SqlDbType.VarChar,"RID"),
                    SQLHelper.MakeInParam("@OrderBy",SqlDbType.VarChar,orderBy),
                    SQLHelper.MakeInParam("@PageIndex",SqlDbType.Int,currPage),
                    SQLHelper.MakeInParam("@PageSize",SqlDbType.Int,pageSize)                                       
                    };
            
            try
            {
                // This call uses ConnectionString, reached through the DAOBase base class, rather
                // than DBConfig.ConnectionString, which the other methods use.
                DataSet tmpDataSet = SQLHelper.ExecuteDataset(ConnectionString, CommandType.StoredProcedure, PRO_GETLIST, param);
                
                return tmpDataSet.Tables[0];    
            }
            catch(Exception ex)
            {
                throw new Exception(CODE_PATH + "GetDataList(...):" + ex.Message);                
            }
        }
        #endregion

        #region GetDataListCnt  获取列表总数
        public int GetDataListCnt(string sqlFilter)
        {
            try
            {
                // Unlike the other listing methods, the filter checks here sit inside the try.
                // Their messages therefore come out wrapped with the
                // "DAL.NavMenuItem.GetDataListCnt(...):" prefix.
                sqlFilter = sqlFilter == null ? string.Empty : sqlFilter;

                string tempSqlFilter = sqlFilter.ToUpper().Trim();

                if (tempSqlFilter.StartsWith("WHERE"))
                {
                    throw new Exception("参数[sqlFilter]的值不能以\"where\"开头！");
                }
                if (tempSqlFilter.StartsWith("AND"))
                {
                    throw new Exception("参数[sqlFilter]的值不能以\"and\"开头！");                    
                }
                        
                //生成SQL语句
                if (!string.IsNullOrEmpty(sqlFilter))
                {
                    // Here the filter gets only "WHERE " in front, with no "1=1 AND". For example,
                    // "Status='1'" gives "SELECT COUNT(*) FROM <prefix>NavMenuItems WHERE
                    // Status='1'". An empty filter leaves only a trailing space.
                    sqlFilter = "WHERE " + sqlFilter;
                }

                String strSql = SQL_GETLIST_CNT + " " + sqlFilter;
            
                // COUNT(*) yields an int in SQL Server, so the boxed scalar unboxes directly to
                // int.
                return (int)SQLHelper.ExecuteScalar(ConnectionString, CommandType.Text, strSql); 
                
            }
            catch(Exception ex)
            {
                throw new Exception(CODE_PATH + "GetDataListCnt(...):" + ex.Message);
            
            }
        }
        #endregion

        #region GetTopXDataList
        /// <summary>
        /// 获取前几条记录
        /// </summary>
        /// <param name="topNum">前n条记录</param>
        /// <param name="sqlFilter"></param>
        /// <returns>table</returns>
        public DataTable GetTopXDataList(int topNum,string sqlFilter, string orderBy)
        {
            sqlFilter = sqlFilter == null ? string.Empty : sqlFilter;

            string tempSqlFilter = sqlFilter.ToUpper().Trim();

            if (tempSqlFilter.StartsWith("WHERE"))
            {
                throw new Exception("参数[sqlFilter]的值不能以\"where\"开头！");
            }
            if (tempSqlFilter.StartsWith("AND"))
            {
                throw new Exception("参数[sqlFilter]的值不能以\"and\"开头！");                 
            }
            
            // topNum fills the {0} slot. For example, 5 gives "SELECT TOP 5 * FROM
            // <prefix>NavMenuItems", and the filter and order are then appended as in GetDataList.
            string strSql = string.Format(SQL_GET_TOPX_LIST, topNum.ToString());
                                            
            if (!string.IsNullOrEmpty(sqlFilter))
            {
                strSql = strSql + " WHERE 1=1 AND " + sqlFilter;               
            }

            if (!string.IsNullOrEmpty(orderBy))
            {
                // The ORDER BY decides which rows count as the top ones. Without it, TOP keeps
                // whichever rows the server returns first.
                strSql = strSql + " ORDER BY " + orderBy;
            }
            
            try
            {       
                DataSet tmpDataSet = SQLHelper.ExecuteDataset(DBConfig.ConnectionString, CommandType.Text, strSql);
                                
                return tmpDataSet.Tables[0];    
            }
            catch(Exception ex)
            {
                throw new Exception(CODE_PATH + "GetTopXDataList(...):" + ex.Message);                
            }
        }
        #endregion
           		
        #region GetParameters

        /// <summary>
        /// 读取语句参数对象
        /// </summary>
        private SqlParameter[] GetParameters(NavMenuItemInfo entity)
        {
            // This local array is separate from the parms field. It holds the parameters for
            // Insert and Update: @RID plus one parameter for each data column. Adding a column
            // means changing this array, SQL_INSERT and SQL_UPDATE together.
            SqlParameter[] parms ={
                      SQLHelper.MakeInParam("@RID",SqlDbType.Int,entity.RID),
                      SQLHelper.MakeInParam("@Item_Name",SqlDbType.VarChar,entity.Item_Name),
                      SQLHelper.MakeInParam("@Item_Link",SqlDbType.VarChar,entity.Item_Link),
                      SQLHelper.MakeInParam("@Order_Index",SqlDbType.Int,entity.Order_Index),
                      SQLHelper.MakeInParam("@Item_Type",SqlDbType.VarChar,entity.Item_Type),
                      SQLHelper.MakeInParam("@Open_Type",SqlDbType.VarChar,entity.Open_Type),
                      SQLHelper.MakeInParam("@Status",SqlDbType.VarChar,entity.Status)
                      };

            return parms;
        }
        #endregion

        #region GetKeyParameter

        /// <summary>
        /// 读取主键 语句参数对象
        /// </summary>
        private SqlParameter[] GetKeyParameter(int rID)
        {
            // A new one-element array is built on each call, so Delete, ExistsByID and GetEntity
            // never share parameter objects.
            SqlParameter[] parms ={
                      SQLHelper.MakeInParam("@RID",SqlDbType.Int,rID)};

            return parms;
        }
        #endregion
        #endregion
        #region Convert
        /// <summary>
        /// Maps a row from GetDataList or GetTopXDataList. The row must contain all seven column
        /// names, because the DataRow indexer throws for a missing column.
        /// </summary>
        public NavMenuItemInfo ConvertDataRowToEntity(DataRow row)
        {
            NavMenuItemInfo entity= new NavMenuItemInfo();
            
            // Each column is checked against DBNull first, so a null column leaves the entity's
            // property at its default instead of throwing the way FillEntity does.
            if(row["RID"]!=DBNull.Value)
            {
                entity.RID = Convert.ToInt32(row["RID"]);
            }            
            if(row["Item_Name"]!=DBNull.Value)
            {
                entity.Item_Name = row["Item_Name"].ToString();
            }           
            if(row["Item_Link"]!=DBNull.Value)
            {
                entity.Item_Link = row["Item_Link"].ToString();
            }            
            if(row["Order_Index"]!=DBNull.Value)
            {
                entity.Order_Index = Convert.ToInt32(row["Order_Index"]);
            }            
            if(row["Item_Type"]!=DBNull.Value)
            {
                entity.Item_Type = row["Item_Type"].ToString();
            }            
            if(row["Open_Type"]!=DBNull.Value)
            {
                entity.Open_Type = row["Open_Type"].ToString();
            }            
            if(row["Status"] != DBNull.Value)
            {
                entity.Status = row["Status"].ToString();
            }            

            // The entity is always returned, even when every column was null.
            return entity;
        }
        #endregion

        #endregion
    }
}

/*
 * Reads and writes article category rows in the prefixed CM_ArticleCategories table through
 * SQLHelper. Inserts, deletes and full updates go through stored procedures, while existence
 * checks, single-row reads, order changes and unpaged lists run inline SQL text. Each public
 * method builds a SqlParameter array, with GetParameters or GetKeyParameter covering the common
 * cases, and runs one command against a configured connection string. It then turns the
 * affected-row count, reader or DataSet into a bool, an entity or a DataTable. List methods take a
 * filter fragment without a leading WHERE or AND and add the keyword themselves.
 */
namespace PRINENOR.Modules.Shop.Core.DataAccess.CM
{
  /// <summary>
  /// ArticleCategory data access layer.
  /// </summary>
  public class ArticleCategory: DAOBase
  {

    #region 初始化变量信息
    private const string CODE_PATH = "DAL.ArticleCategory.";

    /// <summary>
    /// 数据ADO.NET参数数组
    /// </summary>
    private System.Data.SqlClient.SqlParameter[] parms;//数据ADO.NET参数数组

    /// <summary>
    /// 数据表前缀(全局静态变量)
    /// </summary>
    /// <remarks>
    /// 需要网站实际应用时，通过DBConfig类从configuration（config或web.config）文件取得本值。
    /// </remarks>
    static string Tb_Prefix=Config.DBConfig.Tb_Prefix;//数据表前缀(全局静态变量)


    /// <summary>
    /// 增加一条数据(SQL)
    /// </summary>
    private string SQL_INSERT = @"INSERT INTO " + Tb_Prefix + @"CM_ArticleCategories(Category_ID,Parent_ID,Category_Path,Category_Level,IsLastNode,Category_Name,Category_ENName,Order_Index,Category_Image)VALUES(@Category_ID,@Parent_ID,@Category_Path,@Category_Level,@IsLastNode,@Category_Name,@Category_ENName,@Order_Index,@Category_Image)";

    /// <summary>
    /// 删除一条数据(SQL)
    /// </summary>
    private string SQL_DELETE = @"DELETE FROM " + Tb_Prefix + @"CM_ArticleCategories WHERE Category_ID=@Category_ID"; //删除指定数据

    /// <summary>
    /// 更新一条数据(SQL)
    /// </summary>
    private string SQL_UPDATE = @"UPDATE " + Tb_Prefix + @"CM_ArticleCategories SET Category_ID=@Category_ID,Parent_ID=@Parent_ID,Category_Path=@Category_Path,Category_Level=@Category_Level,IsLastNode=@IsLastNode,Category_Name=@Category_Name,Category_ENName=@Category_ENName,Order_Index=@Order_Index,Category_Image=@Category_Image WHERE Category_ID=@Category_ID"; //更新指定数据

    /// <summary>
    /// 更新一条数据(SQL)
    /// </summary>
    private string SQL_UPDATE_ORDERINDEX = @"Update " + Tb_Prefix + @"CM_ArticleCategories SET Order_Index=@Order_Index WHERE Category_ID=@Category_ID"; //更新指定数据

    /// <summary>
    /// 获取单个实体(SQL)
    /// </summary>
    private string SQL_GETENTITY = @"SELECT * FROM " + Tb_Prefix + @"CM_ArticleCategories WHERE Category_ID=@Category_ID"; // 获取指定数据

    /// <summary>
    /// 判断ID是否存在，存在则返回ID(SQL)
    /// </summary>
    private string SQL_EXISTS_BY_ID = @"SELECT * FROM " +  Tb_Prefix + @"CM_ArticleCategories WHERE Category_ID=@Category_ID";//判断数据是否存在(ID)

    /// <summary>
    /// 判断名称是否存在，存在则返回(SQL)
    /// </summary>
    private string SQL_EXISTS_BY_NAME = @"SELECT * FROM " +  Tb_Prefix + @"CM_ArticleCategories WHERE Category_Name=@Category_Name";//判断数据是否存在(Name)

    /// <summary>
    /// 获得列表数据(SQL)
    /// </summary>
    private string SQL_GETLIST = @"SELECT * FROM " + Tb_Prefix + @"CM_ArticleCategories";//得到指定区域的所有数据的SQL

    /// <summary>
    /// 获得列表数据的数量(SQL)
    /// </summary>
    private string SQL_GETLIST_CNT = @"SELECT COUNT(*) FROM " + Tb_Prefix + @"CM_ArticleCategories";//得到指定区域的数据的数量的SQL

    /// <summary>
    /// 获得列表数据(SQL TopX)
    /// </summary>
    private string SQL_GET_TOPX_LIST = @"SELECT TOP {0} * FROM " + Tb_Prefix + @"CM_ArticleCategories";
    #endregion

    #region 与存储过程相关(SP)
    /// <summary>
    /// 从实体得到表单数据(SP)
    /// </summary>
    private string PRO_GETLIST = "va_Pager201301"; //得到指定表单内数据的SP, 将会把查询结果以表形式返回

    /// <summary>
    /// 增加一条数据(SP)
    /// </summary>
    private string PRO_INSERT = Config.DBConfig.Sp_Prefix + @"CM_ArticleCategory_Add"; // 增加一个表单数据

    /// <summary>
    /// 删除表单中的数据(SP)
    /// </summary>
    private string PRO_DELETE = Config.DBConfig.Sp_Prefix + @"CM_ArticleCategory_DELETE"; //删除指定数据

    /// <summary>
    /// 更新表单中的数据(SP)
    /// </summary>
    private string PRO_UPDATE = Config.DBConfig.Sp_Prefix + @"CM_ArticleCategory_UPDATE"; //更新指定数据
    #endregion

    #region "=====操作方法====="
    #region Insert
    /// <summary>
    /// Number Title : 增加一条数据
    /// </summary>
    /// <returns>bool</returns>
    public bool Insert(Models.CM.ArticleCategoryInfo entity)
    {
      try
      {
        // GetParameters supplies all nine column values, including Category_ID, so the caller must
        // set the key on the entity before inserting; the array is stored in the instance field
        // parms, not a local.
        parms = this.GetParameters(entity);
        // Runs PRO_INSERT as a stored procedure; ExecuteNonQuery's return value is the
        // affected-row count the server reports.
        int retVal = PRINENOR.Utils.SQLHelper.ExecuteNonQuery(Config.DBConfig.ConnectionString,
                       System.Data.CommandType.StoredProcedure,
                       PRO_INSERT, parms);
        // True only when at least one row is reported; a count of 0, or -1 when the procedure
        // reports no count, gives false without an exception.
        return (retVal>0) ? true : false;
      }
      catch(System.Exception ex)
      {
        // Any failure becomes a new plain Exception carrying only the original message behind the
        // method path, so callers see one exception type.
        throw new System.Exception("DAL.ArticleCategory.ArticleCategory.Insert(...):" + ex.Message);
      }
    }
    #endregion

    #region Delete
    /// <summary>
    /// Number Title : 删除指定数据
    /// </summary>
    /// <returns>bool</returns>
    public bool Delete(int category_ID)
    {
      try
      {
        // Delete needs only the key, so it uses the single @Category_ID parameter; this local
        // parms hides the field of the same name.
        System.Data.SqlClient.SqlParameter[] parms = this.GetKeyParameter(category_ID);
        int retVal = PRINENOR.Utils.SQLHelper.ExecuteNonQuery(Config.DBConfig.ConnectionString,
                       System.Data.CommandType.StoredProcedure,
                       PRO_DELETE, parms);
        // A Category_ID with no matching row gives false rather than an exception.
        return (retVal>0) ? true : false;
      }
      catch(System.Exception ex)
      {
        throw new System.Exception("DAL.ArticleCategory.ArticleCategory.Delete(...):" + ex.Message);
      }
    }
    #endregion

    #region Update
    /// <summary>
    /// Number Title : 更新指定数据
    /// </summary>
    /// <returns>bool</returns>
    public bool Update(Models.CM.ArticleCategoryInfo entity, int oldParentID)
    {
      try
      {
        // Update builds its own list instead of calling GetParameters: it sends seven parameters,
        // leaving out Category_Path, Category_Level and IsLastNode, and adds @Old_Parent_ID
        // carrying the oldParentID argument.
        parms = new System.Data.SqlClient.SqlParameter[] {
            PRINENOR.Utils.SQLHelper.MakeInParam("@Category_ID", System.Data.SqlDbType.Int,entity.Category_ID),
            PRINENOR.Utils.SQLHelper.MakeInParam("@Parent_ID", System.Data.SqlDbType.Int,entity.Parent_ID),
            PRINENOR.Utils.SQLHelper.MakeInParam("@Category_Name", System.Data.SqlDbType.VarChar,entity.Category_Name),
            PRINENOR.Utils.SQLHelper.MakeInParam("@Category_ENName", System.Data.SqlDbType.VarChar,entity.Category_ENName),
            PRINENOR.Utils.SQLHelper.MakeInParam("@Order_Index", System.Data.SqlDbType.Int,entity.Order_Index),
            PRINENOR.Utils.SQLHelper.MakeInParam("@Category_Image", System.Data.SqlDbType.VarChar,entity.Category_Image),
            PRINENOR.Utils.SQLHelper.MakeInParam("@Old_Parent_ID", System.Data.SqlDbType.Int, oldParentID)};

        // PRO_UPDATE must accept exactly these parameter names, since they are passed by name to a
        // stored procedure.
        int retVal = PRINENOR.Utils.SQLHelper.ExecuteNonQuery(Config.DBConfig.ConnectionString,
                       System.Data.CommandType.StoredProcedure,
                       PRO_UPDATE, parms);
        return (retVal>0) ? true : false;
      }
      catch(System.Exception ex)
      {
        throw new System.Exception("DAL.ArticleCategory.ArticleCategory.Update(...):" + ex.Message);
      }
    }
    /// <summary>
    /// Number Title :更新某条信息的顺序
    /// </summary>
    /// <returns>bool</returns>
    public bool UpdateOrderIndex(int RID, int orderIndex)
    {
      try
      {
        // Parameter order does not matter here because SQL_UPDATE_ORDERINDEX binds by name; only
        // Order_Index changes, for the row whose Category_ID equals RID.
        parms = new System.Data.SqlClient.SqlParameter[] {
                    PRINENOR.Utils.SQLHelper.MakeInParam("@Order_Index", System.Data.SqlDbType.Int,orderIndex),
                    PRINENOR.Utils.SQLHelper.MakeInParam("@Category_ID", System.Data.SqlDbType.Int,RID) };

        // Unlike Update, this runs inline SQL text, so no stored procedure is involved.
        int retVal = PRINENOR.Utils.SQLHelper.ExecuteNonQuery(Config.DBConfig.ConnectionString,
                       System.Data.CommandType.Text,
                       SQL_UPDATE_ORDERINDEX, parms);
        // An RID that matches no row gives false, not an exception.
        return (retVal>0) ? true : false;
      }
      catch(System.Exception ex)
      {
        throw new System.Exception("DAL.ArticleCategory.ArticleCategory.UpdateOrderIndex(...):" + ex.Message);
      }
    }
    #endregion

    #region Exists
    /// <summary>
    /// Number Title : 判断是否存在某表单数据
    /// </summary>
    /// <returns>bool</returns>
    public bool ExistsByID(int category_ID)
    {
      // Stays false unless the reader returns a row.
      bool result = false;
      try
      {
        System.Data.SqlClient.SqlParameter[] parms = this.GetKeyParameter(category_ID);
        // SQL_EXISTS_BY_ID selects every column although only the presence of a row is checked.
        System.Data.SqlClient.SqlDataReader o_SDR = PRINENOR.Utils.SQLHelper.ExecuteReader(Config.DBConfig.ConnectionString,
                                                  System.Data.CommandType.Text,
                                                  SQL_EXISTS_BY_ID, parms);

        // One Read is enough; it is true whether one or several rows match.
        if(o_SDR.Read())
        {
          result = true;
        }
        // The reader is closed before the result is returned.
        o_SDR.Close();
        return result;
      }
      catch(System.Exception ex)
      {
        throw new System.Exception("DAL.ArticleCategory.ArticleCategory.ExistsByID(...):" + ex.Message);
      }
    }
    /// <summary>
    /// Number Title : 判断是否存在某表单数据
    /// </summary>
    /// <returns>bool</returns>
    public bool ExistsByName(string category_Name)
    {
      bool result = false;
      try
      {
        // The name is compared by the database's equality under the column's collation, so case
        // sensitivity depends on that collation.
        System.Data.SqlClient.SqlParameter[] parms  = new System.Data.SqlClient.SqlParameter[] {
                            PRINENOR.Utils.SQLHelper.MakeInParam("@Category_Name", System.Data.SqlDbType.VarChar,category_Name)
                        };
        System.Data.SqlClient.SqlDataReader o_SDR = PRINENOR.Utils.SQLHelper.ExecuteReader(Config.DBConfig.ConnectionString,
                                                              System.Data.CommandType.Text,
                                                              SQL_EXISTS_BY_NAME,
                                                              parms);

        // Same one-row test as ExistsByID: any matching name gives true.
        if(o_SDR.Read())
        {
          result = true;
        }
        o_SDR.Close();
        return result;
      }
      catch(System.Exception ex)
      {
        throw new System.Exception("DAL.ArticleCategory.ArticleCategory.ExistsByName(...):" + ex.Message);
      }
    }
    #endregion

    #region GetEntity
    /// <summary>
    /// Number Title : 从数据源得到某个实体
    /// </summary>
    /// <returns> Models.CM.ArticleCategoryInfo</returns>
    public Models.CM.ArticleCategoryInfo GetEntity(int category_ID)
    {
      // The entity is created before the query, so a missing row yields a default-constructed
      // ArticleCategoryInfo rather than null; a null check cannot detect absence.
      Models.CM.ArticleCategoryInfo entity = new Models.CM.ArticleCategoryInfo();
      try
      {
        // GetKeyParameter's @Category_ID matches the placeholder in SQL_GETENTITY.
        System.Data.SqlClient.SqlParameter[] parms = this.GetKeyParameter(category_ID);
        System.Data.SqlClient.SqlDataReader sdr = PRINENOR.Utils.SQLHelper.ExecuteReader(Config.DBConfig.ConnectionString,
                                                System.Data.CommandType.Text,
                                                SQL_GETENTITY, parms);
        // Only the first row is read; fields stay at their defaults when nothing matches.
        if(sdr.Read())
        {
          // Convert.ToInt32 throws on DBNull, so a NULL in any numeric column surfaces as the
          // wrapped exception below, while ToString on a NULL string column gives an empty string.
          entity.Category_ID = System.Convert.ToInt32(sdr["Category_ID"]);
          entity.Parent_ID = System.Convert.ToInt32(sdr["Parent_ID"]);
          entity.Category_Path = sdr["Category_Path"].ToString();
          entity.Category_Level = System.Convert.ToInt32(sdr["Category_Level"]);
          // IsLastNode is read as a byte, matching the TinyInt type GetParameters uses for it.
          entity.IsLastNode = System.Convert.ToByte(sdr["IsLastNode"]);
          entity.Category_Name = sdr["Category_Name"].ToString();
          entity.Category_ENName = sdr["Category_ENName"].ToString();
          entity.Order_Index = System.Convert.ToInt32(sdr["Order_Index"]);
          entity.Category_Image = sdr["Category_Image"].ToString();
        }
        // Closed on the normal path after copying the fields.
        sdr.Close();
        return entity;
      }
      catch(System.Exception ex)
      {
        throw new System.Exception("DAL.ArticleCategory.ArticleCategory.GetEntity(...):" + ex.Message);
      }
    }

    #endregion

    #region GetDataList

    /// <summary>
    /// Number Title : 从数据源得到所有数据列表（没有分页）
    /// </summary>
    /// <returns>System.Data.DataTable</returns>
    public System.Data.DataTable GetDataList(string sqlFilter, string orderBy)
    {
      // A null filter is treated as empty, which adds no WHERE clause.
      sqlFilter = (sqlFilter==null) ? string.Empty : sqlFilter;
      // The uppercased, trimmed copy is used only for the prefix checks; the original text is what
      // gets appended. For example " where Parent_ID=0" becomes "WHERE PARENT_ID=0" and is
      // rejected.
      string _sSQLFilter = sqlFilter.ToUpper().Trim();
      if(_sSQLFilter.StartsWith("WHERE"))
      {
        // In this overload the checks sit outside the try, so these messages reach the caller
        // without the method-path prefix.
        throw new System.Exception("参数[sqlFilter]的值不能以\"where\"开头！");
      }
      if(_sSQLFilter.StartsWith("AND"))
      {
        throw new System.Exception("参数[sqlFilter]的值不能以\"and\"开头！");
      }
      string sql = SQL_GETLIST;
      if(!string.IsNullOrEmpty(sqlFilter))
      {
        // "WHERE 1=1 AND " lets the fragment be appended as a plain condition: filter
        // "Parent_ID=0" with orderBy "Order_Index ASC" gives SELECT * FROM
        // <prefix>CM_ArticleCategories WHERE 1=1 AND Parent_ID=0 ORDER BY Order_Index ASC.
        sql = sql + " WHERE 1=1 AND " + sqlFilter;
      }
      if(!string.IsNullOrEmpty(orderBy))
      {
        // orderBy is appended as given, so it must be a valid ORDER BY list such as "Order_Index
        // DESC".
        sql = sql + " ORDER BY " + orderBy;
      }
      try
      {
        System.Data.DataSet ds = PRINENOR.Utils.SQLHelper.ExecuteDataset(Config.DBConfig.ConnectionString,
                                               System.Data.CommandType.Text,
                                               sql);
        // The query yields one result set, so the first table holds all rows.
        return ds.Tables[0];
      }
      catch(System.Exception ex)
      {
        throw new System.Exception("DAL.ArticleCategory.ArticleCategory.GetDataList(...):" + ex.Message);
      }
    }


    /// <summary>
    /// Number Title : 从数据源得到所有数据列表（有分页）(使用SP)
    /// </summary>
    /// <returns>System.Data.DataTable</returns>
    public System.Data.DataTable GetDataList(int currPage, int pageSize, string sqlFilter, string orderBy)
    {
      // Same null handling and prefix checks as the unpaged overload, also outside the try.
      sqlFilter = (sqlFilter==null) ? string.Empty : sqlFilter;
      string _strFilter = sqlFilter.ToUpper().Trim();
      if(_strFilter.StartsWith("WHERE"))
      {
        throw new System.Exception("参数[sqlFilter]的值不能以\"where\"开头！");
      }
      if(_strFilter.StartsWith("AND"))
      {
        throw new System.Exception("参数[sqlFilter]的值不能以\"and\"开头！");
      }

      // The paging procedure receives the table name, the raw filter without WHERE, the key column
      // Category_ID, the sort text and the page index and size. The filter and sort are handed
      // over as data, not concatenated here.
      System.Data.SqlClient.SqlParameter[] parms  = new System.Data.SqlClient.SqlParameter[] {
                        PRINENOR.Utils.SQLHelper.MakeInParam("@TableName", System.Data.SqlDbType.VarChar, Tb_Prefix+"CM_ArticleCategories") ,
                        PRINENOR.Utils.SQLHelper.MakeInParam("@SqlFilter", System.Data.SqlDbType.VarChar, sqlFilter),
                        PRINENOR.Utils.SQLHelper.MakeInParam("@KeyFieldName", System.Data.SqlDbType.VarChar, "Category_ID") ,
                        PRINENOR.Utils.SQLHelper.MakeInParam("@OrderBy", System.Data.SqlDbType.VarChar, orderBy) ,
                        PRINENOR.Utils.SQLHelper.MakeInParam("@PageIndex", System.Data.SqlDbType.Int, currPage) ,
                        PRINENOR.Utils.SQLHelper.MakeInParam("@PageSize", System.Data.SqlDbType.Int, pageSize) };

      System.Data.DataTable dt = new System.Data.DataTable();
      try
      {
        // Uses this.ConnectionString from DAOBase, while Insert, Delete and the unpaged list use
        // Config.DBConfig.ConnectionString.
        System.Data.DataSet ds = PRINENOR.Utils.SQLHelper.ExecuteDataset(this.ConnectionString,
                                               System.Data.CommandType.StoredProcedure,
                                               PRO_GETLIST,
                                               parms);

        // The first table returned by the procedure becomes the result.
        dt = ds.Tables[0];
      }
      catch(System.Exception ex)
      {
        throw new System.Exception("DAL.ArticleCategory.ArticleCategory.GetDataList(...):" + ex.Message);
      }
      return dt;
    }


    /// <summary>
    /// Number Title : 得到符合条件的数据数量(无分页)
    /// </summary>
    /// <returns>int</returns>
    public int GetDataListCnt(string sqlFilter)
    {
      try
      {
        // Here the validation runs inside the try, so a rejected filter comes back wrapped with
        // the GetDataListCnt prefix.
        sqlFilter = (sqlFilter==null) ? string.Empty : sqlFilter;
        string _sSQLFilter = sqlFilter.ToUpper().Trim();
        if(_sSQLFilter.StartsWith("WHERE"))
        {
          throw new System.Exception("参数[sqlFilter]的值不能以\"where\"开头！");
        }
        if(_sSQLFilter.StartsWith("AND"))
        {
          throw new System.Exception("参数[sqlFilter]的值不能以\"and\"开头！");
        }
        if(!string.IsNullOrEmpty(sqlFilter))
        {
          // This method adds a bare "WHERE " with no 1=1: filter "Parent_ID=0" yields SELECT
          // COUNT(*) FROM <prefix>CM_ArticleCategories WHERE Parent_ID=0. An empty filter leaves
          // only a trailing space.
          sqlFilter = "WHERE " + sqlFilter;
        }
        string sql = SQL_GETLIST_CNT + " " + sqlFilter;
        // SQL Server returns COUNT(*) as int, so the boxed scalar unboxes directly to int.
        return (int)PRINENOR.Utils.SQLHelper.ExecuteScalar(this.ConnectionString, System.Data.CommandType.Text, sql);
      }
      catch(System.Exception ex)
      {
        throw new System.Exception("DAL.ArticleCategory.ArticleCategory.GetDataListCnt(...):" + ex.Message);
      }
    }

    /// <summary>    
    /// Number Title : 得到符合条件的前一定数量的数据列表(无分页)
    /// </summary>
    /// <returns>System.Data.DataTable</returns>
    public System.Data.DataTable GetTopXDataList(int topNum, string sqlFilter, string orderBy)
    {
      // Same null handling and unwrapped prefix checks as GetDataList.
      sqlFilter = (sqlFilter==null) ? string.Empty : sqlFilter;
      string _sSQLFilter = sqlFilter.ToUpper().Trim();
      if(_sSQLFilter.StartsWith("WHERE"))
      {
        throw new System.Exception("参数[sqlFilter]的值不能以\"where\"开头！");
      }
      if(_sSQLFilter.StartsWith("AND"))
      {
        throw new System.Exception("参数[sqlFilter]的值不能以\"and\"开头！");
      }
      // topNum is formatted into the {0} slot of SQL_GET_TOPX_LIST: 5 gives SELECT TOP 5 * FROM
      // <prefix>CM_ArticleCategories; 0 returns no rows and a negative number makes SQL Server
      // reject the query.
      string sql = string.Format(SQL_GET_TOPX_LIST, topNum.ToString());
      if(!string.IsNullOrEmpty(sqlFilter))
      {
        // The filter and sort are appended after the TOP clause exactly as in GetDataList, so TOP
        // applies after filtering and ordering.
        sql = sql + " WHERE 1=1 AND " + sqlFilter;
      }
      if(!string.IsNullOrEmpty(orderBy))
      {
        sql = sql + " ORDER BY " + orderBy;
      }
      try
      {
        System.Data.DataSet ds = PRINENOR.Utils.SQLHelper.ExecuteDataset(Config.DBConfig.ConnectionString,
                                               System.Data.CommandType.Text,
                                               sql);
        return ds.Tables[0];
      }
      catch(System.Exception ex)
      {
        // The wrapped message uses a shorter path prefix than the other methods.
        throw new System.Exception("DAL.ArticleCategory.GetTopXDataList(...):" + ex.Message);
      }
    }

    #endregion

    #region 共用私有方法

    /// <summary>
    /// 生成更新(或增加)参数
    /// </summary>
    private System.Data.SqlClient.SqlParameter[] GetParameters(Models.CM.ArticleCategoryInfo entity)
    {
      // Builds all nine column parameters in table column order; Insert is its caller in this
      // class, and the names must match what PRO_INSERT declares.
      System.Data.SqlClient.SqlParameter[] parms  = new System.Data.SqlClient.SqlParameter[] {
                        PRINENOR.Utils.SQLHelper.MakeInParam("@Category_ID", System.Data.SqlDbType.Int, entity.Category_ID) ,
                        PRINENOR.Utils.SQLHelper.MakeInParam("@Parent_ID", System.Data.SqlDbType.Int, entity.Parent_ID) ,
                        PRINENOR.Utils.SQLHelper.MakeInParam("@Category_Path", System.Data.SqlDbType.VarChar, entity.Category_Path) ,
                        PRINENOR.Utils.SQLHelper.MakeInParam("@Category_Level", System.Data.SqlDbType.Int, entity.Category_Level) ,
                        PRINENOR.Utils.SQLHelper.MakeInParam("@IsLastNode", System.Data.SqlDbType.TinyInt, entity.IsLastNode) ,
                        PRINENOR.Utils.SQLHelper.MakeInParam("@Category_Name", System.Data.SqlDbType.VarChar, entity.Category_Name) ,
                        PRINENOR.Utils.SQLHelper.MakeInParam("@Category_ENName", System.Data.SqlDbType.VarChar, entity.Category_ENName) ,
                        PRINENOR.Utils.SQLHelper.MakeInParam("@Order_Index", System.Data.SqlDbType.Int, entity.Order_Index) ,
                        PRINENOR.Utils.SQLHelper.MakeInParam("@Category_Image", System.Data.SqlDbType.VarChar, entity.Category_Image)};
      return parms;
    }

    /// <summary>
    /// 生成仅有主键的参数
    /// </summary>
    private System.Data.SqlClient.SqlParameter[] GetKeyParameter(int category_ID)
    {
      // The single key parameter shared by Delete, ExistsByID and GetEntity; its name matches the
      // @Category_ID placeholder in the inline SQL.
      System.Data.SqlClient.SqlParameter[] parms  = new System.Data.SqlClient.SqlParameter[] {
                        PRINENOR.Utils.SQLHelper.MakeInParam("@Category_ID", System.Data.SqlDbType.Int, category_ID)
                    };
      return parms;
    }
    #endregion

    #endregion
  }
}

/*
 * Reads and writes rows of the prefixed Brands table as BrandInfo entities through SQLHelper. The
 * SQL text is built once per instance by field initializers that splice in the table prefix.
 * Insert and Update bind every entity column through GetParameters, while Delete, ExistsByID and
 * GetEntity bind only the key through GetKeyParameter. The list methods take a raw filter fragment
 * that must not start with WHERE or AND, and either append it to inline SQL or pass it to a paging
 * stored procedure. Database failures are rethrown as a plain Exception whose message starts with
 * CODE_PATH and the method name.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using PRINENOR.Modules.Shop.Core.Config;
using PRINENOR.Modules.Shop.Core.Models.Commodity;
using PRINENOR.Utils;
using BrandInfo = PRINENOR.Modules.Portal.Core.Models.Commodity.BrandInfo;

namespace PRINENOR.Modules.Shop.Core.DataAccess.Commodity
{
    /// <summary>
    /// Brand data access class.
    /// </summary>
    public class Brand : DAOBase
    {
        #region 属性、字段

        /// <summary>
        /// Message prefix for wrapped errors, so a failed insert reports
        /// "DAL.Brand.Brand.Insert(...):" followed by the original message text.
        /// </summary>
        private const string CODE_PATH = "DAL.Brand.";

        /// <summary>
        /// Holds the array last built by Insert, Update or UpdateImage; the other methods declare a
        /// local of the same name instead of using it.
        /// </summary>
        private SqlParameter[] parms;
        /// <summary>
        /// Static, so it is read from DBConfig when the class is first used and is already set when
        /// the instance SQL strings below are initialized.
        /// </summary>
        private static string Tb_Prefix = DBConfig.Tb_Prefix;

        /// <summary>
        /// Every placeholder must match a parameter name built by GetParameters. Brand_ID is taken
        /// from the entity, so the caller supplies the key value.
        /// </summary>
        private string SQL_INSERT = "INSERT INTO "+Tb_Prefix+ "Brands(" +
            "Brand_ID,Brand_Name,Input_Code,Brand_Logo,Company_URL,Brand_Desc,Order_Index,SEO_Title,SEO_Keywords,SEO_Description,Status)" +
            "VALUES(@Brand_ID,@Brand_Name,@Input_Code,@Brand_Logo,@Company_URL,@Brand_Desc,@Order_Index,@SEO_Title,@SEO_Keywords,@SEO_Description,@Status)";
		
        private string SQL_DELETE = "DELETE FROM "+Tb_Prefix+ "Brands WHERE Brand_ID=@Brand_ID";
		
        /// <summary>
        /// Brand_ID appears in both SET and WHERE with the same parameter, so the row is found by
        /// its key and the key is written back unchanged.
        /// </summary>
        private string SQL_UPDATE = "UPDATE "+Tb_Prefix+ "Brands SET " +
            "Brand_ID=@Brand_ID,Brand_Name=@Brand_Name,Input_Code=@Input_Code,Brand_Logo=@Brand_Logo,Company_URL=@Company_URL,Brand_Desc=@Brand_Desc," +
            "Order_Index=@Order_Index,SEO_Title=@SEO_Title,SEO_Keywords=@SEO_Keywords,SEO_Description=@SEO_Description,Status=@Status " +
            "WHERE Brand_ID=@Brand_ID";

        /// <summary>
        /// Touches only the logo column, so UpdateImage can change the image path without loading
        /// or resending the other fields.
        /// </summary>
        private string SQL_UPDATE_IMAGE = "UPDATE " + Tb_Prefix + "Brands SET Brand_Logo=@Brand_Logo " +
            "WHERE Brand_ID=@Brand_ID";

        private string SQL_GETENTITY = "SELECT * FROM "+Tb_Prefix+ "Brands WHERE Brand_ID=@Brand_ID";
		
        /// <summary>
        /// Same text as SQL_GETENTITY; ExistsByID only checks whether any row comes back.
        /// </summary>
        private string SQL_EXISTS_BY_ID = "SELECT * FROM "+Tb_Prefix+ "Brands WHERE Brand_ID=@Brand_ID";

        private string SQL_EXISTS_BY_NAME = "SELECT * FROM " + Tb_Prefix + "Brands WHERE Brand_Name=@Brand_Name";

        private string SQL_GETLIST = "SELECT * FROM "+Tb_Prefix+ "Brands";

        private string SQL_GETLIST_CNT = "SELECT COUNT(*) FROM " + Tb_Prefix + "Brands";

        /// <summary>
        /// Stored procedure used by the paged GetDataList overload.
        /// </summary>
        private string PRO_GETLIST = "va_Pager201301";

        #endregion 属性、字段

        #region 构造函数

        /// <summary>
        /// Brand 构造函数。
        /// </summary>
        public Brand()
        {
        }

        #endregion 构造函数

        #region 公有函数
        /// <summary>
        /// Insert record into database.
        /// </summary>
        /// <param name="entity"> 实体。</param>
        /// <returns>是否成功。</returns>
        public bool Insert(BrandInfo entity)
        {
            try
            {
                parms = GetParameters(entity);

                int count = SQLHelper.ExecuteNonQuery(DBConfig.ConnectionString, CommandType.Text, SQL_INSERT, parms);

                // ExecuteNonQuery returns the number of affected rows, so one inserted row gives
                // true and zero gives false.
                return (count > 0 ? true : false);
            }
            catch (Exception e)
            {
                throw new Exception(CODE_PATH + "Brand.Insert(...):" + e.Message);
            }
        }

        /// <summary>
        /// Delete record from database.
        /// </summary>
        /// <param name="brand_ID">记录标识。</param>
        /// <returns>是否成功。</returns>
        public bool Delete(int brand_ID)
        {
            try
            {
                // A local array, so the parms field is left as it was.
                SqlParameter[] parms = GetKeyParameter(brand_ID);

                int count = SQLHelper.ExecuteNonQuery(DBConfig.ConnectionString, CommandType.Text, SQL_DELETE, parms);
                // An ID with no matching row affects zero rows and returns false rather than
                // throwing.
                return (count > 0 ? true : false);
            }
            catch (Exception e)
            {
                throw new Exception(CODE_PATH + "Brand.Delete(...):" + e.Message);
            }
        }

        /// <summary>
        /// Update record from database.
        /// </summary>
        /// <param name="entity"> 实体。</param>
        /// <returns>是否成功。</returns>
        public bool Update(BrandInfo entity)
        {
            try
            {
                parms = GetParameters(entity);

                int count = SQLHelper.ExecuteNonQuery(DBConfig.ConnectionString, CommandType.Text, SQL_UPDATE, parms);

                // False when no row has the entity's Brand_ID, since the WHERE clause matches
                // nothing.
                return (count > 0 ? true : false);
            }
            catch (Exception e)
            {
                throw new Exception(CODE_PATH + "Brand.Update(...):" + e.Message);
            }
        }

        /// <summary>
        /// 修改单项图片路径属性。
        /// </summary>
        /// <param name="key">键。</param>
        /// <param name="value"> 值。</param>
        public bool UpdateImage(string key, string value)
        {
            try
            {
                // int.Parse throws FormatException for a non-numeric key such as "abc"; the catch
                // below rethrows it with the CODE_PATH prefix.
                parms = new SqlParameter[]{
					SQLHelper.MakeInParam("@Brand_Logo",SqlDbType.VarChar, value),
					SQLHelper.MakeInParam("@Brand_ID",SqlDbType.Int, int.Parse(key))
					};

                int count = SQLHelper.ExecuteNonQuery(DBConfig.ConnectionString, CommandType.Text, SQL_UPDATE_IMAGE, parms);

                return (count > 0 ? true : false);
            }
            catch (Exception e)
            {
                throw new Exception(CODE_PATH + "Ad.UpdateImage(...):" + e.Message);
            }
        }


        /// <summary>
        /// 指定ID的记录是否存在
        /// </summary>
        /// <param name="brand_ID">记录标识。</param>
        /// <returns>是否存在。</returns>
        public bool ExistsByID(int brand_ID)
        {
            bool result = false;
            try
            {
                SqlParameter[] parms = GetKeyParameter(brand_ID);

                SqlDataReader reader = SQLHelper.ExecuteReader(DBConfig.ConnectionString, CommandType.Text, SQL_EXISTS_BY_ID, parms);
                // One row is enough; any further matching rows are not read.
                if (reader.Read())
                {
                    result = true;
                }
                reader.Close();

                return result;
            }
            catch (Exception e)
            {
                throw new Exception(CODE_PATH + "Brand.ExistsByID(...):" + e.Message);
            }
        }

        /// <summary>
        /// 指定名称的的记录是否存在
        /// </summary>
        /// <param name="brand_Name"> 名称。</param>
        /// <returns> 是否存在。</returns>
        public bool ExistsByName(string brand_Name)
        {
            bool result = false;
            try
            {
                SqlParameter[] parms = new SqlParameter[]{
					SQLHelper.MakeInParam("@Brand_Name",SqlDbType.VarChar,brand_Name)
					};

                SqlDataReader reader = SQLHelper.ExecuteReader(DBConfig.ConnectionString, CommandType.Text, SQL_EXISTS_BY_NAME, parms);
                // The match follows the database column's collation, so whether "Abc" equals "abc"
                // is decided there.
                if (reader.Read())
                {
                    result = true;
                }
                reader.Close();

                return result;
            }
            catch (Exception e)
            {
                throw new Exception(CODE_PATH + "Brand.ExistsByName(...):" + e.Message);
            }
        }

        /// <summary> 
        /// 根据关键字获取实体记录。
        /// </summary>
        /// <param name="brand_ID">记录标识。</param>
        /// <returns>实体。</returns>
        public BrandInfo GetEntity(int brand_ID)
        {
            // Returned as is when no row matches, so a missing ID yields a default BrandInfo
            // instead of null.
            BrandInfo brand = new BrandInfo();
            try
            {
                SqlParameter[] parms = GetKeyParameter(brand_ID);

                SqlDataReader reader = SQLHelper.ExecuteReader(DBConfig.ConnectionString, CommandType.Text, SQL_GETENTITY, parms);
                if (reader.Read())
                {
                    // A DBNull in Brand_ID or Order_Index makes Convert.ToInt32 throw, which is
                    // wrapped below; DBNull in the string columns becomes an empty string through
                    // ToString.
                    brand.Brand_ID = Convert.ToInt32(reader["Brand_ID"]);
                    brand.Brand_Name = reader["Brand_Name"].ToString();
                    brand.Input_Code = reader["Input_Code"].ToString();
                    brand.Brand_Logo = reader["Brand_Logo"].ToString();
                    brand.Company_URL = reader["Company_URL"].ToString();
                    brand.Brand_Desc = reader["Brand_Desc"].ToString();
                    brand.Order_Index = Convert.ToInt32(reader["Order_Index"]);
                    brand.SEO_Title = reader["SEO_Title"].ToString();
                    brand.SEO_Keywords = reader["SEO_Keywords"].ToString();
                    brand.SEO_Description = reader["SEO_Description"].ToString();
                    brand.Status = reader["Status"].ToString();
                }
                reader.Close();

                return brand;
            }
            catch (Exception e)
            {
                throw new Exception(CODE_PATH + "Brand.GetEntity(...):" + e.Message);
            }
        }

        /// <summary>
        /// 取得数据表，无分页功能。
        /// </summary>
        /// <param name="sqlFilter">条件，如：username='Tom'。</param>
        /// <param name="orderBy">排序，如：username DESC。</param>
        /// <returns>数据表。</returns>
        public DataTable GetDataList(string sqlFilter, string orderBy)
        {
            sqlFilter = (sqlFilter == null) ? string.Empty : sqlFilter;
            // An uppercased, trimmed copy is used only for the prefix checks, so " where x" and
            // "And x" are rejected while the untouched sqlFilter is what gets appended.
            string temp = sqlFilter.ToUpper().Trim();

            if (temp.StartsWith("WHERE"))
            {
                // These validation throws sit outside the try, so their message carries no
                // CODE_PATH prefix.
                throw new Exception("参数[sqlFilter]的值不能以\"where\"开头！");
            }
            if (temp.StartsWith("AND"))
            {
                throw new Exception("参数[sqlFilter]的值不能以\"and\"开头！");
            }
            string strWhere = SQL_GETLIST;

            // With filter "Status='1'" and orderBy "Order_Index" the text becomes "SELECT * FROM
            // <prefix>Brands WHERE 1=1 AND Status='1' ORDER BY Order_Index"; the 1=1 gives the
            // fragment something to follow AND.
            if (!string.IsNullOrEmpty(sqlFilter))
                // 非空时加上条件语句
                strWhere += " WHERE 1=1 AND " + sqlFilter;

            // 使用排序条件
            if (!string.IsNullOrEmpty(orderBy))
                strWhere += " ORDER BY " + orderBy;

            try
            {
                DataSet ds = SQLHelper.ExecuteDataset(DBConfig.ConnectionString, CommandType.Text, strWhere);

                // Only the first table of the returned DataSet is used.
                return ds.Tables[0];
            }
            catch (Exception e)
            {
                throw new Exception(CODE_PATH + "Brand.GetDataList(...):" + e.Message);
            }
        }
        /// <summary>
        /// 取得数据表。
        /// </summary>
        /// <param name="currPage">当前页码。</param>
        /// <param name="sqlFilter">条件。</param>
        /// <param name="orderBy">排序。</param>
        /// <returns>数据表。</returns>
        public DataTable GetDataList(int currPage, int pageSize, string sqlFilter, string orderBy)
        {
            sqlFilter = (sqlFilter == null) ? string.Empty : sqlFilter;
            string temp = sqlFilter.ToUpper().Trim();

            if (temp.StartsWith("WHERE"))
            {
                throw new Exception("参数[sqlFilter]的值不能以\"where\"开头！");
            }
            if (temp.StartsWith("AND"))
            {
                throw new Exception("参数[sqlFilter]的值不能以\"and\"开头！");
            }
            // The filter is passed as given, without a WHERE prefix, together with the table name,
            // the key column, the sort text and the page index and size.
            SqlParameter[] parms = new SqlParameter[]{
                SQLHelper.MakeInParam("@TableName", SqlDbType.VarChar, Tb_Prefix+"Brands"),
                SQLHelper.MakeInParam("@SqlFilter", SqlDbType.VarChar, sqlFilter),
                SQLHelper.MakeInParam("@KeyFieldName", SqlDbType.VarChar, "Brand_ID"),
				SQLHelper.MakeInParam("@OrderBy",SqlDbType.VarChar, orderBy),
                 SQLHelper.MakeInParam("@PageIndex",SqlDbType.Int, currPage),
                 SQLHelper.MakeInParam("@PageSize",SqlDbType.Int, pageSize)
			};

            try
            {
                // Uses the ConnectionString member, while the other methods here pass
                // DBConfig.ConnectionString.
                DataSet ds = SQLHelper.ExecuteDataset(ConnectionString, CommandType.StoredProcedure, PRO_GETLIST, parms);

                return ds.Tables[0];
            }
            catch (Exception e)
            {
                throw new Exception(CODE_PATH + "Brand.GetDataList(...):" + e.Message);
            }
        }
        /// <summary>
        /// 查询选定的记录数。
        /// </summary>
        /// <param name="sqlFilter">条件，如：username='Tom'。</param>
        /// <returns>记录数。</returns>
        public int GetDataListCnt(string sqlFilter)
        {
            try
            {
                sqlFilter = (sqlFilter == null) ? string.Empty : sqlFilter;
                string temp = sqlFilter.ToUpper().Trim();

                // Here the checks sit inside the try, so a rejected filter is rethrown with the
                // "DAL.Brand.Brand.GetDataListCnt(...):" prefix.
                if (temp.StartsWith("WHERE"))
                {
                    throw new Exception("参数[sqlFilter]的值不能以\"where\"开头！");
                }
                if (temp.StartsWith("AND"))
                {
                    throw new Exception("参数[sqlFilter]的值不能以\"and\"开头！");
                }
                // Unlike GetDataList, no 1=1 is added, so the fragment follows WHERE directly.
                if (!string.IsNullOrEmpty(sqlFilter))
                    // 非空时加上条件语句
                    sqlFilter = "WHERE " + sqlFilter;

                // An empty filter yields "SELECT COUNT(*) FROM <prefix>Brands " and "Status='1'"
                // yields "SELECT COUNT(*) FROM <prefix>Brands WHERE Status='1'".
                string strWhere = SQL_GETLIST_CNT + " " + sqlFilter;

                // SQL Server returns COUNT(*) as int, so the boxed scalar unboxes straight to int.
                return (int)SQLHelper.ExecuteScalar(ConnectionString, CommandType.Text, strWhere);
            }
            catch (Exception e)
            {
                throw new Exception(CODE_PATH + "Brand.GetDataListCnt(...):" + e.Message);
            }
        }
        #endregion 公有函数

        #region 私有函数

        #region GetParameters 参数数组
        /// <summary>
        /// 填充SQL参数数组。
        /// </summary>
        /// <param name="entity">实体活。</param>
        /// <returns></returns>
        private SqlParameter[] GetParameters(BrandInfo entity)
        {
            // The parameters are bound by name, so their order here does not matter, but each name
            // must match a placeholder in SQL_INSERT and SQL_UPDATE. Brand_Desc is bound as Text,
            // and the other string columns as VarChar.
            SqlParameter[] parameters = new SqlParameter[] {
				SQLHelper.MakeInParam("@Brand_ID", SqlDbType.Int, entity.Brand_ID),
				SQLHelper.MakeInParam("@Brand_Name", SqlDbType.VarChar, entity.Brand_Name),
				SQLHelper.MakeInParam("@Input_Code", SqlDbType.VarChar, entity.Input_Code),
                SQLHelper.MakeInParam("@Brand_Logo", SqlDbType.VarChar, entity.Brand_Logo),
				SQLHelper.MakeInParam("@Company_URL", SqlDbType.VarChar, entity.Company_URL),
                SQLHelper.MakeInParam("@Brand_Desc", SqlDbType.Text, entity.Brand_Desc),
				SQLHelper.MakeInParam("@Order_Index", SqlDbType.Int, entity.Order_Index),
				SQLHelper.MakeInParam("@SEO_Title", SqlDbType.VarChar, entity.SEO_Title),
				SQLHelper.MakeInParam("@SEO_Keywords", SqlDbType.VarChar, entity.SEO_Keywords),
				SQLHelper.MakeInParam("@SEO_Description", SqlDbType.VarChar, entity.SEO_Description),
				SQLHelper.MakeInParam("@Status", SqlDbType.VarChar, entity.Status)
                                    };

            return parameters;
        }
        #endregion GetParameters 参数数组
        #region GetKeyParameter 主键参数
        /// <summary>
        /// 填充主键的SQL参数数组
        /// </summary>
        /// <param name="brand_ID">记录标识。</param>
        /// <returns></returns>
        private SqlParameter[] GetKeyParameter(int brand_ID)
        {
            // The single key parameter shared by Delete, ExistsByID and GetEntity, whose SQL all
            // filter on @Brand_ID.
            SqlParameter[] parameters = new SqlParameter[]{                
                SQLHelper.MakeInParam("@Brand_ID", SqlDbType.Int, brand_ID)
                                    };

            return parameters;
        }
        #endregion GetKeyParameter 主键参数
        #endregion 私有函数
    }
}

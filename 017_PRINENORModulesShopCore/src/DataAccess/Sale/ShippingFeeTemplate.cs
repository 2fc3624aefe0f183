/*
 * Reads and writes shipping fee template rows in one table, named by the configured Tb_Prefix
 * followed by ShippingFeeTemplates. The single-row methods take their parameters from
 * GetParameters or GetKeyParameter, run one statement through SQLHelper, and turn the affected-row
 * count or the first reader row into a bool or an entity. The list and count methods paste
 * caller-supplied filter text into the SQL, after rejecting text that opens with WHERE or AND.
 * Errors caught inside each try block are rethrown as a new Exception whose message begins with
 * CODE_PATH and the method name.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using PRINENOR.Utils;

namespace PRINENOR.Modules.Shop.Core.DataAccess.Sale
{
    /// <summary>
    /// 数据访问类:ShippingFeeTemplate
    /// </summary>
    public class ShippingFeeTemplate:DAOBase
    {
        
        #region 私有变量
        /// <summary>
        /// Starts every wrapped error message in this class; joined with the method label it reads,
        /// for example, "DAL.ShippingFeeTemplate.ShippingFeeTemplate.Insert(...):" followed by the
        /// original message.
        /// </summary>
        private const string CODE_PATH = "DAL.ShippingFeeTemplate.";
        /// <summary>
        /// Insert and Update store the entity's parameters here, and the array stays set after the
        /// call; the other methods use local arrays instead.
        /// </summary>
        private SqlParameter[] parms;
        /// <summary>
        /// Static, so it is set when the type is first used and is ready for the instance SQL
        /// strings below as each object is built; a prefix of "shop_" gives the table name
        /// shop_ShippingFeeTemplates.
        /// </summary>
        private static string Tb_Prefix = Config.DBConfig.Tb_Prefix;
        #endregion
        
        public ShippingFeeTemplate()
		{}

        #region SQL语句
        /// <summary>
        /// Template_ID is inserted explicitly, so the caller must put the ID value on the entity.
        /// </summary>
        private string SQL_INSERT = "INSERT INTO " + Tb_Prefix + "ShippingFeeTemplates(Template_ID,Template_Name,Weight,Price,AddWeight,AddPrice,Order_Index)VALUES(@Template_ID,@Template_Name,@Weight,@Price,@AddWeight,@AddPrice,@Order_Index)";
        private string SQL_DELETE = "DELETE FROM " + Tb_Prefix + "ShippingFeeTemplates WHERE Template_ID=@Template_ID";
        /// <summary>
        /// Template_ID is both assigned and matched from the same parameter, so an update never
        /// changes the key and only rewrites the other six columns of that row.
        /// </summary>
        private string SQL_UPDATE = "UPDATE " + Tb_Prefix + "ShippingFeeTemplates SET Template_ID=@Template_ID,Template_Name=@Template_Name,Weight=@Weight,Price=@Price,AddWeight=@AddWeight,AddPrice=@AddPrice,Order_Index=@Order_Index WHERE Template_ID=@Template_ID";
        private string SQL_GETENTITY = "SELECT * FROM " + Tb_Prefix + "ShippingFeeTemplates WHERE Template_ID=@Template_ID";
        /// <summary>
        /// Only the presence of a first row is read, so selecting all columns here serves purely as
        /// an existence test.
        /// </summary>
        private string SQL_EXISTS_BY_ID = "SELECT * FROM " + Tb_Prefix + "ShippingFeeTemplates WHERE Template_ID=@Template_ID";
        private string SQL_EXISTS_BY_NAME = "SELECT * FROM " + Tb_Prefix + "ShippingFeeTemplates WHERE Template_Name=@Template_Name";
        private string SQL_GETLIST = "SELECT * FROM " + Tb_Prefix + "ShippingFeeTemplates";
        private string SQL_GETLIST_CNT = "SELECT COUNT(*) FROM " + Tb_Prefix + "ShippingFeeTemplates";
        /// <summary>
        /// Name of the stored procedure that the paged GetDataList calls with a table name, filter,
        /// key field, order, page index and page size.
        /// </summary>
        private string PRO_GETLIST = "va_Pager201301";
        #endregion

        #region 实现方法
        
        /// <summary>
        /// 插入运费模板
        /// </summary>
        public bool Insert(Shop.Core.Models.Sale.ShippingFeeTemplateInfo entity)
        {
            try
            {
                this.parms = GetParameters(entity);
                int rows = SQLHelper.ExecuteNonQuery(Config.DBConfig.ConnectionString, CommandType.Text, SQL_INSERT, parms);
                // One inserted row gives true and zero rows gives false; a database error skips
                // this line and is wrapped in the catch below.
                return (rows > 0);
            }
            catch (Exception ex)
            {
                // Only the message text of the caught exception is carried over; the exception is
                // not attached as the inner exception.
                throw new Exception(CODE_PATH + "ShippingFeeTemplate.Insert(...):" + ex.Message);
            }
        }

        /// <summary>
        /// 删除运费模板
        /// </summary>
        public bool Delete(int template_ID)
        {
            try
            {
                SqlParameter[] parms = GetKeyParameter(template_ID);
                int rows = SQLHelper.ExecuteNonQuery(Config.DBConfig.ConnectionString, CommandType.Text, SQL_DELETE, parms);
                // False when no row has the given ID, for example on a second delete of the same
                // template.
                return (rows > 0);
            }
            catch (Exception ex)
            {
                throw new Exception(CODE_PATH + "ShippingFeeTemplate.Delete(...):" + ex.Message);
            }
        }

        /// <summary>
        /// 更新运费模板
        /// </summary>
        public bool Update(Shop.Core.Models.Sale.ShippingFeeTemplateInfo entity)
        {
            try
            {
                this.parms = GetParameters(entity);
                int rows = SQLHelper.ExecuteNonQuery(Config.DBConfig.ConnectionString, CommandType.Text, SQL_UPDATE, parms);
                // False when no row has the entity's Template_ID; no row is created in that case.
                return (rows > 0);
            }
            catch (Exception ex)
            {
                throw new Exception(CODE_PATH + "ShippingFeeTemplate.Update(...):" + ex.Message);
            }
        }

        /// <summary>
        /// 检测模板标识是否存在
        /// </summary>
        public bool ExistsByID(int template_ID)
        {
            bool result = false;

            try
            {
                SqlParameter[] parms = GetKeyParameter(template_ID);
                SqlDataReader dr = SQLHelper.ExecuteReader(Config.DBConfig.ConnectionString, CommandType.Text, SQL_EXISTS_BY_ID, parms);

                // A single Read decides the result: any matching row gives true, and the reader is
                // closed without reading further.
                if (dr.Read())
                {
                    result = true;
                }
                dr.Close();

                return result;
            }
            catch (Exception ex)
            {
                throw new Exception(CODE_PATH + "ShippingFeeTemplate.ExistsByID(...):" + ex.Message);
            }
        }

        /// <summary>
        /// 检测模板名称是否存在
        /// </summary>
        public bool ExistsByName(string template_Name)
        {
            bool result = false;

            try
            {
                SqlParameter[] parms = new SqlParameter[]{
					SQLHelper.MakeInParam("@Template_Name",SqlDbType.VarChar,template_Name)};
                SqlDataReader dr = SQLHelper.ExecuteReader(Config.DBConfig.ConnectionString, CommandType.Text, SQL_EXISTS_BY_NAME, parms);

                // Every row with an equal name matches, so several templates that share a name
                // still give true.
                if (dr.Read())
                {
                    result = true;
                }
                dr.Close();

                return result;
            }
            catch (Exception ex)
            {
                throw new Exception(CODE_PATH + "ShippingFeeTemplate.ExistsByName(...):" + ex.Message);
            }
        }

        /// <summary>
        /// 获取运费模板详情
        /// </summary>
        public Shop.Core.Models.Sale.ShippingFeeTemplateInfo GetEntity(int template_ID)
        {
            // Created before the query, so an unmatched ID returns this unfilled object rather
            // than null.
            Shop.Core.Models.Sale.ShippingFeeTemplateInfo ShippingFeeTemplate = new Shop.Core.Models.Sale.ShippingFeeTemplateInfo();
            try
            {
                SqlParameter[] parms = GetKeyParameter(template_ID);
                SqlDataReader dr = SQLHelper.ExecuteReader(Config.DBConfig.ConnectionString, CommandType.Text, SQL_GETENTITY, parms);

                if (dr.Read())
                {
                    // Convert.ToInt32 and Convert.ToDecimal throw on DBNull, so a NULL numeric
                    // column ends up as the wrapped exception; a NULL Template_Name becomes an
                    // empty string through ToString.
                    ShippingFeeTemplate.Template_ID = Convert.ToInt32(dr["Template_ID"]);
                    ShippingFeeTemplate.Template_Name = dr["Template_Name"].ToString();
                    ShippingFeeTemplate.Weight = Convert.ToInt32(dr["Weight"]);
                    ShippingFeeTemplate.Price = Convert.ToDecimal(dr["Price"]);
                    ShippingFeeTemplate.AddWeight = Convert.ToInt32(dr["AddWeight"]);
                    ShippingFeeTemplate.AddPrice = Convert.ToDecimal(dr["AddPrice"]);
                    ShippingFeeTemplate.Order_Index = Convert.ToInt32(dr["Order_Index"]);
                }
                dr.Close();

                return ShippingFeeTemplate;
            }
            catch (Exception ex)
            {
                throw new Exception(CODE_PATH + "ShippingFeeTemplate.GetEntity(...):" + ex.Message);
            }
        }

        /// <summary>
        /// 获取运费模板列表
        /// </summary>
        public DataTable GetDataList(string sqlFilter, string orderBy)
        {
            // Turning null into an empty string lets the checks below and the IsNullOrEmpty test
            // treat null and "" alike.
            sqlFilter = sqlFilter == null ? string.Empty : sqlFilter;
            // Upper-casing and trimming make the checks ignore case and leading spaces: "  where
            // Price>0" becomes "WHERE PRICE>0" and is rejected.
            string tmp = sqlFilter.ToUpper().Trim();
            if (tmp.StartsWith("WHERE"))
            {
                // These checks run before the try block, so this message is thrown as it is,
                // without the CODE_PATH prefix.
                throw new Exception("参数[sqlFilter]的值不能以\"where\"开头！");
            }
            if (tmp.StartsWith("AND"))
            {
                throw new Exception("参数[sqlFilter]的值不能以\"and\"开头！");
            }

            string sql = SQL_GETLIST;
            if (!string.IsNullOrEmpty(sqlFilter))
            {
                // The method adds WHERE 1=1 AND itself, which is why the filter may not begin with
                // either word; with the filter "Weight>500" and orderBy "Order_Index" the SQL ends
                // "ShippingFeeTemplates WHERE 1=1 AND Weight>500 ORDER BY Order_Index".
                sql += " WHERE 1=1 AND " + sqlFilter;
            }
            if (!string.IsNullOrEmpty(orderBy))
            {
                sql += " ORDER BY " + orderBy;
            }

            try
            {
                DataSet ds = SQLHelper.ExecuteDataset(Config.DBConfig.ConnectionString, CommandType.Text, sql);
                // Only the first table of the returned data set is handed back.
                return ds.Tables[0];
            }
            catch (Exception ex)
            {
                throw new Exception(CODE_PATH + "ShippingFeeTemplate.GetDataList(...):" + ex.Message);
            }
        }


        /// <summary>
        /// The paged overload builds no SQL here; it passes the filter, the order, Template_ID as
        /// key field, and the page values to the stored procedure, which does the selection.
        /// </summary>
        public DataTable GetDataList(int currPage, int pageSize, string sqlFilter, string orderBy)
        {
            sqlFilter = sqlFilter == null ? string.Empty : sqlFilter;
            string tmp = sqlFilter.ToUpper().Trim();
            if (tmp.StartsWith("WHERE"))
            {
                throw new Exception("参数[sqlFilter]的值不能以\"where\"开头！");
            }
            if (tmp.StartsWith("AND"))
            {
                throw new Exception("参数[sqlFilter]的值不能以\"and\"开头！");
            }

            SqlParameter[] parms = {
								   SQLHelper.MakeInParam("@TableName",SqlDbType.VarChar ,Tb_Prefix+"ShippingFeeTemplates"),
								   SQLHelper.MakeInParam("@SqlFilter",SqlDbType.VarChar ,sqlFilter),
								   SQLHelper.MakeInParam("@KeyFieldName",SqlDbType.VarChar ,"Template_ID"),
                                   SQLHelper.MakeInParam("@OrderBy", SqlDbType.VarChar, orderBy),
								   SQLHelper.MakeInParam("@PageIndex",SqlDbType.Int ,currPage),
								   SQLHelper.MakeInParam("@PageSize",SqlDbType.Int ,pageSize)
							   };


            try
            {
                // Connects through ConnectionString, not through the
                // Config.DBConfig.ConnectionString used by the non-paged methods.
                DataSet ds = SQLHelper.ExecuteDataset(ConnectionString, CommandType.StoredProcedure, PRO_GETLIST, parms);
                return ds.Tables[0];
            }
            catch (Exception ex)
            {
                throw new Exception(CODE_PATH + "ShippingFeeTemplate.GetDataList(...):" + ex.Message);
            }
        }


        /// <summary>
        /// 获取运费模板个数
        /// </summary>
        public int GetDataListCnt(string sqlFilter)
        {
            try
            {
                // Unlike in GetDataList, these checks sit inside the try block, so a rejected
                // filter is rethrown with the CODE_PATH prefix added.
                sqlFilter = sqlFilter == null ? string.Empty : sqlFilter;
                string tmp = sqlFilter.ToUpper().Trim();
                if (tmp.StartsWith("WHERE"))
                {
                    throw new Exception("参数[sqlFilter]的值不能以\"where\"开头！");
                }
                if (tmp.StartsWith("AND"))
                {
                    throw new Exception("参数[sqlFilter]的值不能以\"and\"开头！");
                }
                if (!string.IsNullOrEmpty(sqlFilter))
                {
                    // Only WHERE is added here, with no 1=1 AND, so "Weight>500" gives "SELECT
                    // COUNT(*) FROM <prefix>ShippingFeeTemplates WHERE Weight>500"; an empty
                    // filter leaves only a trailing space.
                    sqlFilter = "WHERE " + sqlFilter;
                }
                string sql = SQL_GETLIST_CNT + " " + sqlFilter;
                return Convert.ToInt32(SQLHelper.ExecuteScalar(ConnectionString, CommandType.Text, sql));
            }
            catch (Exception ex)
            {
                throw new Exception(CODE_PATH + "ShippingFeeTemplate.GetDataListCnt(...):" + ex.Message);
            }
        }

        #endregion

        #region 公共方法

        /// <summary>
        /// Maps all seven entity fields to the named parameters that SQL_INSERT and SQL_UPDATE
        /// share, so both statements depend on these names; weights go out as Int and prices as
        /// Decimal.
        /// </summary>
        private SqlParameter[] GetParameters(Shop.Core.Models.Sale.ShippingFeeTemplateInfo entity)
        {
            SqlParameter[] parms ={
					SQLHelper.MakeInParam("@Template_ID",SqlDbType.Int,entity.Template_ID),
					SQLHelper.MakeInParam("@Template_Name",SqlDbType.VarChar,entity.Template_Name),
					SQLHelper.MakeInParam("@Weight",SqlDbType.Int,entity.Weight),
					SQLHelper.MakeInParam("@Price",SqlDbType.Decimal,entity.Price),
					SQLHelper.MakeInParam("@AddWeight",SqlDbType.Int,entity.AddWeight),
					SQLHelper.MakeInParam("@AddPrice",SqlDbType.Decimal,entity.AddPrice),
					SQLHelper.MakeInParam("@Order_Index",SqlDbType.Int,entity.Order_Index)};
            return parms;
        }

        private SqlParameter[] GetKeyParameter(int template_ID)
        {
            SqlParameter[] parms ={
					SQLHelper.MakeInParam("@Template_ID",SqlDbType.Int,template_ID)};
            return parms;
        }

        #endregion
    }
}

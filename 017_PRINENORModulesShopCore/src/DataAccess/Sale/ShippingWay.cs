/*
 * Reads and writes delivery method rows in the prefixed ShippingWays table, where each row points
 * through Template_ID at a row of the prefixed ShippingFeeTemplates table. The single-row methods
 * work on ShippingWays alone. Both list methods and the count read a derived table that
 * inner-joins each way to its template, which adds the template name, weights and prices as
 * columns that a filter or ORDER BY can use. Most parameters come from GetParameters or
 * GetKeyParameter, SQLHelper runs each statement, and errors caught in the try blocks are rethrown
 * with CODE_PATH and the method name ahead of the original message.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using PRINENOR.Utils;

namespace PRINENOR.Modules.Shop.Core.DataAccess.Sale
{
    /// <summary>
    /// 数据访问类:配送方式
    /// </summary>
    public class ShippingWay : DAOBase
    {

        #region 私有变量
        /// <summary>
        /// Prefix for wrapped error messages; a failed Delete reports
        /// "DAL.ShippingWay.ShippingWay.Delete(...):" followed by the original message.
        /// </summary>
        private const string CODE_PATH = "DAL.ShippingWay.";
        /// <summary>
        /// Only Insert and Update set this array, and it keeps the last entity's parameters after
        /// the call.
        /// </summary>
        private SqlParameter[] parms;
        /// <summary>
        /// Static, so it is initialized before any instance field and every SQL string below is
        /// built with it, including the joined template table name.
        /// </summary>
        private static string Tb_Prefix = Config.DBConfig.Tb_Prefix;
        #endregion

        public ShippingWay()
        { }

        #region SQL语句
        /// <summary>
        /// The caller supplies Way_ID, and Template_ID is written as given; nothing here checks
        /// that the template exists, yet a way whose template is missing drops out of the joined
        /// lists and counts.
        /// </summary>
        private string SQL_INSERT = "INSERT INTO " + Tb_Prefix + "ShippingWays(Way_ID,Way_Name,Order_Index,Template_ID,ExpressCompany_Code,Way_Remark,Status)VALUES(@Way_ID,@Way_Name,@Order_Index,@Template_ID,@ExpressCompany_Code,@Way_Remark,@Status)";
        private string SQL_DELETE = "DELETE FROM " + Tb_Prefix + "ShippingWays WHERE Way_ID=@Way_ID";
        /// <summary>
        /// Way_ID is both set and matched from one parameter, so the key stays fixed while the
        /// other six columns are rewritten.
        /// </summary>
        private string SQL_UPDATE = "UPDATE " + Tb_Prefix + "ShippingWays SET Way_ID=@Way_ID,Way_Name=@Way_Name,Order_Index=@Order_Index,Template_ID=@Template_ID,ExpressCompany_Code=@ExpressCompany_Code,Way_Remark=@Way_Remark,Status=@Status WHERE Way_ID=@Way_ID";
        private string SQL_GETENTITY = "SELECT * FROM " + Tb_Prefix + "ShippingWays WHERE Way_ID=@Way_ID";
        private string SQL_EXISTS_BY_ID = "SELECT * FROM " + Tb_Prefix + "ShippingWays WHERE Way_ID=@Way_ID";
        private string SQL_EXISTS_BY_NAME = "SELECT * FROM " + Tb_Prefix + "ShippingWays WHERE Way_Name=@Way_Name";
        /// <summary>
        /// Because of the inner join, a way whose Template_ID matches no template never appears;
        /// wrapping the join as derived table T lets filters name joined columns directly, e.g.
        /// "Price&gt;10".
        /// </summary>
        private string SQL_GETLIST = "SELECT * FROM (SELECT way.*,template.Template_Name,template.Weight,template.AddWeight,template.Price,template.AddPrice FROM " + Tb_Prefix + "ShippingWays way INNER JOIN " + Tb_Prefix + "ShippingFeeTemplates template ON way.Template_ID=template.Template_ID) AS T";
        /// <summary>
        /// The {0} placeholder takes the derived join table in GetDataListCnt, so the count sees
        /// the same joined rows as the lists.
        /// </summary>
        private string SQL_GETLIST_CNT = "SELECT COUNT(*) FROM {0}";
        private string PRO_GETLIST = "va_Pager201301";
        #endregion

        #region 实现方法

        /// <summary>
        /// 插入配送方式
        /// </summary>
        public bool Insert(Shop.Core.Models.Sale.ShippingWayInfo entity)
        {
            try
            {
                this.parms = GetParameters(entity);
                int rows = SQLHelper.ExecuteNonQuery(Config.DBConfig.ConnectionString, CommandType.Text, SQL_INSERT, parms);
                // True when the insert affected at least one row; database errors go to the catch
                // instead.
                return (rows > 0);
            }
            catch (Exception ex)
            {
                // The original exception is not kept as the inner exception; only its message text
                // survives.
                throw new Exception(CODE_PATH + "ShippingWay.Insert(...):" + ex.Message);
            }
        }

        /// <summary>
        /// 删除配送方式
        /// </summary>
        public bool Delete(int way_ID)
        {
            try
            {
                SqlParameter[] parms = GetKeyParameter(way_ID);
                int rows = SQLHelper.ExecuteNonQuery(Config.DBConfig.ConnectionString, CommandType.Text, SQL_DELETE, parms);
                // False when no way has that ID.
                return (rows > 0);
            }
            catch (Exception ex)
            {
                throw new Exception(CODE_PATH + "ShippingWay.Delete(...):" + ex.Message);
            }
        }

        /// <summary>
        /// 更新配送方式
        /// </summary>
        public bool Update(Shop.Core.Models.Sale.ShippingWayInfo entity)
        {
            try
            {
                this.parms = GetParameters(entity);
                int rows = SQLHelper.ExecuteNonQuery(Config.DBConfig.ConnectionString, CommandType.Text, SQL_UPDATE, parms);
                // False when no row has entity.Way_ID; no row is created in that case.
                return (rows > 0);
            }
            catch (Exception ex)
            {
                throw new Exception(CODE_PATH + "ShippingWay.Update(...):" + ex.Message);
            }
        }

        /// <summary>
        /// 检测配送方式标识是否存在
        /// </summary>
        public bool ExistsByID(int way_ID)
        {
            bool result = false;

            try
            {
                SqlParameter[] parms = GetKeyParameter(way_ID);
                SqlDataReader dr = SQLHelper.ExecuteReader(Config.DBConfig.ConnectionString, CommandType.Text, SQL_EXISTS_BY_ID, parms);

                // The first row decides the result; any further rows stay unread when the reader
                // closes.
                if (dr.Read())
                {
                    result = true;
                }
                dr.Close();

                return result;
            }
            catch (Exception ex)
            {
                throw new Exception(CODE_PATH + "ShippingWay.ExistsByID(...):" + ex.Message);
            }
        }

        /// <summary>
        /// 检测配送方式名称是否存在
        /// </summary>
        public bool ExistsByName(string way_Name)
        {
            bool result = false;

            try
            {
                SqlParameter[] parms = new SqlParameter[]{
					SQLHelper.MakeInParam("@Way_Name",SqlDbType.VarChar,way_Name)};
                SqlDataReader dr = SQLHelper.ExecuteReader(Config.DBConfig.ConnectionString, CommandType.Text, SQL_EXISTS_BY_NAME, parms);

                // Duplicate names still give true, because only the presence of a first row
                // counts.
                if (dr.Read())
                {
                    result = true;
                }
                dr.Close();

                return result;
            }
            catch (Exception ex)
            {
                throw new Exception(CODE_PATH + "ShippingWay.ExistsByName(...):" + ex.Message);
            }
        }

        /// <summary>
        /// 获取配送方式详情
        /// </summary>
        public Shop.Core.Models.Sale.ShippingWayInfo GetEntity(int way_ID)
        {
            // Returned unfilled when no row matches; the template columns from the join are not
            // filled here, because SQL_GETENTITY selects from ShippingWays alone.
            Shop.Core.Models.Sale.ShippingWayInfo ShippingWay = new Shop.Core.Models.Sale.ShippingWayInfo();
            try
            {
                SqlParameter[] parms = GetKeyParameter(way_ID);
                SqlDataReader dr = SQLHelper.ExecuteReader(Config.DBConfig.ConnectionString, CommandType.Text, SQL_GETENTITY, parms);

                if (dr.Read())
                {
                    ShippingWay.Way_ID = Convert.ToInt32(dr["Way_ID"]);
                    ShippingWay.Way_Name = dr["Way_Name"].ToString();
                    // Integer columns go through Convert.ToInt32, which throws on NULL; text
                    // columns, Status among them, use ToString, which turns a NULL into an empty
                    // string.
                    ShippingWay.Order_Index = Convert.ToInt32(dr["Order_Index"]);
                    ShippingWay.Template_ID = Convert.ToInt32(dr["Template_ID"]);
                    ShippingWay.ExpressCompany_Code = dr["ExpressCompany_Code"].ToString();
                    ShippingWay.Way_Remark = dr["Way_Remark"].ToString();
                    ShippingWay.Status = dr["Status"].ToString();
                }
                dr.Close();

                return ShippingWay;
            }
            catch (Exception ex)
            {
                throw new Exception(CODE_PATH + "ShippingWay.GetEntity(...):" + ex.Message);
            }
        }

        /// <summary>
        /// 获取配送方式列表
        /// </summary>
        public DataTable GetDataList(string sqlFilter, string orderBy)
        {
            // Null becomes an empty string, so null and "" behave alike in the checks below.
            sqlFilter = sqlFilter == null ? string.Empty : sqlFilter;
            // Trimming and upper-casing make the checks ignore case and leading spaces: " and
            // Status='1'" becomes "AND STATUS='1'" and is rejected.
            string tmp = sqlFilter.ToUpper().Trim();
            if (tmp.StartsWith("WHERE"))
            {
                throw new Exception("参数[sqlFilter]的值不能以\"where\"开头！");
            }
            if (tmp.StartsWith("AND"))
            {
                throw new Exception("参数[sqlFilter]的值不能以\"and\"开头！");
            }

            string sql = SQL_GETLIST;
            if (!string.IsNullOrEmpty(sqlFilter))
            {
                // Appended after the closing "AS T", so the filter "Price>10" with orderBy
                // "Order_Index" gives a query ending "AS T WHERE 1=1 AND Price>10 ORDER BY
                // Order_Index", filtering the joined rows.
                sql += " WHERE 1=1 AND " + sqlFilter;
            }
            if (!string.IsNullOrEmpty(orderBy))
            {
                sql += " ORDER BY " + orderBy;
            }

            try
            {
                DataSet ds = SQLHelper.ExecuteDataset(Config.DBConfig.ConnectionString, CommandType.Text, sql);
                return ds.Tables[0];
            }
            catch (Exception ex)
            {
                throw new Exception(CODE_PATH + "ShippingWay.GetDataList(...):" + ex.Message);
            }
        }


        /// <summary>
        /// The paged overload hands the filter, the order, Way_ID as key field and the page values
        /// to the stored procedure instead of building SQL itself.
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

            // The whole join query goes in parentheses, so the procedure receives a derived table
            // in place of a plain table name.
            string tableName = "(" + SQL_GETLIST + ")";

            SqlParameter[] parms = {
								   SQLHelper.MakeInParam("@TableName",SqlDbType.VarChar ,tableName),
								   SQLHelper.MakeInParam("@SqlFilter",SqlDbType.VarChar ,sqlFilter),
								   SQLHelper.MakeInParam("@KeyFieldName",SqlDbType.VarChar ,"Way_ID"),
                                   SQLHelper.MakeInParam("@OrderBy", SqlDbType.VarChar, orderBy),
								   SQLHelper.MakeInParam("@PageIndex",SqlDbType.Int ,currPage),
								   SQLHelper.MakeInParam("@PageSize",SqlDbType.Int ,pageSize)
							   };

            try
            {
                // Uses ConnectionString rather than the Config.DBConfig.ConnectionString used by
                // the non-paged methods.
                DataSet ds = SQLHelper.ExecuteDataset(ConnectionString, CommandType.StoredProcedure, PRO_GETLIST, parms);
                return ds.Tables[0];
            }
            catch (Exception ex)
            {
                throw new Exception(CODE_PATH + "ShippingWay.GetDataList(...):" + ex.Message);
            }
        }


        /// <summary>
        /// 获取配送方式个数
        /// </summary>
        public int GetDataListCnt(string sqlFilter)
        {
            try
            {
                // These checks sit inside the try block, so unlike in GetDataList a rejected
                // filter comes back with the CODE_PATH prefix.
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
                    sqlFilter = "WHERE " + sqlFilter;
                }
                // With the filter "Status='1'" this reads "SELECT COUNT(*) FROM (SELECT * FROM
                // (...) AS T) as t WHERE Status='1'"; SQL Server needs the outer alias t for a
                // derived table in FROM.
                string sql = string.Format(SQL_GETLIST_CNT, "(" + SQL_GETLIST + ") as t") + " " + sqlFilter;
                return Convert.ToInt32(SQLHelper.ExecuteScalar(ConnectionString, CommandType.Text, sql));
            }
            catch (Exception ex)
            {
                throw new Exception(CODE_PATH + "ShippingWay.GetDataListCnt(...):" + ex.Message);
            }
        }

        #endregion

        #region 公共方法

        /// <summary>
        /// Maps the seven entity fields to the parameters shared by SQL_INSERT and SQL_UPDATE; the
        /// two IDs and Order_Index go out as Int and the four text fields as VarChar.
        /// </summary>
        private SqlParameter[] GetParameters(Shop.Core.Models.Sale.ShippingWayInfo entity)
        {
            SqlParameter[] parms ={
					SQLHelper.MakeInParam("@Way_ID",SqlDbType.Int,entity.Way_ID),
					SQLHelper.MakeInParam("@Way_Name",SqlDbType.VarChar,entity.Way_Name),
					SQLHelper.MakeInParam("@Order_Index",SqlDbType.Int,entity.Order_Index),
					SQLHelper.MakeInParam("@Template_ID",SqlDbType.Int,entity.Template_ID),
					SQLHelper.MakeInParam("@ExpressCompany_Code",SqlDbType.VarChar,entity.ExpressCompany_Code),
					SQLHelper.MakeInParam("@Way_Remark",SqlDbType.VarChar,entity.Way_Remark),
					SQLHelper.MakeInParam("@Status",SqlDbType.VarChar,entity.Status)};
            return parms;
        }

        private SqlParameter[] GetKeyParameter(int way_ID)
        {
            SqlParameter[] parms ={
					SQLHelper.MakeInParam("@Way_ID",SqlDbType.Int,way_ID)};
            return parms;
        }

        #endregion
    }
}

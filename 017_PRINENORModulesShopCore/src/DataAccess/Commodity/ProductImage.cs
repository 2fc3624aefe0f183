/*
 * Reads and writes rows of the prefixed Product_Images table, and keeps one cover image per
 * product in step with the product's own image column. Insert joins a transaction passed in by the
 * caller. Delete, Update, GetEntity, SetCover and the unpaged list open their own connection
 * through DBConfig.ConnectionString. The paged list and the count use the inherited
 * ConnectionString. Every list and count method appends its filter text straight into SQL, and it
 * rejects filters that begin with WHERE or AND. Insert, Update and SetCover store their parameters
 * in the shared parms field, so concurrent calls on one instance share that field.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using PRINENOR.Utils;
using PRINENOR.Modules.Shop.Core;
using PRINENOR.Modules.Shop.Core.Config;
using PRINENOR.Modules.Shop.Core.Models.Commodity;

namespace PRINENOR.Modules.Shop.Core.DataAccess.Commodity
{
    public class ProductImage : DAOBase
    {
        #region 构造函数

        public ProductImage() { }

        #endregion

        #region 数据库表前辍

        /// <summary>
        /// The prefix is copied from DBConfig once, when the type is initialized, and every SQL
        /// string below is built from that copy, so a later change to DBConfig.Tb_Prefix does not
        /// reach this class.
        /// </summary>
        private static string Tb_Prefix = DBConfig.Tb_Prefix;

        #endregion

        #region 常量

        private const string CODE_PATH = "DAL.ProductImage.";

        //SQL语句
        private string SQL_INSERT =
             "INSERT INTO " + Tb_Prefix + "Product_Images(Product_ID,Product_Image,Is_Cover,Upload_Date,Operator_Code,Operator_Name)" +
             "VALUES(@Product_ID,@Product_Image,@Is_Cover,@Upload_Date,@Operator_Code,@Operator_Name)";

        private string SQL_DELETE = "DELETE FROM " + Tb_Prefix + "Product_Images WHERE RID=@RID";

        /// <summary>
        /// Every column, Product_ID included, is rewritten for the row whose RID matches, so the
        /// caller must pass a fully populated entity.
        /// </summary>
        private string SQL_UPDATE =
             "UPDATE " + Tb_Prefix + "Product_Images SET Product_ID=@Product_ID,Product_Image=@Product_Image,Is_Cover=@Is_Cover,Upload_Date=@Upload_Date,Operator_Code=@Operator_Code,Operator_Name=@Operator_Name WHERE RID=@RID";

        private string SQL_GETENTITY = "SELECT * FROM " + Tb_Prefix + "Product_Images WHERE RID=@RID";

        private string SQL_GETLIST = "SELECT * FROM " + Tb_Prefix + "Product_Images";

        private string SQL_GETLIST_CNT = "SELECT COUNT(*) FROM " + Tb_Prefix + "Product_Images";

        /// <summary>
        /// One batch of three statements run by SetCover. The first clears Is_Cover on all of the
        /// product's images, the second marks the chosen RID, and the third copies the file name
        /// into Products.Product_Image1. The order matters: clearing after marking would leave no
        /// cover.
        /// </summary>
        private string SQL_SETCOVER = "UPDATE " + Tb_Prefix + "Product_Images SET Is_Cover='0' WHERE Product_ID=@Product_ID;" +
            "UPDATE " + Tb_Prefix + "Product_Images SET Is_Cover='1' WHERE RID=@Image_ID;" +
            "UPDATE " + Tb_Prefix + "Products SET Product_Image1=@Product_Image WHERE Product_ID=@Product_ID";

        //存储过程
        private string PRO_GETLIST = "va_Pager201301";

        #endregion

        #region 变量

        /// <summary>
        /// Holds the parameters of the most recent Insert, Update or SetCover call. Delete and
        /// GetEntity use locals instead.
        /// </summary>
        private SqlParameter[] parms;

        #endregion

        #region CRUD操作

        public bool Insert(ProductImageInfo entity,SqlTransaction trans )
        {
            try
            {

                parms = GetParameters(entity);
                int iRet = SQLHelper.ExecuteNonQuery(trans, CommandType.Text, SQL_INSERT, parms);

                return iRet > 0;
            }
            catch (Exception Ex)
            {
                throw new Exception("DAL.ProductImage.ProductImage.Insert(...):" + Ex.Message);
            }
        }

        /// <summary>
        /// Returns false when no row has this RID.
        /// </summary>
        public bool Delete(int rID)
        {
            try
            {
                SqlParameter[] parms = GetKeyParameter(rID);
                int iRet = SQLHelper.ExecuteNonQuery(DBConfig.ConnectionString, CommandType.Text, SQL_DELETE, parms);

                return iRet > 0;
            }
            catch (Exception Ex)
            {
                throw new Exception("DAL.ProductImage.ProductImage.Delete(...):" + Ex.Message);
            }
        }

        /// <summary>
        /// Returns false when the entity's RID matches no row.
        /// </summary>
        public bool Update(ProductImageInfo entity)
        {
            try
            {
                parms = GetParameters(entity);
                int iRet = SQLHelper.ExecuteNonQuery(DBConfig.ConnectionString, CommandType.Text, SQL_UPDATE, parms);

                return iRet > 0;
            }
            catch (Exception Ex)
            {
                throw new Exception("DAL.ProductImage.ProductImage.Update(...):" + Ex.Message);
            }
        }

        /// <summary>
        /// When no row matches, the freshly constructed entity is returned instead of null. A NULL
        /// in RID, Product_ID or Upload_Date makes Convert throw, and that error is rethrown with
        /// this method's prefix. NULL text columns become empty strings through DBNull.ToString.
        /// </summary>
        public ProductImageInfo GetEntity(int rID)
        {
            ProductImageInfo entity = new ProductImageInfo();

            try
            {
                SqlParameter[] parms = GetKeyParameter(rID);
                SqlDataReader rdr = SQLHelper.ExecuteReader(DBConfig.ConnectionString, CommandType.Text, SQL_GETENTITY, parms);

                if (rdr.Read())
                {
                    entity.RID = Convert.ToInt32(rdr["RID"]);
                    entity.Product_ID = Convert.ToInt32(rdr["Product_ID"]);
                    entity.Product_Image = rdr["Product_Image"].ToString();
                    entity.Is_Cover = rdr["Is_Cover"].ToString();
                    entity.Upload_Date = Convert.ToDateTime(rdr["Upload_Date"]);
                    entity.Operator_Code = rdr["Operator_Code"].ToString();
                    entity.Operator_Name = rdr["Operator_Name"].ToString();
                }
                rdr.Close();

                return entity;
            }
            catch (Exception Ex)
            {
                throw new Exception("DAL.ProductImage.ProductImage.GetEntity(...):" + Ex.Message);
            }
        }

        /// <summary>
        /// The prefix checks run before the try block, so a rejected filter's exception carries no
        /// method prefix. For example, "  and Is_Cover='1'" trims and uppercases to "AND
        /// IS_COVER='1'" and is rejected.
        /// </summary>
        public DataTable GetDataList(string sqlFilter, string orderBy)
        {
            sqlFilter = sqlFilter == null ? string.Empty : sqlFilter;
            string tmp2 = sqlFilter.ToUpper().Trim();
            if (tmp2.StartsWith("WHERE"))
            {
                throw new Exception("参数[sqlFilter]的值不能以\"where\"开头！");
            }
            if (tmp2.StartsWith("AND"))
            {
                throw new Exception("参数[sqlFilter]的值不能以\"and\"开头！");
            }

            string sql_getList = SQL_GETLIST;
            if (!string.IsNullOrEmpty(sqlFilter))
            {
                // The filter is appended after "1=1 AND ". For example, "Product_ID=5" yields
                // "SELECT * FROM <prefix>Product_Images WHERE 1=1 AND Product_ID=5".
                sql_getList = sql_getList + " WHERE 1=1 AND " + sqlFilter;
            }
            if (!string.IsNullOrEmpty(orderBy))
            {
                // orderBy is appended unchanged, for example "Upload_Date DESC".
                sql_getList = sql_getList + " ORDER BY " + orderBy;
            }

            try
            {
                DataSet ds = SQLHelper.ExecuteDataset(DBConfig.ConnectionString, CommandType.Text, sql_getList);

                return ds.Tables[0];
            }
            catch (Exception Ex)
            {
                throw new Exception("DAL.ProductImage.ProductImage.GetDataList(...):" + Ex.Message);
            }
        }

        /// <summary>
        /// The stored procedure receives the table name, the raw filter, RID as the key field, the
        /// order, the page index and the page size, and the first returned table is handed back.
        /// </summary>
        public DataTable GetDataList(int currPage, int pageSize, string sqlFilter, string orderBy)
        {
            sqlFilter = sqlFilter == null ? string.Empty : sqlFilter;
            string tmp2 = sqlFilter.ToUpper().Trim();
            if (tmp2.StartsWith("WHERE"))
            {
                throw new Exception("参数[sqlFilter]的值不能以\"where\"开头！");
            }
            if (tmp2.StartsWith("AND"))
            {
                throw new Exception("参数[sqlFilter]的值不能以\"and\"开头！");
            }

            SqlParameter[] prams = { 
                                    SQLHelper.MakeInParam("@TableName", SqlDbType.VarChar, Tb_Prefix + "Product_Images"),
                                    SQLHelper.MakeInParam("@SqlFilter", SqlDbType.VarChar, sqlFilter),
                                    SQLHelper.MakeInParam("@KeyFieldName", SqlDbType.VarChar, "RID"),
                                    SQLHelper.MakeInParam("@OrderBy", SqlDbType.VarChar, orderBy),
                                    SQLHelper.MakeInParam("@PageIndex", SqlDbType.Int, currPage),
                                    SQLHelper.MakeInParam("@PageSize", SqlDbType.Int, pageSize)
                              };

            try
            {
                DataSet ds = SQLHelper.ExecuteDataset(ConnectionString, CommandType.StoredProcedure, PRO_GETLIST, prams);

                DataTable dt = ds.Tables[0];

                return dt;
            }
            catch (Exception Ex)
            {
                throw new Exception("DAL.ProductImage.ProductImage.GetDataList(...):" + Ex.Message);
            }
        }

        /// <summary>
        /// Unlike GetDataList, the prefix checks run inside the try block, so a rejected filter is
        /// rethrown with this method's prefix.
        /// </summary>
        public int GetDataListCnt(string sqlFilter)
        {
            try
            {
                sqlFilter = sqlFilter == null ? string.Empty : sqlFilter;
                string tmp2 = sqlFilter.ToUpper().Trim();
                if (tmp2.StartsWith("WHERE"))
                {
                    throw new Exception("参数[sqlFilter]的值不能以\"where\"开头！");
                }
                if (tmp2.StartsWith("AND"))
                {
                    throw new Exception("参数[sqlFilter]的值不能以\"and\"开头！");
                }
                if (!string.IsNullOrEmpty(sqlFilter))
                {
                    // Here the filter gets a plain "WHERE " with no "1=1 AND ". For example,
                    // "Product_ID=5" becomes "SELECT COUNT(*) FROM <prefix>Product_Images WHERE
                    // Product_ID=5". An empty filter leaves only a trailing space.
                    sqlFilter = "WHERE " + sqlFilter;
                }

                string sql_getListCnt = SQL_GETLIST_CNT + " " + sqlFilter;

                // COUNT(*) comes back from SQL Server as an int, so the direct unboxing cast
                // matches.
                int retCnt = (int)SQLHelper.ExecuteScalar(ConnectionString, CommandType.Text, sql_getListCnt);

                return retCnt;
            }
            catch (Exception Ex)
            {
                throw new Exception("DAL.ProductImage.ProductImage.GetDataListCnt(...):" + Ex.Message);
            }
        }

        #endregion

        #region 私有函数

        /// <summary>
        /// Builds all seven column parameters, RID included, for both Insert and Update.
        /// </summary>
        private SqlParameter[] GetParameters(ProductImageInfo entity)
        {
            SqlParameter[] parms = new SqlParameter[] { 
				SQLHelper.MakeInParam("@RID", SqlDbType.Int, entity.RID),
				SQLHelper.MakeInParam("@Product_ID", SqlDbType.Int, entity.Product_ID),
				SQLHelper.MakeInParam("@Product_Image", SqlDbType.VarChar, entity.Product_Image),
				SQLHelper.MakeInParam("@Is_Cover", SqlDbType.VarChar, entity.Is_Cover),
				SQLHelper.MakeInParam("@Upload_Date", SqlDbType.DateTime, entity.Upload_Date),
				SQLHelper.MakeInParam("@Operator_Code", SqlDbType.VarChar, entity.Operator_Code),
				SQLHelper.MakeInParam("@Operator_Name", SqlDbType.VarChar, entity.Operator_Name)
			};
            return parms;
        }

        private SqlParameter[] GetKeyParameter(int rID)
        {
            SqlParameter[] parms = new SqlParameter[] { 
				SQLHelper.MakeInParam("@RID", SqlDbType.Int, rID)
			};
            return parms;
        }

        #endregion

        #region 扩展方法

        /// <summary>
        /// Clears every cover flag of productID, marks image imgID, and writes imageFileName into
        /// the product row. The count checked is the one returned for the whole batch. For example,
        /// a product with three images touches three rows in the first statement, so the result can
        /// be true even when imgID matches nothing.
        /// </summary>
        public bool SetCover(int productID, int imgID, string imageFileName)
        {
            try
            {
                parms = new SqlParameter[] { 
					SQLHelper.MakeInParam("@Product_ID", SqlDbType.Int, productID),
                    SQLHelper.MakeInParam("@Image_ID", SqlDbType.VarChar, imgID),
                    SQLHelper.MakeInParam("@Product_Image", SqlDbType.VarChar, imageFileName)
				};
                int iRet = SQLHelper.ExecuteNonQuery(DBConfig.ConnectionString, CommandType.Text, SQL_SETCOVER, parms);

                return iRet > 0;
            }
            catch (Exception Ex)
            {
                throw new Exception("DAL.ProductImage.ProductImage.SetCover(...):" + Ex.Message);
            }
        }
        #endregion
    }
}

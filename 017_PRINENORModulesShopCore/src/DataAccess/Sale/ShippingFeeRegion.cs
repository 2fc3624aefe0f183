 /*
  * Reads and writes rows of the prefixed ShippingFeeRegions table. Each row is identified by the
  * pair Template_ID and Region_ID and holds an integer AddWight and a decimal AddPrice. Insert and
  * Update bind all four entity values through GetParameters, while Delete, ExistsByID and
  * GetEntity bind only the key pair through GetKeyParameter. The list and count methods splice a
  * caller-supplied filter and order clause into SQL text, or pass them to a paging procedure, and
  * return a DataTable or a count. Database failures are rewrapped in a new Exception whose message
  * begins with CODE_PATH.
  */
 using System;
using System.Data;
using System.Data.SqlClient;
using PRINENOR.Modules.Shop.Core.Config;
using PRINENOR.Utils;
using PRINENOR.Modules.Shop.Core.Models.Sale;

namespace PRINENOR.Modules.Shop.Core.DataAccess.Sale
{
	/// <summary>
	/// 地区运费明细数据层 
	/// </summary>
	public class ShippingFeeRegion : DAOBase
	{
		#region #变量

		/// <summary>
		/// Combined with each method's text, this gives messages such as
		/// "DAL.ShippingFeeRegion.ShippingFeeRegion.Insert(...):" plus the inner message, with the
		/// class name appearing twice.
		/// </summary>
		private const string CODE_PATH = "DAL.ShippingFeeRegion.";
					
		//INSERT语句
		private string SQL_INSERT = "INSERT INTO " + Tb_Prefix + "ShippingFeeRegions(Template_ID,Region_ID,AddWight,AddPrice)"
		+ "VALUES(@Template_ID,@Region_ID,@AddWight,@AddPrice)";
		
		//DELETE语句
		private string SQL_DELETE = "DELETE FROM " + Tb_Prefix + "ShippingFeeRegions "
		+ "WHERE Template_ID=@Template_ID "
		+ "AND Region_ID=@Region_ID";
		
		//UPDATE语句
        private string SQL_UPDATE = "UPDATE " + Tb_Prefix + "ShippingFeeRegions SET "
		+ "Template_ID=@Template_ID,Region_ID=@Region_ID,AddWight=@AddWight,AddPrice=@AddPrice "
		+ "WHERE Template_ID=@Template_ID "
		+ "AND Region_ID=@Region_ID";
		
		//GETENTITY语句
		private string SQL_GETENTITY = "SELECT * FROM " + Tb_Prefix + "ShippingFeeRegions "
		+ "WHERE Template_ID=@Template_ID "
		+ "AND Region_ID=@Region_ID";

		//ExistsByID语句
		private string SQL_EXISTS_BY_ID = "SELECT * FROM " + Tb_Prefix + "ShippingFeeRegions "
		+ "WHERE Template_ID=@Template_ID "
		+ "AND Region_ID=@Region_ID";

		//ExistsByName语句
		private string SQL_EXISTS_BY_NAME = "SELECT * FROM " + Tb_Prefix + "ShippingFeeRegions WHERE ";

		//GETLIST语句
		private string SQL_GETLIST = "SELECT * FROM " + Tb_Prefix + "ShippingFeeRegions";
		
		//统计数量的语句
		private string SQL_GETLIST_CNT = "SELECT COUNT(*) FROM " + Tb_Prefix + "ShippingFeeRegions";
		
		//GETLIST存储过程
		private string PRO_GETLIST = "va_Pager201301";

        //表名
        private static string Tb_Prefix = DBConfig.Tb_Prefix;

        /// <summary>
        /// Overwritten by Insert and Update on every call. The key-only methods use a local array
        /// of the same name instead.
        /// </summary>
        private SqlParameter[] parms;

		#endregion

		#region #构造函数

		/// <summary>
		/// 构造函数
		/// </summary>
		public ShippingFeeRegion()
		{
		}

		#endregion

		#region #插入InsertShippingFeeRegion

		/// <summary>
		/// 新增
		/// </summary>
		/// <param name="entity">地区运费明细定义</param>
		/// <returns>是否成功</returns>
		public bool Insert(ShippingFeeRegionInfo entity)
		{
			try
			{
				// All four values are bound. The statement itself does not test whether the
				// Template_ID and Region_ID pair is already present.
				parms = GetParameters(entity);

				int retVal = SQLHelper.ExecuteNonQuery(DBConfig.ConnectionString, CommandType.Text, SQL_INSERT, parms);

				return retVal > 0;
			}
			catch(Exception ex)
			{
				throw new Exception(CODE_PATH + "ShippingFeeRegion.Insert(...):" + ex.Message);
			}
		}

		#endregion
		
		#region #删除DeleteShippingFeeRegion
		/// <summary>
		/// 删除
		/// </summary>
		/// <param name="template_ID">模板ID</param>
		/// <param name="region_ID">地区ID</param>
		/// <returns>是否成功</returns>
		public bool Delete(int template_ID,int region_ID)
		{
			try
			{
				// Both key parts are required, because the DELETE matches only the row with this
				// exact template and region pair. A pair with no row returns false.
				SqlParameter[] parms = GetKeyParameter(template_ID, region_ID);

				int retVal = SQLHelper.ExecuteNonQuery(DBConfig.ConnectionString, CommandType.Text, SQL_DELETE , parms);

				return retVal > 0;
			}
			catch(Exception ex)
			{
				throw new Exception(CODE_PATH + "ShippingFeeRegion.Delete(...):" + ex.Message);
			}
		}
		#endregion
		
		#region #修改UpdateShippingFeeRegion
		/// <summary>
		/// 修改
		/// </summary>
		/// <param name="entity">地区运费明细定义</param>
		/// <returns>是否成功</returns>
		public bool Update(ShippingFeeRegionInfo entity)
		{
			try
			{
				// SQL_UPDATE sets Template_ID and Region_ID to the same values its WHERE clause
				// matches, so only AddWight and AddPrice actually change. Moving a row to another
				// pair takes a Delete followed by an Insert.
				parms = GetParameters(entity);

				int retVal = SQLHelper.ExecuteNonQuery(DBConfig.ConnectionString, CommandType.Text, SQL_UPDATE, parms);

				return retVal > 0;
			}
			catch(Exception ex)
			{
				throw new Exception(CODE_PATH + "ShippingFeeRegion.Update(...):" + ex.Message);
			}
		}

		#endregion
		
		#region #是否存在ExistsShippingFeeRegion

		/// <summary>
		/// 是否存在
		/// </summary>
		/// <param name="template_ID">模板ID</param>
		/// <param name="region_ID">地区ID</param>
		/// <returns>是否存在</returns>
		public bool ExistsByID(int template_ID, int region_ID)
		{
			bool returnValue = false;
			try
			{
				SqlParameter[] parms = GetKeyParameter(template_ID, region_ID);
				// Returns true once any row matches both key parts; no column is read.
				SqlDataReader rdr = SQLHelper.ExecuteReader(DBConfig.ConnectionString, CommandType.Text, SQL_EXISTS_BY_ID, parms);
				if (rdr.Read()) { returnValue = true; }

				rdr.Close();

				return returnValue;
			}
			catch(Exception ex)
			{
				throw new Exception(CODE_PATH + "ShippingFeeRegion.ExistsByID(...):" + ex.Message);
			}
		}

		#endregion
		
		#region #获得实体GetDefEntity
		
		/// <summary>
		/// 获得实体
		/// </summary>
		/// <param name="template_ID">模板ID</param>
		/// <param name="region_ID">地区ID</param>
		/// <returns>实体</returns>
		public ShippingFeeRegionInfo GetEntity(int template_ID, int region_ID)
		{
			// Returned with default values when no row matches, so absence is not signalled by
			// null.
			ShippingFeeRegionInfo entity = new ShippingFeeRegionInfo();

			try
			{
				SqlParameter[] parms = GetKeyParameter(template_ID, region_ID);

				SqlDataReader dr = SQLHelper.ExecuteReader(DBConfig.ConnectionString,CommandType.Text,SQL_GETENTITY,parms);
				
				if (dr.Read())
				{
					// Columns are converted without DBNull checks, so each must be non-NULL.
					// AddWight is read as an int and AddPrice as a decimal, matching the parameter
					// types in GetParameters.
					entity.Template_ID = Convert.ToInt32(dr["Template_ID"]);
					entity.Region_ID = Convert.ToInt32(dr["Region_ID"]);
					entity.AddWight = Convert.ToInt32(dr["AddWight"]);
					entity.AddPrice = Convert.ToDecimal(dr["AddPrice"]);
				}
				dr.Close();

				return entity;
			}
			catch(Exception ex)
			{
				throw new Exception(CODE_PATH+"ShippingFeeRegion.GetEntity(...):" + ex.Message);
			}
		}	
		#endregion
			
		#region #获得列表GetDefList

		/// <summary>
		/// 获取列表
		/// </summary>
		/// <param name="sqlFilter">Sql过滤条件</param>
		/// <param name="orderBy">排序</param>
		/// <returns>数据集</returns>
        public DataTable GetDataList(string sqlFilter, string orderBy)
		{
            sqlFilter = (sqlFilter == null) ? string.Empty : sqlFilter;

			// The filter must be a bare condition. Null becomes empty, and a leading WHERE or AND,
			// checked case-insensitively after trimming, is rejected before the try, so these
			// messages have no CODE_PATH prefix.
			string tmpStr = sqlFilter.ToUpper().Trim();
			if (tmpStr.StartsWith("WHERE"))
			{
				throw new Exception("参数[sqlFilter]的值不能以\"where\"开头！");
			}

			if (tmpStr.StartsWith("AND"))
			{
				throw new Exception("参数[sqlFilter]的值不能以\"and\"开头！");
			}
		
			string tmpSql = SQL_GETLIST;

			if (!string.IsNullOrEmpty(sqlFilter)) 
			{
				// For example, "Template_ID=3" with orderBy "Region_ID" gives SELECT * FROM
				// <prefix>ShippingFeeRegions WHERE 1=1 AND Template_ID=3 ORDER BY Region_ID.
				tmpSql += " WHERE 1=1 AND " + sqlFilter;
			}

			if (!string.IsNullOrEmpty(orderBy))
			{
				tmpSql += " ORDER BY " + orderBy;
			}

			try
			{
				DataSet ds = SQLHelper.ExecuteDataset(DBConfig.ConnectionString, CommandType.Text, tmpSql);

				return ds.Tables[0];
			}
			catch(Exception ex)
			{
				throw new Exception(CODE_PATH+"ShippingFeeRegion.GetDataList(...):" + ex.Message);
			}
		}

		#endregion

        #region #获得列表GetDefList2

        /// <summary>
        /// 获取数据列表
        /// </summary>
        /// <param name="currPage">当前页</param>
        /// <param name="pageSize">页面大小</param>
        /// <param name="sqlFilter">Sql过滤条件</param>
        /// <param name="orderBy">排序</param>
        /// <returns>数据集</returns>
        public DataTable GetDataList(int currPage, int pageSize, string sqlFilter, string orderBy)
        {

            sqlFilter = (sqlFilter == null) ? string.Empty : sqlFilter;

            string tmpStr = sqlFilter.ToUpper().Trim();
            if (tmpStr.StartsWith("WHERE"))
            {
                throw new Exception("参数[sqlFilter]的值不能以\"where\"开头！");
            }

            if (tmpStr.StartsWith("AND"))
            {
                throw new Exception("参数[sqlFilter]的值不能以\"and\"开头！");
            }

            // The filter and order go to the paging procedure as parameters, with Region_ID alone
            // passed as the key field name.
            SqlParameter[] parms = new SqlParameter[]                   
				{ 
                    SQLHelper.MakeInParam("@TableName",SqlDbType.VarChar,Tb_Prefix + "ShippingFeeRegions")
					,SQLHelper.MakeInParam("@SqlFilter",SqlDbType.VarChar,sqlFilter)
                    ,SQLHelper.MakeInParam("@KeyFieldName",SqlDbType.VarChar,"Region_ID")
                    ,SQLHelper.MakeInParam("@OrderBy",SqlDbType.VarChar,orderBy)
				    ,SQLHelper.MakeInParam("@PageIndex",SqlDbType.Int,currPage)
				    ,SQLHelper.MakeInParam("@PageSize",SqlDbType.Int,pageSize)
                       
                };
            try
            {
                // Uses ConnectionString from the DAOBase base class and keeps only the first
                // returned table.
                DataSet ds = SQLHelper.ExecuteDataset(ConnectionString, CommandType.StoredProcedure, PRO_GETLIST, parms);

                return ds.Tables[0];
            }
            catch (Exception ex)
            {
                throw new Exception(CODE_PATH + "ShippingFeeRegion.GetDataList(...):" + ex.Message);
            }
        }

        #endregion

        #region #获取记录条数 GetDefCount
        /// <summary>
        /// 获取记录条数
        /// </summary>
        /// <param name="sqlFilter">过滤条件</param>
        /// <returns>数量</returns>
        public int GetDataListCnt(string sqlFilter)
        {

            try
            {
                sqlFilter = (sqlFilter == null) ? string.Empty : sqlFilter;

                // The validation here is inside the try, so a rejected filter is rewrapped with
                // the "ShippingFeeRegion.GetDataListCnt(...):" prefix.
                string tmpStr = sqlFilter.ToUpper().Trim();
                if (tmpStr.StartsWith("WHERE"))
                {
                    throw new Exception("参数[sqlFilter]的值不能以\"where\"开头！");
                }

                if (tmpStr.StartsWith("AND"))
                {
                    throw new Exception("参数[sqlFilter]的值不能以\"and\"开头！");
                }

                //Sql过滤条件
                if (!string.IsNullOrEmpty(sqlFilter))
                {
                    // Only WHERE is prepended here. For example, "Template_ID=3" gives SELECT
                    // COUNT(*) FROM <prefix>ShippingFeeRegions WHERE Template_ID=3.
                    sqlFilter = "WHERE " + sqlFilter;
                }

                string tmpSql = SQL_GETLIST_CNT + " " + sqlFilter;

                // Unboxed directly to int, which matches SQL Server's int result for COUNT(*).
                return (int)SQLHelper.ExecuteScalar(ConnectionString, CommandType.Text, tmpSql);
            }
            catch (Exception ex)
            {
                throw new Exception(CODE_PATH + "ShippingFeeRegion.GetDataListCnt(...):" + ex.Message);
            }
        }

        #endregion

		#region #参数SqlParameter[] GetParameters
		/// <summary>
		/// 获得参数列表
		/// </summary>
		/// <param name="entity">地区运费明细定义</param>
		/// <returns>参数列表</returns>
		private SqlParameter[] GetParameters(ShippingFeeRegionInfo entity)
		{
			// The parameter names must match the @ placeholders that SQL_INSERT and SQL_UPDATE
			// share, because binding is by name.
			SqlParameter[] parms = new SqlParameter[]{	
					SQLHelper.MakeInParam("@Template_ID", SqlDbType.Int,entity.Template_ID)
					,SQLHelper.MakeInParam("@Region_ID", SqlDbType.Int,entity.Region_ID)
					,SQLHelper.MakeInParam("@AddWight", SqlDbType.Int,entity.AddWight)
					,SQLHelper.MakeInParam("@AddPrice", SqlDbType.Decimal,entity.AddPrice)
					};
			return parms;
		}
		
		/// <summary>
		/// 获得主键参数列表
		/// </summary>
		/// <param name="template_ID">模板ID</param>
		/// <param name="region_ID">地区ID</param>
		/// <returns>参数列表</returns>
		private SqlParameter[] GetKeyParameter(int template_ID, int region_ID)
		{
			// Builds the key pair used by Delete, ExistsByID and GetEntity, whose SQL statements
			// all filter on both columns.
			SqlParameter[] parms = new SqlParameter[]{
					SQLHelper.MakeInParam("@Template_ID", SqlDbType.Int,template_ID)
					,SQLHelper.MakeInParam("@Region_ID", SqlDbType.Int,region_ID)
					};
			return parms;
		}
		
		#endregion
	}
}

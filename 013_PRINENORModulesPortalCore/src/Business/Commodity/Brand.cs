/*
 * Business-layer wrapper for product brands: each public method forwards to one data-access Brand
 * object created in the constructor, and Add and Update first reject a name that ExistsByName
 * already finds. Add assigns the new Brand_ID itself before inserting. Failures from the data
 * layer are caught and rethrown as a plain Exception whose message is prefixed with CODE_PATH and
 * the method name. The GetList overloads fetch the same DataTable as GetDataList and map each row
 * into a BrandInfo through ConvertDataTableToEntityList.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Collections.Generic;
using PRINENOR.Modules.Portal.Core.DataAccess;
using PRINENOR.Modules.Portal.Core.DataAccess.Commodity;
using PRINENOR.Modules.Portal.Core.Models.Commodity;
using PRINENOR.Modules.Portal.Core.Config;
using PRINENOR.FX.Core;
using PRINENOR.Utils;

namespace PRINENOR.Modules.Portal.Core.Business.Commodity
{
	/// <summary>
	/// 文件名：Brand.cs
	/// 功能描述：产品品牌 业务层
	/// 创建日期：2016/5/3 9:47:28
	/// </summary>
	public class Brand
	{
        /// <summary>
        /// Prefix for every rethrown message, so a message reads like "Core.Brand.Brand.Add(...):"
        /// followed by the original text.
        /// </summary>
        private const string CODE_PATH = "Core.Brand.";
		/// <summary>
		/// Shared by all methods; it is only assigned in the constructor.
		/// </summary>
		private PRINENOR.Modules.Portal.Core.DataAccess.Commodity.Brand brandObj;
		
		public Brand()
		{
			brandObj = new PRINENOR.Modules.Portal.Core.DataAccess.Commodity.Brand();
		}

        /// <summary>
        /// 添加记录
        /// </summary>
        /// <param name="entity">实体对象</param>
        /// <param name="errorMsg">错误信息</param>
        /// <param name="args">参数</param>
        /// <returns>bool</returns>
        public bool Add(BrandInfo entity, out string errorMsg, params object[] args)
        {
            // An out parameter must be assigned on every path; it stays null unless a duplicate
            // name is found.
            errorMsg = null;
            try
            {
                // Duplicate check comes before the ID is fetched, so a name that already exists
                // returns false with errorMsg filled and neither reserves an ID nor inserts a row.
                if (ExistsByName(entity.Brand_Name))
                {
                    errorMsg = "系统中已经存在名称为[" + entity.Brand_Name + "]的品牌！";
                    return false;
                }
                // The key is taken from DBUtils.GetMaxValue on the Brand_ID column of the table
                // named DBConfig.Tb_Prefix + "Brands" and written into the entity, which the
                // caller can read after a successful insert.
                entity.Brand_ID = DBUtils.GetMaxValue(DBConfig.Tb_Prefix + "Brands", "Brand_ID", true);
                return brandObj.Insert(entity);
            }
            catch (Exception ex)
            {
                // Only the message text of the caught exception is carried into the new one.
                throw new Exception(CODE_PATH + "Brand.Add(...):" + ex.Message);             
            }
        }

		
        /// <summary>
        /// 根据主键删除记录
        /// </summary>
		///<param name="brand_ID">Brand_ID</param>
        /// <param name="errorMsg">错误信息</param>
        /// <param name="args">参数</param>
        /// <returns>bool</returns>
        public bool Delete(int brand_ID, out string errorMsg, params object[] args)
        {
            // Never set to anything else here; a false result comes from the data layer.
            errorMsg = null;
            try
            {
                // No existence check is made first; the result is whatever the data layer reports.
                return brandObj.Delete(brand_ID);
            }
            catch (Exception ex)
            {
                throw new Exception(CODE_PATH + "Brand.Delete(...):" + ex.Message);             
            }
        }

		
        /// <summary>
        /// 修改记录
        /// </summary>
        /// <param name="entity">实体对象</param>
        /// <param name="errorMsg">错误信息</param>
        /// <param name="args">参数</param>
        /// <returns>bool</returns> 
        public bool Update(BrandInfo entity, string oldName, out string errorMsg, params object[] args)
        {
            // Set to a message only when the new name collides with an existing brand.
            errorMsg = null;
            try
            {
                // The check runs only when the name changed, so a brand keeping its own name is
                // not reported as a duplicate of itself; renaming "A" to "B" while "B" exists
                // returns false.
                if(entity.Brand_Name!=oldName)
                {
                    if (ExistsByName(entity.Brand_Name))
                    {
                        errorMsg = "系统中已经存在名称为[" + entity.Brand_Name + "]的品牌！";
                        return false;
                    }
                }
                // All other fields are saved without further checks.
                return brandObj.Update(entity);
            }
            catch (Exception ex)
            {
                throw new Exception(CODE_PATH + "Brand.Update(...):" + ex.Message);             
            }
        }

        /// <summary>
        /// Forwards key and value unchanged to the data layer and returns its result.
        /// </summary>
        public bool UpdateImage(string key, string value)
        {
            try
            {
                return brandObj.UpdateImage(key, value);
            }
            catch (Exception ex)
            {
                throw new Exception(CODE_PATH + "Ad.UpdateImage(...):" + ex.Message);
            }

        }
		
        /// <summary>
        /// 根据主键是否存在
        /// </summary>
		///<param name="brand_ID">Brand_ID</param>
        /// <returns>bool</returns>
        public bool ExistsByID(int brand_ID)
        {
            // Calls the data layer directly with the given ID.
            try
            {
                return brandObj.ExistsByID(brand_ID);
            }
            catch (Exception ex)
            {
                throw new Exception(CODE_PATH + "Brand.ExistsByID(...):" + ex.Message);             
            }
        }

        /// <summary>
        /// Used by Add and Update for the duplicate-name rule as well as by outside callers.
        /// </summary>
        public bool ExistsByName(string brand_Name)
        {
            try
            {
                return brandObj.ExistsByName(brand_Name);
            }
            catch (Exception ex)
            {
                throw new Exception(CODE_PATH + "Brand.ExistsByName(...):" + ex.Message);
            }
        }
		
        /// <summary>
        /// 根据主键获取实体
        /// </summary>
		///<param name="brand_ID">Brand_ID</param>
        /// <returns>BrandInfo</returns>
        public BrandInfo GetEntity(int brand_ID)
        {
            try
            {
                // Returns whatever entity the data layer produces for the ID.
                return brandObj.GetEntity(brand_ID);
            }
            catch (Exception ex)
            {
                throw new Exception(CODE_PATH + "Brand.GetEntity(...):" + ex.Message);             
            }
        }
		
		
        /// <summary>
        /// 获取所有记录对象
        /// </summary>
        /// <param name="sqlFilter">sqlFilter</param>
        /// <param name="orderBy">orderBy</param>
        /// <returns>DataTable</returns>
        public DataTable GetDataList(string sqlFilter, string orderBy)
        {
            try
            {
                // Filter and order strings are passed through untouched to the data layer.
                return brandObj.GetDataList(sqlFilter, orderBy);
            }
            catch (Exception ex)
            {
                throw new Exception(CODE_PATH + "Brand.GetDataList(...):" + ex.Message);             
            }
        }

        /// <summary>
        /// 获取分页记录对象
        /// </summary>
        /// <param name="currPage">currPage</param>
        /// <param name="pageSize">pageSize</param>
        /// <param name="sqlFilter">sqlFilter</param>
        /// <param name="orderBy">orderBy</param>
        /// <returns>DataTable</returns>
        public DataTable GetDataList(int currPage, int pageSize, string sqlFilter, string orderBy)
        {
            try
            {
                // Paging values are not checked here; the data layer receives them as given.
                return brandObj.GetDataList(currPage, pageSize, sqlFilter, orderBy);
            }
            catch (Exception ex)
            {
                throw new Exception(CODE_PATH + "Brand.GetDataList(...):" + ex.Message);             
            }
        }

        /// <summary>
        /// 获取记录总数
        /// </summary>
        /// <param name="sqlFilter">sqlFilter</param>
        /// <returns>int</returns>
        public int GetDataListCnt(string sqlFilter)
        {
            try
            {
                // Pairs with the paged GetDataList overloads to work out the number of pages.
                return brandObj.GetDataListCnt(sqlFilter);
            }
            catch (Exception ex)
            {
                throw new Exception(CODE_PATH + "Brand.GetDataListCnt(...):" + ex.Message);
            }
        }

        /// <summary>
        /// 获取所有记录
        /// </summary>
        /// <param name="sqlFilter">过滤条件</param>
        /// <param name="orderBy">排序表达式</param>
        /// <returns>List列表</returns>
        public List<BrandInfo> GetList(string sqlFilter, string orderBy)
        {
            try
            {
                // Same query as GetDataList(sqlFilter, orderBy); only the row-to-entity mapping is
                // added.
                DataTable dtb = brandObj.GetDataList(sqlFilter, orderBy);
                List<BrandInfo> items = ConvertDataTableToEntityList(dtb);
                return items;
            }
            catch (Exception ex)
            {
                throw new Exception(CODE_PATH + "Brand.GetList(...):" + ex.Message);
            }
        }

        /// <summary>
        /// 获取记录
        /// </summary>
        /// <param name="currPage">当前页</param>
        /// <param name="pageSize">每页条数</param>
        /// <param name="sqlFilter">过滤条件</param>
        /// <param name="orderBy">排序表达式</param>
        /// <returns>List列表</returns>
        public List<BrandInfo> GetList(int currPage, int pageSize, string sqlFilter, string orderBy)
        {
            try
            {
                // Same paged query as the paged GetDataList overload, then mapped to entities.
                DataTable dtb = brandObj.GetDataList(currPage, pageSize, sqlFilter, orderBy);
                List<BrandInfo> items = ConvertDataTableToEntityList(dtb);
                return items;
            }
            catch (Exception ex)
            {
                throw new Exception(CODE_PATH + "Brand.GetList(...):" + ex.Message);
            }
        }

        /// <summary>
        /// Builds one BrandInfo per row in table order; an empty table yields an empty list, not
        /// null.
        /// </summary>
        private List<BrandInfo> ConvertDataTableToEntityList(DataTable dtb)
        {
            List<BrandInfo> items = new List<BrandInfo>();
            BrandInfo item = null;

            // Every column read below must exist in the table, because the DataRow indexer throws
            // for an unknown column name.
            for (int i = 0; i < dtb.Rows.Count; i++)
            {
                item = new BrandInfo();

                DataRow row = dtb.Rows[i];
                // A DBNull column is skipped, so that property keeps the value a new BrandInfo
                // starts with.
                if (row["Brand_ID"] != DBNull.Value) item.Brand_ID = Convert.ToInt32(row["Brand_ID"]);
                if (row["Brand_Name"] != DBNull.Value) item.Brand_Name = row["Brand_Name"].ToString();
                if (row["Input_Code"] != DBNull.Value) item.Input_Code = row["Input_Code"].ToString();
                if (row["Brand_Logo"] != DBNull.Value) item.Brand_Logo = row["Brand_Logo"].ToString();
                if (row["Company_URL"] != DBNull.Value) item.Company_URL = row["Company_URL"].ToString();
                if (row["Brand_Desc"] != DBNull.Value) item.Brand_Desc = row["Brand_Desc"].ToString();
                // Convert.ToInt32 throws if the stored value cannot be converted, and GetList
                // wraps that as its own error.
                if (row["Order_Index"] != DBNull.Value) item.Order_Index = Convert.ToInt32(row["Order_Index"]);
                if (row["SEO_Title"] != DBNull.Value) item.SEO_Title = row["SEO_Title"].ToString();
                if (row["SEO_Keywords"] != DBNull.Value) item.SEO_Keywords = row["SEO_Keywords"].ToString();
                if (row["SEO_Description"] != DBNull.Value) item.SEO_Description = row["SEO_Description"].ToString();
                // Status is read as text whatever the column type is.
                if (row["Status"] != DBNull.Value) item.Status = row["Status"].ToString();
                
                items.Add(item);
            }

            // Callers get a new list each time.
            return items;
        }
	}
}

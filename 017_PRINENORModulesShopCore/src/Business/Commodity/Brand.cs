/*
 * Business layer for product brands. A data-access Brand object built in the constructor does the
 * database work, and each wrapped method rethrows failures as a new Exception prefixed with
 * CODE_PATH. Add and Update keep brand names unique through ExistsByName before writing, and Add
 * assigns the key itself and hands it back through brandID. Delete removes the brand's logo file
 * via ClearResources before deleting the row, because the file name is read from that row. List
 * methods map DataTable rows to BrandInfo with a local column-by-column converter.
 */
using System;
using System.Collections.Generic;
using System.Data;

using PRINENOR.Modules.Shop.Core.Models.Commodity;
using PRINENOR.Modules.Shop.Core.DataAccess.Commodity;
using PRINENOR.Modules.Shop.Core.DataAccess;
using PRINENOR.Modules.Shop.Core.Config;
using PRINENOR.Utils;
using BrandInfo = PRINENOR.Modules.Portal.Core.Models.Commodity.BrandInfo;

namespace PRINENOR.Modules.Shop.Core.Business.Commodity
{
    /// <summary>
    /// 商品品牌
    /// </summary>
    public class Brand
    {
        /// <summary>
        /// Message prefix for rethrown exceptions, giving text such as "Core.Brand.Brand.Add(...):"
        /// followed by the inner message.
        /// </summary>
        private const string CODE_PATH = "Core.Brand.";

        /// <summary>
        /// Shared data-access instance; the class keeps no other state between calls.
        /// </summary>
        private PRINENOR.Modules.Shop.Core.DataAccess.Commodity.Brand brandObj;

        /// <summary>
        /// 构造方法
        /// </summary>
        public Brand()
        {
            brandObj = new PRINENOR.Modules.Shop.Core.DataAccess.Commodity.Brand();
        }

        /// <summary>
        /// 增加
        /// </summary>
        /// <param name="entity">实体对象</param>
        /// <param name="brandID">品牌ID</param>
        /// <param name="errorMsg">出错信息</param>
        /// <param name="args">对象参数数组</param>
        /// <returns>True:操作成功 False:操作失败</returns>
        public bool Add(BrandInfo entity, out int brandID, out string errorMsg, params object[] args)
        {
            // Out values are set up front, so every return path leaves brandID at 0 unless a key
            // has been assigned.
            brandID = 0;
            errorMsg = null;

            try
            {
                // Name uniqueness is checked before a key is drawn, so a duplicate name returns
                // false with brandID still 0 and nothing inserted.
                if (ExistsByName(entity.Brand_Name))
                {
                    errorMsg = "系统中已经存在名称为[" + entity.Brand_Name + "]的品牌！";
                    return false;
                }

                // The key comes from DBUtils.GetMaxValue on the Brands table and is copied to
                // brandID before Insert, so the caller holds the id even if Insert returns false.
                entity.Brand_ID = DBUtils.GetMaxValue(DBConfig.Tb_Prefix + "Brands", "Brand_ID", true);
                brandID = entity.Brand_ID;
                return brandObj.Insert(entity);
            }
            catch (Exception ex)
            {
                throw new Exception(CODE_PATH + "Brand.Add(...):" + ex.Message);
            }

        }

        /// <summary>
        /// 删除
        /// </summary>
        /// <param name="brand_ID">品牌ID</param>
        /// <param name="errorMsg">出错信息</param>
        /// <param name="args">对象参数数组</param>
        /// <returns></returns>
        public bool Delete(int brand_ID, out string errorMsg, params object[] args)
        {
            errorMsg = null;
            try
            {
                // Runs first because ClearResources needs the row to find the logo file name. Its
                // outcome is ignored, so the row is still deleted if the file step fails.
                ClearResources(brand_ID, out errorMsg);
                return brandObj.Delete(brand_ID);
            }
            catch (Exception ex)
            {
                throw new Exception(CODE_PATH + "Brand.Delete(...):" + ex.Message);
            }
        }

        /// <summary>
        /// 品牌
        /// </summary>
        /// <param name="brandID">品牌ID</param>
        /// <param name="errorMsg">出错信息</param>
        /// <param name="args">对象参数数组</param>
        /// <returns>True:操作成功 False:操作失败</returns>
        public bool ClearResources(int brandID, out string errorMsg, params object[] args)
        {
            errorMsg = null;
            try
            {
                // Null or Brand_ID 0 means no such brand; false is returned and no file is
                // touched.
                BrandInfo brandInfo = brandObj.GetEntity(brandID);
                if (brandInfo == null || brandInfo.Brand_ID == 0)
                {
                    errorMsg = "数据库记录不存在！";
                    return false;
                }

                // The logo path is the brand root folder, a backslash and the stored Brand_Logo
                // name.
                string phyFilePath = ResourceConfig.GetBrandPhyRootFolder() + @"\" + brandInfo.Brand_Logo;
                // File errors become false plus errorMsg, while a file that is already missing
                // still counts as success.
                try
                {
                    if (System.IO.File.Exists(phyFilePath))
                    {
                        FSHelper.DeleteFile(phyFilePath);
                    }
                    return true;
                }
                catch (Exception ex)
                {
                    errorMsg = ex.Message;
                    return false;
                }

            }
            catch (Exception ex)
            {
                throw new Exception(CODE_PATH + "Brand.Ad.ClearResources(...):" + ex.Message);
            }
        }

        /// <summary>
        /// 更新
        /// </summary>
        /// <param name="entity">实体对象</param>
        /// <param name="oldName">旧的名称</param> 
        /// <param name="errorMsg">出错信息</param>
        /// <param name="args">对象参数数组</param>
        /// <returns>True:操作成功 False:操作失败</returns>
        public bool Update(BrandInfo entity, string oldName, out string errorMsg, params object[] args)
        {
            errorMsg = null;
            try
            {
                // The duplicate check runs only when the name changed: saving brand A unchanged
                // skips it, while renaming A to B fails if B already exists. The comparison is an
                // exact, case-sensitive string match.
                if (entity.Brand_Name != oldName && ExistsByName(entity.Brand_Name))
                {
                    errorMsg = "系统中已经存在名称为[" + entity.Brand_Name + "]的品牌！";
                    return false;
                }

                // oldName serves only the check above and is not passed to the data layer.
                return brandObj.Update(entity);
            }
            catch (Exception ex)
            {
                throw new Exception(CODE_PATH + "Brand.Update(...):" + ex.Message);
            }
        }

        /// <summary>
        /// 更新图片
        /// </summary>
        /// <param name="key">图片文件</param>
        /// <param name="value">记录的主键值</param>
        /// <returns>True:操作成功 False:操作失败</returns>
        public bool UpdateImage(string key, string value)
        {
            try
            {
                // Forwards the image file name and the record key unchanged.
                return brandObj.UpdateImage(key, value);
            }
            catch (Exception ex)
            {
                throw new Exception(CODE_PATH + "Brand.Ad.UpdateImage(...):" + ex.Message);
            }
        }

        /// <summary>
        /// 检查记录是否存在
        /// </summary>
        /// <param name="brand_ID">Brand_ID 主键(自增)</param>
        /// <returns>True:存在 False:不存在</returns>
        public bool ExistsByID(int brand_ID)
        {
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
        /// 检查记录是否存在
        /// </summary>
        /// <param name="brand_Name">Brand_Name 品牌名称(唯一索引)</param>
        /// <returns>True:存在 False:不存在</returns>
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
        /// 获取实体
        /// </summary>
        /// <param name="brand_ID">Brand_ID 主键(自增)</param>
        /// <returns>获取到的实体对象</returns>
        public BrandInfo GetEntity(int brand_ID)
        {
            try
            {
                return brandObj.GetEntity(brand_ID);
            }
            catch (Exception ex)
            {
                throw new Exception(CODE_PATH + "Brand.GetEntity(...):" + ex.Message);
            }
        }

        /// <summary>
        /// 获取记录列表
        /// </summary>
        /// <param name="sqlFilter">过滤条件</param>
        /// <param name="orderBy">排序语句</param>
        /// <returns>DataTable</returns>
        public DataTable GetDataList(string sqlFilter, string orderBy)
        {
            try
            {
                return brandObj.GetDataList(sqlFilter, orderBy);
            }
            catch (Exception ex)
            {
                throw new Exception(CODE_PATH + "Brand.GetDataList(...):" + ex.Message);
            }
        }

        /// <summary>
        /// 按当前页和页面大小获取记录列表
        /// </summary>
        /// <param name="currPage">当前页</param>
        /// <param name="pageSize">页面大小</param>
        /// <param name="sqlFilter">过滤条件</param>
        /// <param name="orderBy">排序语句</param>
        /// <returns>DataTable</returns>
        public DataTable GetDataList(int currPage, int pageSize, string sqlFilter, string orderBy)
        {
            try
            {
                return brandObj.GetDataList(currPage, pageSize, sqlFilter, orderBy);
            }
            catch (Exception ex)
            {
                throw new Exception(CODE_PATH + "Brand.GetDataList(...):" + ex.Message);
            }
        }

        /// <summary>
        /// 获取记录数
        /// </summary>
        /// <param name="sqlFilter">过滤条件</param>
        /// <returns>页面总记录数</returns>
        public int GetDataListCnt(string sqlFilter)
        {
            try
            {
                return brandObj.GetDataListCnt(sqlFilter);
            }
            catch (Exception ex)
            {
                throw new Exception(CODE_PATH + "Brand.GetDataListCnt(...):" + ex.Message);
            }
        }

        /// <summary>
        /// 获取符合过滤条件的记录,以List&lt;BrandInfo&gt;的形式返回
        /// </summary>
        /// <param name="sqlFilter">过滤条件</param>
        /// <param name="orderBy">排序语句</param>
        /// <returns>List&lt;BrandInfo&gt;</returns>
        public List<BrandInfo> GetList(string sqlFilter, string orderBy)
        {

            try
            {
                // Conversion uses the local mapper below rather than a data-layer one, so the
                // returned DataTable must carry every column that mapper reads.
                DataTable dtb = brandObj.GetDataList(sqlFilter, orderBy);
                List<BrandInfo> list = ConvertDataTableToEntityList(dtb);
                return list;
            }
            catch (Exception ex)
            {
                throw new Exception(CODE_PATH + "Brand.GetList(...):" + ex.Message);
            }

        }

        /// <summary>
        /// 按当前页和页面大小获取记录列表
        /// </summary>
        /// <param name="currPage">当前页</param>
        /// <param name="pageSize">页面大小</param>
        /// <param name="sqlFilter">过滤条件</param>
        /// <param name="orderBy">排序语句</param>
        /// <returns>List&lt;BrandInfo&gt;</returns>
        public List<BrandInfo> GetList(int currPage, int pageSize, string sqlFilter, string orderBy)
        {

            try
            {
                DataTable dtb = brandObj.GetDataList(currPage, pageSize, sqlFilter, orderBy);
                List<BrandInfo> list = ConvertDataTableToEntityList(dtb);
                return list;
            }
            catch (Exception ex)
            {
                throw new Exception(CODE_PATH + "Brand.GetList(...):" + ex.Message);
            }

        }

        /// <summary>
        /// 把DataTable转换为实体对象集合
        /// </summary>
        /// <param name="dtb">数据行集合</param>
        /// <returns>实体对象集合</returns>
        private List<BrandInfo> ConvertDataTableToEntityList(DataTable dtb)
        {
            // Every listed column must exist in the table, since the DataRow indexer throws for an
            // unknown column name. There is no try block here, so such errors reach the GetList
            // callers, which wrap them.
            List<BrandInfo> list = new List<BrandInfo>();
            BrandInfo entity = null;
            for (int i = 0; i < dtb.Rows.Count; i++)
            {
                entity = new BrandInfo();
                DataRow row = dtb.Rows[i];
                // A column is copied only when it is not DBNull; a null column leaves the property
                // at whatever BrandInfo starts with.
                if (row["Brand_ID"] != System.DBNull.Value)
                { entity.Brand_ID = System.Convert.ToInt32(row["Brand_ID"]); }

                if (row["Brand_Name"] != System.DBNull.Value)
                { entity.Brand_Name = row["Brand_Name"].ToString(); }

                if (row["Input_Code"] != System.DBNull.Value)
                { entity.Input_Code = row["Input_Code"].ToString(); }

                if (row["Brand_Logo"] != System.DBNull.Value)
                { entity.Brand_Logo = row["Brand_Logo"].ToString(); }

                if (row["Company_URL"] != System.DBNull.Value)
                { entity.Company_URL = row["Company_URL"].ToString(); }

                if (row["Brand_Desc"] != System.DBNull.Value)
                { entity.Brand_Desc = row["Brand_Desc"].ToString(); }

                // Numeric columns go through Convert.ToInt32, so any integral database type, or a
                // numeric string, is accepted.
                if (row["Order_Index"] != System.DBNull.Value)
                { entity.Order_Index = System.Convert.ToInt32(row["Order_Index"]); }

                if (row["SEO_Title"] != System.DBNull.Value)
                { entity.SEO_Title = row["SEO_Title"].ToString(); }

                if (row["SEO_Keywords"] != System.DBNull.Value)
                { entity.SEO_Keywords = row["SEO_Keywords"].ToString(); }

                if (row["SEO_Description"] != System.DBNull.Value)
                { entity.SEO_Description = row["SEO_Description"].ToString(); }

                // Status is kept as text and not converted to a number.
                if (row["Status"] != System.DBNull.Value)
                { entity.Status = row["Status"].ToString(); }

                list.Add(entity);
            }
            return list;
        }

    }
}

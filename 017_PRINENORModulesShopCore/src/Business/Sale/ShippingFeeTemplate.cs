/*
 * Business layer for shipping fee templates, built over the data-access ShippingFeeTemplate
 * object. Add and Update keep template names unique by calling ExistsByName before writing, and
 * report a clash through errorMsg and false rather than an exception. Add also assigns the ID and
 * the sort position. The other methods delegate and rethrow failures as a new Exception prefixed
 * with CODE_PATH and the method name, while rows are turned into entities here, column by column.
 */
using System;
using System.Collections.Generic;
using System.Data;
using PRINENOR.Modules.Shop.Core.Models.Sale;
using PRINENOR.Modules.Shop.Core.Config;
using PRINENOR.Modules.Shop.Core.DataAccess;

namespace PRINENOR.Modules.Shop.Core.Business.Sale
{
    /// <summary>
    /// 运费模板业务逻辑类
    /// </summary>
    public class ShippingFeeTemplate
    {
        /// <summary>
        /// Messages rethrown below add the class name again after this prefix, e.g.
        /// "Core.ShippingFeeTemplate.ShippingFeeTemplate.Add(...):".
        /// </summary>
        private const string CODE_PATH = "Core.ShippingFeeTemplate.";
        //运费模板数据访问接口对象
        PRINENOR.Modules.Shop.Core.DataAccess.Sale.ShippingFeeTemplate shippingFeeTemplateObj = null;

        /// <summary>
        /// Each instance owns its own data-access object.
        /// </summary>
        public ShippingFeeTemplate()
        {
            this.shippingFeeTemplateObj = new DataAccess.Sale.ShippingFeeTemplate();
        }

        #region 增、删、改方法集

        /// <summary>
        /// 添加运费模板
        /// </summary>
        /// <param name="entity">运费模板实体</param>
        /// <param name="args">操作参数集</param>
        /// <param name="errorMsg">错误提示信息</param>
        /// <returns>操作是否成功</returns>
        public bool Add(ShippingFeeTemplateInfo entity, out string errorMsg, params object[] args)
        {
            errorMsg = null;
            try
            {
                // The name check runs first. A clash returns false with a message naming the
                // template, and nothing is written.
                if (this.ExistsByName(entity.Template_Name))
                {
                    errorMsg = "系统中已经存在名称为[" + entity.Template_Name + "]的运费模板！";
                    return false;
                }

                // The ID comes from DBUtils.GetMaxValue on the Template_ID column of the prefixed
                // ShippingFeeTemplates table, so any Template_ID set by the caller is overwritten.
                entity.Template_ID = DBUtils.GetMaxValue(DBConfig.Tb_Prefix + "ShippingFeeTemplates", "Template_ID", true);
                // A new template gets Order_Index equal to its ID, which ties its default sort
                // position to the assigned ID.
                entity.Order_Index = entity.Template_ID;
                return this.shippingFeeTemplateObj.Insert(entity);
            }
            catch (Exception ex)
            {
                // Only the message text of the caught exception is carried into the new one.
                throw new Exception(CODE_PATH + "ShippingFeeTemplate.Add(...):" + ex.Message);
            }
        }

        /// <summary>
        /// 删除运费模板
        /// </summary>
        /// <param name="template_ID">运费模板ID</param>
        /// <param name="args">操作参数集</param>
        /// <param name="errorMsg">错误提示信息</param>
        /// <returns>操作是否成功</returns>
        public bool Delete(int template_ID, out string errorMsg, params object[] args)
        {
            errorMsg = null;
            try
            {
                // errorMsg stays null, and the data layer's bool is returned as is.
                return this.shippingFeeTemplateObj.Delete(template_ID);
            }
            catch (Exception ex)
            {
                throw new Exception(CODE_PATH + "ShippingFeeTemplate.Delete(...):" + ex.Message);
            }
        }

        /// <summary>
        /// 更新运费模板
        /// </summary>
        /// <param name="entity">运费模板实体</param>
        /// <param name="args">操作参数集</param>
        /// <param name="errorMsg">错误提示信息</param>
        /// <returns>操作是否成功</returns>
        public bool Update(ShippingFeeTemplateInfo entity, string oldName, out string errorMsg, params object[] args)
        {
            errorMsg = null;
            try
            {
                // The uniqueness check runs only when the name has changed, so saving a template
                // under its own name does not collide with itself. The comparison is ordinal and
                // case-sensitive, so renaming Std to std still triggers the check.
                if (entity.Template_Name != oldName)
                {
                    if (this.ExistsByName(entity.Template_Name))
                    {
                        errorMsg = "系统中已经存在名称为[" + entity.Template_Name + "]的运费模板！";
                        // As in Add, a clash returns false before anything is written.
                        return false;
                    }
                }
                return this.shippingFeeTemplateObj.Update(entity);
            }
            catch (Exception ex)
            {
                throw new Exception(CODE_PATH + "ShippingFeeTemplate.Update(...):" + ex.Message);
            }
        }
                
        #endregion

        #region 查询方法集

        /// <summary>
        /// 判断某运费模板是否存在
        /// </summary>
        /// <param name="template_ID">运费模板ID</param>
        /// <returns>true表示存在该运费模板，否则表示不存在</returns>
        public bool ExistsByID(int template_ID)
        {
            try
            {
                // Passes the ID through to the data layer unchanged.
                return this.shippingFeeTemplateObj.ExistsByID(template_ID);
            }
            catch (Exception ex)
            {
                throw new Exception(CODE_PATH + "ShippingFeeTemplate.ExistsByID(...):" + ex.Message);
            }
        }

        /// <summary>
        /// 判断某运费模板是否存在
        /// </summary>
        /// <param name="template_Name">运费模板名称</param>
        /// <returns>true表示存在该运费模板，否则表示不存在</returns>
        public bool ExistsByName(string template_Name)
        {
            try
            {
                // Add and Update use this as their uniqueness test. How names are matched is
                // decided by the data layer.
                return this.shippingFeeTemplateObj.ExistsByName(template_Name);
            }
            catch (Exception ex)
            {
                throw new Exception(CODE_PATH + "ShippingFeeTemplate.ExistsByName(...):" + ex.Message);
            }
        }

        /// <summary>
        /// 根据运费模板ID获取某个运费模板的实体
        /// </summary>
        /// <param name="template_ID">运费模板ID</param>
        /// <returns>某个运费模板的实体</returns>
        public ShippingFeeTemplateInfo GetEntity(int template_ID)
        {
            try
            {
                // Returns whatever entity the data layer builds for this ID. Rows mapped in
                // ConvertDataTableToEntityList are built separately.
                return this.shippingFeeTemplateObj.GetEntity(template_ID);
            }
            catch (Exception ex)
            {
                throw new Exception(CODE_PATH + "ShippingFeeTemplate.GetEntity(...):" + ex.Message);
            }
        }

        /// <summary>
        /// 查询运费模板的DataTable结果集
        /// </summary>
        /// <param name="sqlFilter">查询过滤条件,如：Template_Name='xxx'</param>
        /// <param name="orderBy">排序字段</param>
        /// <returns>DataTable结果集</returns>
        public DataTable GetDataList(string sqlFilter, string orderBy)
        {
            try
            {
                // sqlFilter and orderBy go to the data layer as raw SQL fragments.
                return this.shippingFeeTemplateObj.GetDataList(sqlFilter, orderBy);
            }
            catch (Exception ex)
            {
                throw new Exception(CODE_PATH + "ShippingFeeTemplate.GetDataList(...):" + ex.Message);
            }
        }

        /// <summary>
        /// 获取运费模板的分页后的DataTable结果集
        /// </summary>
        /// <param name="currPage">当前页索引</param>
        /// <param name="pageSize">页大小</param>
        /// <param name="sqlFilter">查询过滤条件,如：Template_Name='xxx'</param>
        /// <param name="orderBy">排序字段</param>
        /// <returns>支持分页的DataTable结果集</returns>
        public DataTable GetDataList(int currPage, int pageSize, string sqlFilter, string orderBy)
        {
            try
            {
                // currPage and pageSize are passed on as given, and their base and limits are set
                // by the data layer.
                return this.shippingFeeTemplateObj.GetDataList(currPage, pageSize, sqlFilter, orderBy);
            }
            catch (Exception ex)
            {
                throw new Exception(CODE_PATH + "ShippingFeeTemplate.GetDataList(...):" + ex.Message);
            }

        }
        
        /// <summary>
        /// 查询运费模板的记录数
        /// </summary>
        /// <param name="sqlFilter">查询过滤条件,如：Template_Name='xxx'</param>
        /// <returns>运费模板的记录数</returns>
        public int GetDataListCnt(string sqlFilter)
        {
            try
            {
                // sqlFilter is a raw SQL condition such as Template_Name='xxx', passed through
                // unchanged.
                return this.shippingFeeTemplateObj.GetDataListCnt(sqlFilter);
            }
            catch (Exception ex)
            {
                throw new Exception(CODE_PATH + "ShippingFeeTemplate.GetDataListCnt(...):" + ex.Message);
            }
        }
        
        /// <summary>
        /// Runs the unpaged query and maps each row through ConvertDataTableToEntityList.
        /// </summary>
        public List<ShippingFeeTemplateInfo> GetList(string sqlFilter, string orderBy)
        {
            try
            {
                DataTable dtb = this.shippingFeeTemplateObj.GetDataList(sqlFilter, orderBy);
                List<ShippingFeeTemplateInfo> entityList = ConvertDataTableToEntityList(dtb);
                return entityList;
            }
            catch (Exception ex)
            {
                throw new Exception(CODE_PATH + "ShippingFeeTemplate.GetList(...):" + ex.Message);
            }
        }

        /// <summary>
        /// 获取分页后的，支持类型转换的集合
        /// </summary>
        /// <param name="currPage">当前页索引</param>
        /// <param name="pageSize">页大小</param>
        /// <param name="sqlFilter">查询过滤条件,如：Template_Name='xxx'</param>
        /// <returns>分页后的，支持类型转换的集合</returns>
        public List<ShippingFeeTemplateInfo> GetList(int currPage, int pageSize, string sqlFilter, string orderBy)
        {
            try
            {
                // This is the paged variant, and only the rows of the requested page are mapped.
                DataTable dtb = this.shippingFeeTemplateObj.GetDataList(currPage, pageSize, sqlFilter, orderBy);
                List<ShippingFeeTemplateInfo> entityList = ConvertDataTableToEntityList(dtb);
                return entityList;
            }
            catch (Exception ex)
            {
                // Mapping errors from ConvertDataTableToEntityList arrive here without a prefix
                // and get this method's prefix, since the converter has no catch of its own.
                throw new Exception(CODE_PATH + "ShippingFeeTemplate.GetList(...):" + ex.Message);
            }
        }
        
        /// <summary>
        /// 将DataTable结果集转换为List<Model>集合
        /// </summary>
        /// <param name="dtb">DataTable结果集</param>
        /// <returns>List<Model>集合</returns>
        private List<ShippingFeeTemplateInfo> ConvertDataTableToEntityList(DataTable dtb)
        {
            // Maps rows in table order, so the list keeps the query's sort. An empty table gives
            // an empty list.
            List<ShippingFeeTemplateInfo> entityList = new List<ShippingFeeTemplateInfo>();
            ShippingFeeTemplateInfo entity = null;
            for (int rowIndex = 0; rowIndex < dtb.Rows.Count; rowIndex++)
            {
                entity = new ShippingFeeTemplateInfo();
                DataRow row = dtb.Rows[rowIndex];
                // Indexing by name requires all seven columns to be present, and a missing one
                // makes the DataRow indexer throw ArgumentException. A column is read only when it
                // is not DBNull, so a null value leaves whatever the new entity already holds.
                if (row["Template_ID"] != DBNull.Value)
                {
                    entity.Template_ID = Convert.ToInt32(row["Template_ID"]);
                }
                if (row["Template_Name"] != DBNull.Value)
                {
                    entity.Template_Name = row["Template_Name"].ToString();
                }
                if (row["Weight"] != DBNull.Value)
                {
                    entity.Weight = Convert.ToInt32(row["Weight"]);
                }
                if (row["Price"] != DBNull.Value)
                {
                    // Price and AddPrice are read as decimal and the weights as Int32, and Convert
                    // throws if a stored value does not fit.
                    entity.Price = Convert.ToDecimal(row["Price"]);
                }
                if (row["AddWeight"] != DBNull.Value)
                {
                    entity.AddWeight = Convert.ToInt32(row["AddWeight"]);
                }
                if (row["AddPrice"] != DBNull.Value)
                {
                    entity.AddPrice = Convert.ToDecimal(row["AddPrice"]);
                }
                if (row["Order_Index"] != DBNull.Value)
                {
                    entity.Order_Index = Convert.ToInt32(row["Order_Index"]);
                }
                // Every row produces one entity, even if all its columns were DBNull.
                entityList.Add(entity);
            }
            return entityList;
        }
        
        #endregion
    }

    
}

/*
 * Reads stores from va_Shops either as a raw DataTable or as ShopInfo entities. GetEntity and
 * GetList both pass rows through ConvertDataRowToEntity, so the column-to-property mapping lives
 * in one place and a new column only needs adding there. GetList is built on GetDataList, so its
 * filter and sort strings reach the shared list query unchanged. Failures in the entity methods
 * are rethrown with the method path prefixed to the message.
 */
using System;
using System.Collections.Generic;
using System.Data;
using PRINENOR.BizComponents.SystemBasic.Entities.Models;

namespace PRINENOR.BizComponents.SystemBasic.DataInterface
{
    /// <summary>
    /// 门店数据接口（va_Shops）
    /// </summary>
    public static class Shop
    {
        /// <summary>
        /// 获取门店列表
        /// </summary>
        /// <param name="sqlFilter">条件（不含WHERE）</param>
        /// <param name="orderBy">排序（不含ORDER BY）</param>
        public static DataTable GetDataList(string sqlFilter, string orderBy)
        {
            return DataList.GetDataList("va_Shops", sqlFilter, orderBy);
        }

        /// <summary>
        /// 根据门店代码获取门店（不存在时返回空实体，其Shop_Code为空）
        /// </summary>
        /// <param name="shopCode">门店代码</param>
        public static ShopInfo GetEntity(string shopCode)
        {
            try
            {
                DataRow dr = DataList.GetRow("va_Shops", "Shop_Code", shopCode);
                // A miss returns a new ShopInfo whose properties are all null, not the empty
                // strings that mapping a row would produce.
                return dr == null ? new ShopInfo() : ConvertDataRowToEntity(dr);
            }
            catch (Exception ex)
            {
                throw new Exception("SystemBasic.DataInterface.Shop.GetEntity(...):" + ex.Message);
            }
        }

        /// <summary>
        /// 获取门店实体列表
        /// </summary>
        /// <param name="sqlFilter">条件（不含WHERE）</param>
        /// <param name="orderBy">排序（不含ORDER BY）</param>
        public static List<ShopInfo> GetList(string sqlFilter, string orderBy)
        {
            try
            {
                List<ShopInfo> list = new List<ShopInfo>();
                // An empty table yields an empty list, never null.
                foreach (DataRow dr in GetDataList(sqlFilter, orderBy).Rows)
                {
                    list.Add(ConvertDataRowToEntity(dr));
                }
                return list;
            }
            catch (Exception ex)
            {
                throw new Exception("SystemBasic.DataInterface.Shop.GetList(...):" + ex.Message);
            }
        }

        /// <summary>
        /// 数据行转换为门店实体
        /// </summary>
        private static ShopInfo ConvertDataRowToEntity(DataRow dr)
        {
            // Each column is read through ToString, so a DBNull value becomes "" rather than
            // throwing. A column absent from the row still throws, and that exception reaches the
            // caller's catch.
            ShopInfo entity = new ShopInfo();
            entity.Shop_Code = dr["Shop_Code"].ToString();
            entity.Shop_Name = dr["Shop_Name"].ToString();
            entity.Province_Code = dr["Province_Code"].ToString();
            entity.Province_Name = dr["Province_Name"].ToString();
            entity.City_Code = dr["City_Code"].ToString();
            entity.City_Name = dr["City_Name"].ToString();
            entity.District_Name = dr["District_Name"].ToString();
            entity.Shop_Address = dr["Shop_Address"].ToString();
            entity.Status = dr["Status"].ToString();
            return entity;
        }
    }
}

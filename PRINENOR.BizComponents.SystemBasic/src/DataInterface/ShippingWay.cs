/*
 * Looks up a shipping way in va_Shop_ShippingWays by its integer ID and maps it into a
 * ShippingWayInfo, returning a blank entity when nothing matches.
 */
using System;
using System.Data;
using PRINENOR.BizComponents.SystemBasic.Entities.Models;

namespace PRINENOR.BizComponents.SystemBasic.DataInterface
{
    /// <summary>
    /// 配送方式数据接口（va_Shop_ShippingWays）
    /// </summary>
    public static class ShippingWay
    {
        /// <summary>
        /// 根据配送方式ID获取配送方式（不存在时返回空实体，其Way_ID为0）
        /// </summary>
        /// <param name="wayID">配送方式ID</param>
        public static ShippingWayInfo GetEntity(int wayID)
        {
            try
            {
                ShippingWayInfo entity = new ShippingWayInfo();
                // The row lookup takes the key as text, so the ID is converted first; for example,
                // wayID 5 is passed as "5".
                DataRow dr = DataList.GetRow("va_Shop_ShippingWays", "Way_ID", wayID.ToString());
                // On a miss, Way_ID keeps its default 0, which serves as the not-found marker.
                if (dr != null)
                {
                    entity.Way_ID = Convert.ToInt32(dr["Way_ID"]);
                    entity.Way_Name = dr["Way_Name"].ToString();
                    entity.Status = dr["Status"].ToString();
                }
                return entity;
            }
            catch (Exception ex)
            {
                throw new Exception("SystemBasic.DataInterface.ShippingWay.GetEntity(...):" + ex.Message);
            }
        }
    }
}

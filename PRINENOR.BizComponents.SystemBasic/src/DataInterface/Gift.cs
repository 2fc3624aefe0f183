/*
 * Looks up one gift in va_Gifts by its code and copies the row's columns into a GiftInfo. If no
 * row is found, a blank entity is returned instead of null. Any error, including a failed column
 * conversion, is rethrown as a plain Exception. Its message is prefixed with the method path, and
 * the original exception type and stack trace are dropped.
 */
using System;
using System.Data;
using PRINENOR.BizComponents.SystemBasic.Entities.Models;

namespace PRINENOR.BizComponents.SystemBasic.DataInterface
{
    /// <summary>
    /// 礼品数据接口（va_Gifts）
    /// </summary>
    public static class Gift
    {
        /// <summary>
        /// 根据礼品代码获取礼品（不存在时返回空实体，其Item_Code为空、RID为0）
        /// </summary>
        /// <param name="itemCode">礼品代码</param>
        public static GiftInfo GetEntityByCode(string itemCode)
        {
            try
            {
                GiftInfo entity = new GiftInfo();
                DataRow dr = DataList.GetRow("va_Gifts", "Item_Code", itemCode);
                // With no row, the new entity is returned untouched: RID stays 0 and the string
                // properties stay null, so callers test RID or Item_Code to detect a miss.
                if (dr != null)
                {
                    entity.RID = Convert.ToInt32(dr["RID"]);
                    entity.Item_Type = dr["Item_Type"].ToString();
                    entity.Item_Code = dr["Item_Code"].ToString();
                    entity.Item_Name = dr["Item_Name"].ToString();
                    entity.Input_Code = dr["Input_Code"].ToString();
                    entity.Unit = dr["Unit"].ToString();
                    entity.Purchase_Price = Convert.ToDecimal(dr["Purchase_Price"]);
                    // Only Create_Date is guarded, mapping a null to DateTime.MinValue. A DBNull
                    // in RID, Purchase_Price or Cost_Points makes Convert throw, which ends in the
                    // catch below.
                    entity.Create_Date = dr["Create_Date"] == DBNull.Value ? DateTime.MinValue : Convert.ToDateTime(dr["Create_Date"]);
                    entity.Operator_Code = dr["Operator_Code"].ToString();
                    entity.Operator_Name = dr["Operator_Name"].ToString();
                    entity.Category_Code = dr["Category_Code"].ToString();
                    entity.Item_Image = dr["Item_Image"].ToString();
                    entity.Cost_Points = Convert.ToInt32(dr["Cost_Points"]);
                    entity.Is_Auto_StockManage = dr["Is_Auto_StockManage"].ToString();
                    entity.Status = dr["Status"].ToString();
                    entity.Shop_Code = dr["Shop_Code"].ToString();
                }
                return entity;
            }
            catch (Exception ex)
            {
                throw new Exception("SystemBasic.DataInterface.Gift.GetEntityByCode(...):" + ex.Message);
            }
        }
    }
}

/*
 * Static read access to charge items on top of the shared DataList helpers. The single-record
 * lookups run a one-column match through DataList.GetRow and map the row field by field in
 * ConvertDataRowToEntity; when no row is found they return a new, empty entity instead of null.
 * The list, count and top-N methods pass straight through to DataList with this table's name and
 * RID as the paging key.
 */
using System;
using System.Data;
using PRINENOR.BizComponents.SystemBasic.Entities.Models;

namespace PRINENOR.BizComponents.SystemBasic.DataInterface
{
    /// <summary>
    /// 收费项目数据接口（va_ChargeItems）
    /// </summary>
    public static class ChargeItem
    {
        /// <summary>
        /// 根据项目代码获取收费项目（不存在时返回空实体，其Item_Code为空）
        /// </summary>
        /// <param name="itemCode">项目代码</param>
        public static ChargeItemInfo GetEntityByItemCode(string itemCode)
        {
            // Any failure in the query or the mapping is rethrown as a plain Exception whose
            // message is the method path followed by the original message, so callers only get
            // Exception, never the original type.
            try
            {
                // The code is sent as a VarChar parameter; when several rows match, GetRow keeps
                // only the first.
                DataRow dr = DataList.GetRow("va_ChargeItems", "Item_Code", itemCode);
                // The result is never null, so callers must check a field such as Item_Code to
                // tell a miss from a hit.
                return dr == null ? new ChargeItemInfo() : ConvertDataRowToEntity(dr);
            }
            catch (Exception ex)
            {
                throw new Exception("SystemBasic.DataInterface.ChargeItem.GetEntityByItemCode(...):" + ex.Message);
            }
        }

        /// <summary>
        /// 根据记录号获取收费项目（不存在时返回空实体，其RID为0）
        /// </summary>
        /// <param name="rid">记录号</param>
        public static ChargeItemInfo GetEntity(int rid)
        {
            try
            {
                // GetRow takes text only, so the integer is turned into text first, e.g. 42
                // becomes "42" and is matched against the RID column.
                DataRow dr = DataList.GetRow("va_ChargeItems", "RID", rid.ToString());
                return dr == null ? new ChargeItemInfo() : ConvertDataRowToEntity(dr);
            }
            catch (Exception ex)
            {
                throw new Exception("SystemBasic.DataInterface.ChargeItem.GetEntity(...):" + ex.Message);
            }
        }

        /// <summary>
        /// 获取一页收费项目
        /// </summary>
        public static DataTable GetDataList(int currPage, int pageSize, string sqlFilter, string orderBy)
        {
            // Paging runs through the shared stored procedure with RID as the key column; currPage
            // starts at 1.
            return DataList.GetDataList("va_ChargeItems", "RID", currPage, pageSize, sqlFilter, orderBy);
        }

        /// <summary>
        /// 获取收费项目数
        /// </summary>
        public static int GetDataListCnt(string sqlFilter)
        {
            // Uses the same filter text as the paged call, so the two together give a page count:
            // 45 items at 20 per page make 3 pages.
            return DataList.GetDataListCnt("va_ChargeItems", sqlFilter);
        }

        /// <summary>
        /// 获取前若干个收费项目
        /// </summary>
        public static DataTable GetTopXDataList(int topNum, string sqlFilter, string orderBy)
        {
            return DataList.GetTopXDataList("va_ChargeItems", topNum, sqlFilter, orderBy);
        }

        /// <summary>
        /// 数据行转换为收费项目实体
        /// </summary>
        private static ChargeItemInfo ConvertDataRowToEntity(DataRow dr)
        {
            // Every listed column must exist in the row, or the indexer throws; the table row has
            // to carry all these columns.
            ChargeItemInfo entity = new ChargeItemInfo();
            entity.RID = Convert.ToInt32(dr["RID"]);
            entity.Item_Type = dr["Item_Type"].ToString();
            entity.Item_Code = dr["Item_Code"].ToString();
            entity.Item_Name = dr["Item_Name"].ToString();
            entity.Input_Code = dr["Input_Code"].ToString();
            entity.Unit = dr["Unit"].ToString();
            // Convert.ToDecimal throws on DBNull, so a NULL in Price or in any other numeric
            // column mapped here fails the whole lookup.
            entity.Price = Convert.ToDecimal(dr["Price"]);
            entity.Purchase_Price = Convert.ToDecimal(dr["Purchase_Price"]);
            // Create_Date is the only column checked for DBNull; a NULL date becomes
            // DateTime.MinValue.
            entity.Create_Date = dr["Create_Date"] == DBNull.Value ? DateTime.MinValue : Convert.ToDateTime(dr["Create_Date"]);
            // ToString on a DBNull value gives "", so a NULL in a text column reads as an empty
            // string.
            entity.Operator_Code = dr["Operator_Code"].ToString();
            entity.Operator_Name = dr["Operator_Name"].ToString();
            entity.Category_Code = dr["Category_Code"].ToString();
            entity.Commision_Type = dr["Commision_Type"].ToString();
            entity.Commision_XS = Convert.ToDecimal(dr["Commision_XS"]);
            entity.Is_Support_SaleActivity = dr["Is_Support_SaleActivity"].ToString();
            entity.Is_SysDefine = dr["Is_SysDefine"].ToString();
            entity.Is_Auto_StockManage = dr["Is_Auto_StockManage"].ToString();
            entity.Min_Level_Number = Convert.ToDecimal(dr["Min_Level_Number"]);
            entity.Max_Level_Number = Convert.ToDecimal(dr["Max_Level_Number"]);
            entity.Is_Spec_Enabled = dr["Is_Spec_Enabled"].ToString();
            entity.Member_Discount = Convert.ToDecimal(dr["Member_Discount"]);
            entity.Member_Price = Convert.ToDecimal(dr["Member_Price"]);
            entity.Status = dr["Status"].ToString();
            // The count and rating columns go through Convert.ToInt32 and throw on NULL in the
            // same way as the decimals.
            entity.Stars = Convert.ToInt32(dr["Stars"]);
            entity.Order_Count = Convert.ToInt32(dr["Order_Count"]);
            entity.Comment_Count = Convert.ToInt32(dr["Comment_Count"]);
            entity.Haoping_Count = Convert.ToInt32(dr["Haoping_Count"]);
            entity.Chaping_Count = Convert.ToInt32(dr["Chaping_Count"]);
            entity.Share_Count = Convert.ToInt32(dr["Share_Count"]);
            entity.Is_Support_Comment = dr["Is_Support_Comment"].ToString();
            entity.Shop_Code = dr["Shop_Code"].ToString();
            entity.Is_Support_Appointment = dr["Is_Support_Appointment"].ToString();
            return entity;
        }
    }
}

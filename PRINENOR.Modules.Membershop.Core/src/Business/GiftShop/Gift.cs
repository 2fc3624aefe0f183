/*
 * Data access for gifts listed in the gift shop. GetEntity reads one shop record by its RID with a
 * parameterized query. The list and count methods query a derived table that joins each shop
 * record to its gift details. Each method rethrows failures as a new exception whose message is
 * prefixed with the method's path.
 */
using System;
using System.Data;
using PRINENOR.Utils;
using PRINENOR.FX.Core.Config;
using PRINENOR.Modules.Membershop.Core.Models.GiftShop;
using PRINENOR.BizComponents.SystemBasic.DataInterface;

namespace PRINENOR.Modules.Membershop.Core.Business.GiftShop
{
    /// <summary>
    /// 礼品商城中上架的礼品（va_GiftShop_Gifts，名称、分类、图片取自礼品资料va_Gifts）
    /// </summary>
    public class Gift
    {
        private const string CODE_PATH = "Core.GiftShop.Gift.";

        //上架礼品及其礼品资料（列表的数据源，ShopGiftID为商城礼品ID）
        private const string TB_SHOPGIFTS = "(SELECT sg.RID AS ShopGiftID,sg.Item_Code,sg.Cost_Points,sg.Stock_Count,sg.Status,sg.Release_Date,g.Item_Name,g.Category_Code,g.Item_Image,g.Unit FROM va_GiftShop_Gifts sg INNER JOIN va_Gifts g ON sg.Item_Code=g.Item_Code)";
        /// <summary>
        /// RID is bound as an int parameter, not concatenated into the SQL text.
        /// </summary>
        private const string SQL_GETENTITY = "SELECT * FROM va_GiftShop_Gifts WHERE RID=@RID";

        /// <summary>
        /// 获取商城礼品（不存在时返回空实体，其RID为0）
        /// </summary>
        /// <param name="rID">商城礼品ID</param>
        public GiftInfo GetEntity(int rID)
        {
            try
            {
                // Only the first result set is used, and only its first row is converted.
                DataTable dt = SQLHelper.ExecuteDataset(DBConfig.ConnectionString, CommandType.Text, SQL_GETENTITY, SQLHelper.MakeInParam("@RID", SqlDbType.Int, rID)).Tables[0];
                return EntityConverter.ConvertFirstRowToEntity<GiftInfo>(dt);
            }
            catch (Exception ex)
            {
                // Only the original message is kept, prefixed with
                // "Core.GiftShop.Gift.Gift.GetEntity(...):".
                throw new Exception(CODE_PATH + "Gift.GetEntity(...):" + ex.Message);
            }
        }

        /// <summary>
        /// 获取一页上架礼品（列ShopGiftID、Item_Code、Cost_Points、Stock_Count、Status、Release_Date、Item_Name、Category_Code、Item_Image、Unit）
        /// </summary>
        /// <param name="currPage">页码（从1开始）</param>
        /// <param name="pageSize">每页行数</param>
        /// <param name="sqlFilter">条件（不含WHERE）</param>
        /// <param name="orderBy">排序（不含ORDER BY）</param>
        public DataTable GetDataList(int currPage, int pageSize, string sqlFilter, string orderBy)
        {
            try
            {
                // Pages over the joined derived table with ShopGiftID, the aliased RID, as the key
                // column. Because of the inner join, shop records with no matching va_Gifts row do
                // not appear.
                return DataList.GetDataList(TB_SHOPGIFTS, "ShopGiftID", currPage, pageSize, sqlFilter, orderBy);
            }
            catch (Exception ex)
            {
                throw new Exception(CODE_PATH + "Gift.GetDataList(...):" + ex.Message);
            }
        }

        /// <summary>
        /// 获取上架礼品的记录数
        /// </summary>
        /// <param name="sqlFilter">条件（不含WHERE）</param>
        public int GetDataListCnt(string sqlFilter)
        {
            try
            {
                // The derived table is given the alias va_T here, so the count runs over the same
                // joined rows that GetDataList pages through.
                return DataList.GetDataListCnt(TB_SHOPGIFTS + " va_T", sqlFilter);
            }
            catch (Exception ex)
            {
                throw new Exception(CODE_PATH + "Gift.GetDataListCnt(...):" + ex.Message);
            }
        }
    }
}

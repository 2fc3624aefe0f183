/*
 * Passes a caller-built SQL filter and sort clause straight to DAL.Shop.GetDataList and returns
 * the resulting table.
 */
using System.Data;

namespace Dalrora.UPMS.Components
{
    /// <summary>
    /// 鞋店上下文
    /// </summary>

    public class Shop
    {
      public static DataTable GetShopDataList(string sqlFilter, string orderBy)
        {
            DAL.Shop shopDAL = new DAL.Shop();
            return shopDAL.GetDataList(sqlFilter, orderBy);
        }

    }
}

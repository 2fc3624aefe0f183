/*
 * Wraps a stock bill item spec in parentheses for display; null, empty or "---" yield an empty
 * string, so nothing shows.
 */
namespace PRINENOR.BizComponents.UIHelpers.Formatters
{
    public class StockUIFormater
    {
        public static string StockBill_ItemSpec_Format(string itemSpec)
        {
            if (string.IsNullOrEmpty(itemSpec) || itemSpec == "---")
            {
                return "";
            }
            return "(" + itemSpec + ")";
        }
    }
}

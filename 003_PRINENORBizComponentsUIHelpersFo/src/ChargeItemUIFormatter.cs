/*
 * Formats a unit price for display: zero yields a fixed text, any other price gives two decimals
 * (current culture), a slash and the unit, so 12.5 with "kg" becomes "12.50/kg".
 */
namespace PRINENOR.BizComponents.UIHelpers.Formatters
{
    public class ChargeItemUIFormatter
    {
        public static string ItemPrice_Format(decimal price, string unit)
        {
            if (price == 0) return "价格面议";
            return price.ToString("F2") + "/" + unit;
        }
    }
}

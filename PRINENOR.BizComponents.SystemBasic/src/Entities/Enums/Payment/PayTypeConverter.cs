/*
 * Turns a stored PayType_Code into the label shown to users.
 */
namespace PRINENOR.BizComponents.SystemBasic.Entities.Enums.Payment
{
    /// <summary>
    /// 支付方式值转换类
    /// </summary>
    public class PayTypeConverter
    {
        /// <summary>
        /// 转换值到文本
        /// </summary>
        /// <param name="value"></param>
        public static string Convert_Value_ToText(string value)
        {
            // "1" and "accountpay" both parse to AccountPay. An undefined number like "9" is
            // returned unchanged by the default branch, while null or an unknown name throws.
            PayType item = (PayType)System.Enum.Parse(typeof(PayType), value, true);
            switch (item)
            {
                case PayType.AccountPay:
                    return "账户余额支付";
                case PayType.OnlineBankingPayment:
                    return "在线支付";
                default:
                    return value;
            }
        }
    }
}

namespace PRINENOR.BizComponents.SystemBasic.Entities.Enums.Payment
{
    /// <summary>
    /// 支付方式（值即支付方式代码 PayType_Code）
    /// </summary>
    public enum PayType
    {
        /// <summary>
        /// 账户余额支付
        /// </summary>
        AccountPay = 1,
        /// <summary>
        /// 在线支付（网上银行支付）
        /// </summary>
        OnlineBankingPayment = 2
    }
}

namespace PRINENOR.Modules.Membershop.Core.Enums.Transaction
{
    /// <summary>
    /// 订单交易类型
    /// </summary>
    public enum OrderTransactionType
    {
        /// <summary>
        /// 普通交易
        /// </summary>
        Normal = 1
    }
}

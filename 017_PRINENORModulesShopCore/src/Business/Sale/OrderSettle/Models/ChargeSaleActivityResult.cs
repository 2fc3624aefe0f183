  
/*
 * Holds a recharge strategy's code and name together with the charge amount and the donated
 * amount, built through the Create factory.
 */
namespace PRINENOR.Modules.Shop.Core.Business.Sale.OrderSettle.Models
{
    /// <summary>
    /// 充值活动策略
    /// </summary>
    public class ChargeSaleActivityResult
    {
        /// <summary>
        /// Copies the four arguments straight into a new instance without checking them, so null
        /// names or zero and negative amounts pass through unchanged.
        /// </summary>
        public static ChargeSaleActivityResult Create(string strategyCode, string strategyName, decimal chargeAmount, decimal donateAmount)
        {
            ChargeSaleActivityResult result = new ChargeSaleActivityResult();

            result.StrategyCode = strategyCode;
            result.StrategyName = strategyName;

            result.ChargeAmount = chargeAmount;
            result.DonateAmount = donateAmount;

            return result;
        }

        /// <summary>
        /// 充值活动策略编号
        /// </summary>
        public string StrategyCode { get; set; }

        /// <summary>
        /// 充值活动策略名称
        /// </summary>
        public string StrategyName { get; set; }

        /// <summary>
        /// 充值金额
        /// </summary>
        public decimal ChargeAmount { get; set; }

        /// <summary>
        /// 赠送金额
        /// </summary>
        public decimal DonateAmount { get; set; }
    }
}

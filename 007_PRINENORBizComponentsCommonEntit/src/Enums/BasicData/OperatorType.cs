namespace PRINENOR.BizComponents.CommonEntities.Enums.BasicData
{
    /// <summary>
    /// 操作员类型枚举
    /// </summary>
    public enum OperatorType
    {
        /// <summary>
        /// 会员
        /// </summary>
        Member = 1,
        CustomerMember = Member,
        会员 = Member,

        /// <summary>
        /// 商家
        /// </summary>
        ShopOperator = 2,
        客服 = ShopOperator,

        /// <summary>
        /// 系统
        /// </summary>
        System = 9
    }
}

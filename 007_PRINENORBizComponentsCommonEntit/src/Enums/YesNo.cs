namespace PRINENOR.BizComponents.CommonEntities.Enums
{
    /// <summary>
    /// 是否枚举
    /// </summary>
    public enum YesNo
    {
        /// <summary>
        /// 否
        /// </summary>
        No = 0,
        /// <summary>
        /// 是
        /// </summary>
        Yes = 1
    }
}

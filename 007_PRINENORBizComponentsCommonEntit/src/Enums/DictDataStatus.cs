namespace PRINENOR.BizComponents.CommonEntities.Enums
{
    /// <summary>
    /// 字典数据状态枚举
    /// </summary>
    public enum DictDataStatus
    {
        /// <summary>
        /// 正常
        /// </summary>
        Enabled = 1,

        /// <summary>
        /// 停用
        /// </summary>
        Disabled = 2
    }
}

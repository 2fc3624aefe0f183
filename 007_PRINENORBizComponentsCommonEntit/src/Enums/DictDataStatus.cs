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
        Disabled = 2,

        /// <summary>
        /// 正常（Enabled 的其它叫法）
        /// </summary>
        Running = Enabled, Normal = Enabled, Active = Enabled, Approved = Enabled, Able = Enabled, Open = Enabled
    }
}

namespace PRINENOR.BizComponents.CommonEntities.Enums
{
    /// <summary>
    /// 角色可执行的操作（子账号权限）
    /// </summary>
    public enum RoleActionType
    {
        /// <summary>
        /// 新增服务预约
        /// </summary>
        Appointment_Add = 1
    }
}

using System;

namespace PRINENOR.BizComponents.SystemBasic.Entities.Models
{
    /// <summary>
    /// 业务实体扩展列（本系统未定义扩展列）
    /// </summary>
    [Serializable]
    public class BizEntityExtendColumnInfo
    {
    }
}

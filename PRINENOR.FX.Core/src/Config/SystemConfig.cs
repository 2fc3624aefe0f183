namespace PRINENOR.FX.Core.Config
{
    /// <summary>
    /// 核心系统配置
    /// </summary>
    public class SystemConfig
    {
    }
}

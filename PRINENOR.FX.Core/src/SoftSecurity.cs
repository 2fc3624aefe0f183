namespace PRINENOR.FX.Core
{
    /// <summary>
    /// 软件授权
    /// </summary>
    public class SoftSecurity
    {
        /// <summary>
        /// 未获授权使用当前模块时的提示信息
        /// </summary>
        public static string GetModuleNoteInfo()
        {
            return "当前系统未获授权使用此功能模块！";
        }
    }
}

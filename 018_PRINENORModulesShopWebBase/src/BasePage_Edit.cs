using PRINENOR.FX.WebBase;

namespace PRINENOR.Modules.Shop.WebBase
{
    /// <summary>
    /// 编辑页面的公共基类
    /// </summary>
    public class BasePage_Edit : BasePage_Admin
    {
    }
}

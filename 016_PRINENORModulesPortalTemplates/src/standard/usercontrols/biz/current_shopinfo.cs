using System.Web;
using System.Web.UI;
using PRINENOR.BizComponents.CommonEntities;
using PRINENOR.BizComponents.SystemBasic.Entities.Models;

namespace PRINENOR.Modules.Portal.Templates.standard.usercontrols.biz
{
    /// <summary>
    /// 当前店铺信息
    /// </summary>
    public class current_shopinfo
    {
    }
}

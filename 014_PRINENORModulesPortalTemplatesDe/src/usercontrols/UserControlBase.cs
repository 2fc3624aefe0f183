/*
 * Template-level base for user controls; it adds no members to the template-base UserControlBase
 * it derives from.
 */
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using PRINENOR.Modules.Portal.TemplateBase.Controls;

namespace PRINENOR.Modules.Portal.Templates.Default.Mobile.usercontrols
{
    public class UserControlBase: PRINENOR.Modules.Portal.TemplateBase.Controls.UserControlBase
    {
    }
}

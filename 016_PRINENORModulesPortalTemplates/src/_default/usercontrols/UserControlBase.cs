/*
 * Local base class for the default template's user controls; it adds nothing to the inherited
 * TemplateBase control.
 */
using System.Web;

namespace PRINENOR.Modules.Portal.Templates._default.usercontrols
{
    public class UserControlBase : PRINENOR.Modules.Portal.TemplateBase.Controls.UserControlBase
    {
    }
}

/*
 * Exposes the logged-in member's ID and name as read-only properties. Page_Load copies them from
 * the MemberBasicInfo stored in Session under MEMBER_LOGININFO, and both stay null when that entry
 * is absent.
 */
using System;
using PRINENOR.BizComponents.Member.Entities.Models;
using PRINENOR.Modules.Portal.TemplateBase.Controls;
using PRINENOR.Modules.Portal.Templates.Default.Mobile.usercontrols;

namespace PRINENOR.Modules.Portal.Templates.Default.Mobile.usercontrols.biz
{
    public class current_memberinfo : PRINENOR.Modules.Portal.Templates.Default.Mobile.usercontrols.UserControlBase
    {
        private string _MemberID;
        public string MemberID
        {
            get { return _MemberID; }
        }

        private string _MemberName;
        public string MemberName
        {
            get { return _MemberName; }
        }

        protected void Page_Load(object sender, EventArgs e)
        {
            if (Session["MEMBER_LOGININFO"] != null)
            {
                // The session value is cast directly, so anything other than a MemberBasicInfo
                // under this key throws.
                MemberBasicInfo memberInfo = (MemberBasicInfo)Session["MEMBER_LOGININFO"];

                _MemberID = memberInfo.MemberID;
                _MemberName = memberInfo.MemberName;
            }
        }
    }
}

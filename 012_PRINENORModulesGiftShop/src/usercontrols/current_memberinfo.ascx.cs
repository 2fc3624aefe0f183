/*
 * Exposes the logged-in member's ID and name to its host page. Page_Load copies them from the
 * MemberBasicInfo stored in Session["MEMBER_LOGININFO"]. Without a login both read-only properties
 * stay null, and they are also null when read before Page_Load runs.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using PRINENOR.BizComponents.Member.Entities.Models;

namespace PRINENOR.Modules.GiftShop.usercontrols
{
    public partial class current_memberinfo : System.Web.UI.UserControl
    {
        private string _MemberID;
        private string _MemberName;

        /// <summary>
        /// 会员ID
        /// </summary>
        public string MemberID
        {
            get
            {
                return _MemberID;
            }
        }

        /// <summary>
        /// 会员姓名(昵称)
        /// </summary>
        public string MemberName
        {
            get
            {
                return _MemberName;
            }
        }


        protected void Page_Load(object sender, EventArgs e)
        {
        

            if (Session["MEMBER_LOGININFO"] != null)
            {
                // The direct cast throws InvalidCastException if the session slot holds any other
                // type.
                var memberInfo = (MemberBasicInfo)Session["MEMBER_LOGININFO"];
                _MemberID = memberInfo.MemberID;
                _MemberName = memberInfo.MemberName;
            }
        }
    }
}

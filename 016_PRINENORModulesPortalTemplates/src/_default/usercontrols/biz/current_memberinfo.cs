/*
 * Exposes the logged-in member's ID and name. Page_Load copies them from the MemberBasicInfo
 * object kept in session under MEMBER_LOGININFO.
 */
using System;

namespace PRINENOR.Modules.Portal.Templates._default.usercontrols.biz
{
    /// <summary>
    /// 当前登录的会员信息
    /// </summary>
    public class current_memberinfo : UserControlBase
    {
        #region 属性

        private string _MemberID;
        /// <summary>
        /// Read-only and set only in Page_Load, so reading it before load, or for an anonymous
        /// visitor, gives null.
        /// </summary>
        public string MemberID
        {
            get { return _MemberID; }
        }

        private string _MemberName;
        public string MemberName
        {
            get { return _MemberName; }
        }

        #endregion

        #region 函数

        protected void Page_Load(object sender, EventArgs e)
        {
            // With no session entry both fields keep their default null, so callers must handle a
            // visitor who is not logged in.
            if (Session["MEMBER_LOGININFO"] != null)
            {
                PRINENOR.BizComponents.Member.Entities.Models.MemberBasicInfo memberInfo = (PRINENOR.BizComponents.Member.Entities.Models.MemberBasicInfo)Session["MEMBER_LOGININFO"];

                _MemberID = memberInfo.MemberID;
                _MemberName = memberInfo.MemberName;
            }
        }

        #endregion
    }
}

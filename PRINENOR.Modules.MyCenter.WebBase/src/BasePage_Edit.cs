/*
 * Base page for member-only pages. During OnInit it reads the member record that Login stores
 * under session key MEMBER_LOGININFO. Anonymous visitors are sent to the login page with the
 * current raw URL as ReturnURL. MemberID and MemberName read from that record, so they work only
 * after OnInit has run for a logged-in member.
 */
using System;
using PRINENOR.BizComponents.Member.Entities.Models;

namespace PRINENOR.Modules.MyCenter.WebBase
{
    /// <summary>
    /// 会员中心页面基类：未登录的访问者转到会员登录页（登录后返回本页），提供当前会员的编号与姓名
    /// </summary>
    public class BasePage_Edit : PRINENOR.FX.WebBase.BasePage
    {
        /// <summary>
        /// 会员登录页
        /// </summary>
        public const string LOGIN_PAGE = "/mycenter/login.aspx";

        private MemberBasicInfo _MemberInfo;

        /// <summary>
        /// 当前会员编号
        /// </summary>
        public string MemberID
        {
            get { return _MemberInfo.MemberID; }
        }

        /// <summary>
        /// 当前会员姓名
        /// </summary>
        public string MemberName
        {
            get { return _MemberInfo.MemberName; }
        }

        protected override void OnInit(EventArgs e)
        {
            _MemberInfo = Session["MEMBER_LOGININFO"] as MemberBasicInfo;
            if (_MemberInfo == null)
            {
                // With endResponse true the request ends here, so base.OnInit and the rest of the
                // page lifecycle do not run for anonymous visitors.
                Response.Redirect(LOGIN_PAGE + "?ReturnURL=" + Server.UrlEncode(Request.RawUrl), true);
            }
            base.OnInit(e);
        }

        /// <summary>
        /// 响应示错误及错误信息后结束请求
        /// </summary>
        protected void ResponseError(string errorInfo)
        {
            Response.Write(errorInfo);
            // Response.End stops processing, so code after a call to ResponseError does not run.
            Response.End();
        }
    }
}

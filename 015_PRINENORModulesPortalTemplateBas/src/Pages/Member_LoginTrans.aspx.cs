/*
 * Signs a member in from a link carrying memberid and sign, where sign is the value Member_Reg
 * builds after registration. The sign is AES-decrypted into member ID, AES-encrypted password and
 * timestamp. The ID must match, the member must exist, the MD5 of the decrypted password must
 * equal the stored password, and the timestamp must be at most five minutes old. It then writes a
 * login log, updates the last login date, removes type "1" verification codes, stores the member
 * in Session and redirects to the member centre. Each failure goes through ShowError, which ends
 * the response.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using PRINENOR.BizComponents.CommonEntities;
using PRINENOR.BizComponents.Member.Entities.Models;
using PRINENOR.Modules.MobileVerify;
using PRINENOR.Utils;
using Net = Dalrora.UPMS.Components.Utils.Net;

namespace PRINENOR.Modules.Portal.TemplateBase.Pages
{
    public partial class Member_LoginTrans : BasePage
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            string memberID = Request.QueryString["memberid"];
            string sign = Request.QueryString["sign"];
            // ShowError ends the response, so a missing value stops the page before decryption.
            if (string.IsNullOrEmpty(memberID))
            {
                this.ShowError("参数[memberID]的值无效！");
            }
            if (string.IsNullOrEmpty(sign))
            {
                this.ShowError("参数[sign]的值无效！");
            }

            try
            {
                //签名字符串解密（会员编号|密码|时间戳）
                string parammixString = SecurityHelper.Decrypt(sign, CryptProvider.AES);
                // If the sign has fewer than three '|' parts, the indexing throws, and the catch
                // reports it as an exception message.
                string[] ss = parammixString.Split('|');
                string paramMemberID = ss[0];
                string paramPassword = ss[1];
                string paramTimestamp = ss[2];
                //验证签名
                if(paramMemberID!=memberID)
                {
                    this.ShowError("签名信息无效！");
                }
                //验证会员信息
                MemberBasicInfo memberInfo = PRINENOR.BizComponents.Member.API.Member.GetEntity(memberID);
                if(memberInfo==null || string.IsNullOrEmpty(memberInfo.MemberID))
                {
                    this.ShowError("会员信息不存在！");
                }
                //验证登录密码
                string decryptPassword = SecurityHelper.Decrypt(paramPassword, CryptProvider.AES);
                string vfyEncryptPassword = SecurityHelper.Encrypt(decryptPassword, CryptProvider.MD5);
                if(vfyEncryptPassword != memberInfo.Password)
                {
                    this.ShowError("密码错误！");
                }
                //验证时间戳
                DateTime paramDateTime = DateTime.Parse(paramTimestamp.Replace("_", " "));
                TimeSpan ts = DateTime.Now - paramDateTime;
                // A sign created six minutes ago gives TotalMinutes of 6 and is refused; one from
                // four minutes ago passes.
                if(ts.TotalMinutes > 5)
                {
                    this.ShowError("时间戳无效！");
                }

                //记录登录日志
                string strResult = null;
                MemberLoginLogInfo loginLogInfo = new MemberLoginLogInfo();
                loginLogInfo.Member_Name = memberInfo.MemberName;
                loginLogInfo.MemberID = memberInfo.MemberID;
                loginLogInfo.Login_System = "会员中心";
                loginLogInfo.Login_IP = Net.GetClientIP();
                loginLogInfo.Login_DateTime = DateTime.Now;
                bool writeLogResult = PRINENOR.BizComponents.Member.API.Member.AddLoginLog(loginLogInfo, out strResult);
                // A failure to write the log stops the login.
                if (!writeLogResult)
                {
                   this.ShowError("记录登录日志失败！");
                }
                //更新登录时间
                try
                {
                    PRINENOR.BizComponents.Member.API.Member.UpdateLastLoginDate(memberInfo.MemberID, DateTime.Now);
                }
                catch { }

                //删除匹配的手机验证码（避免注册过程中出现第二次验证的情况）
                try
                {
                    // Type "1" is the registration business type, so codes left over from sign-up
                    // cannot prompt a second check.
                    MobileVerificationCode.DeleteOldVerificationCodes("1", memberInfo.MobileNo);
                }
                catch
                { }

                //保存会员登录标志               
                Session["MEMBER_LOGININFO"] = memberInfo;
                Response.Redirect("/mycenter/default.aspx", true);
            }
            catch (System.Exception ex) when (!(ex is System.Threading.ThreadAbortException))
            {
                this.ShowError("发生异常了：" + ex.Message);
            }
        }

        #region 私有方法
        /// <summary>
        /// Writes the message and a link back to the login page. Response.End then stops the
        /// request, so a caller never continues after this call.
        /// </summary>
        private void ShowError(string errorMsg)
        {
            Response.Write(errorMsg);
            Response.Write("<br />");
            Response.Write("<hr />");
            Response.Write("<a href='/mycenter/login.aspx'>返回登录页</a>");
            Response.End();
        }
        #endregion
    }
}

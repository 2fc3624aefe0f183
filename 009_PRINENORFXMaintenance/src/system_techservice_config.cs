/*
 * An ASP.NET page for editing technical-service settings held as config items: a service date
 * range, two notice texts, the behaviour after expiry, and a second password. When the query
 * string carries "act", the page acts as a command endpoint. "save" stores the four settings,
 * while "verifyPassword" and "changePassword" check or replace the stored password hash. Each
 * command writes "ok" or an error text and ends the response. Without "act", the first load reads
 * the config table once and fills the form, decrypting the date range. OnInit prepares the site
 * properties object, choosing the theme from a cookie.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

using PRINENOR.FX.Core;
using PRINENOR.FX.Core.Config;
using PRINENOR.FX.Core.Business;

using PRINENOR.Utils;
using System.Data;
using PRINENOR.FX.Maintenance.ClassLibrary;

namespace PRINENOR.FX.Maintenance
{
    public class system_techservice_config :System.Web.UI.Page
    {
        /// <summary>
        /// Filled in OnInit from the object returned by Clone on the cached "WebSiteConfig" entry,
        /// with ThemeName already set for this request.
        /// </summary>
        public WebSiteProperties webSiteConfig;

        protected HtmlForm Form1;
        protected PRINENOR.Controls.TextBox txtBeginDate;
        protected PRINENOR.Controls.TextBox txtEndDate;
        protected PRINENOR.Controls.TextBox txtExpiringNoteMsg;
        protected PRINENOR.Controls.TextBox txtExpiredNoteMsg;
        protected DropDownList ddlSystemLimit;
        protected Label lblNote;
        protected PRINENOR.Controls.TextBox txtPassword;
        protected PRINENOR.Controls.TextBox txtOldPassword;
        protected PRINENOR.Controls.TextBox txtNewPassword;
        protected PRINENOR.Controls.TextBox txtNewPassword2;

        /// <summary>
        /// Creates and caches a default WebSiteProperties when the cache has none, so the Clone
        /// call below always has an object to work on.
        /// </summary>
        protected override void OnInit(EventArgs e)
        {
            //旧有代码，保持兼容
            string cacheKey = "WebSiteConfig";
            webSiteConfig = (WebSiteProperties)Cache[cacheKey];
            if (webSiteConfig == null)
            {
                webSiteConfig = new WebSiteProperties();
                Cache.Insert(cacheKey, webSiteConfig);
            }
            // The theme is assigned to the object returned by Clone, not to the instance stored in
            // the cache.
            webSiteConfig = webSiteConfig.Clone();
            HttpCookie cookieForTheme = Request.Cookies["ThemeName"];
            // A missing cookie or an empty cookie value both fall back to the "default" theme.
            if (cookieForTheme != null && !string.IsNullOrEmpty(cookieForTheme.Value))
            {
                webSiteConfig.ThemeName = cookieForTheme.Value;
            }
            else
            {
                webSiteConfig.ThemeName = "default";
            }
            //end of 旧有代码，保持兼容

            base.OnInit(e);
        }

        protected void Page_Load(object sender, EventArgs e)
        {
            // Adds a client script that sets pageName to the executing file path. A fresh Guid key
            // means this registration is never skipped as a duplicate.
            string pageFlag = "var pageName='" + this.Request.CurrentExecutionFilePath + "';";
            this.Page.ClientScript.RegisterStartupScript(
                this.GetType(), Guid.NewGuid().ToString(), pageFlag, true);


            string act = Request.QueryString["act"];
            // Any non-empty act is handled as a command, and the method returns before the
            // form-binding code below.
            if (!string.IsNullOrEmpty(act))
            {
                bool opResult = false;
                string flag = null;
                string errorInfo = null;
                switch (act)
                {
                    case "save": //保存设置项
                        opResult = Save(out flag, out errorInfo);
                        break;
                    // Both password commands write their own "ok" or error text and call
                    // Response.End. So the shared result handling below is reached only for "save"
                    // and for unknown act values.
                    case "verifyPassword": //验证二级密码
                        opResult = VerifyPassword(out errorInfo);
                        if (opResult)
                        {
                            Response.Write("ok");
                        }
                        else
                        {
                            Response.Write(errorInfo);
                        }
                        Response.End();
                        break;
                    case "changePassword": //设置二级密码
                        opResult = ChangePassword(out errorInfo);
                        if (opResult)
                        {
                            Response.Write("ok");
                        }
                        else
                        {
                            Response.Write(errorInfo);
                        }
                        Response.End();
                        break;
                    default:
                        break;
                }

                // For "save", flag decides the reply: "1" gives "ok", "2" gives the list of failed
                // items, and "0" gives a generic failure text.
                if (opResult)
                {
                    if (flag == "0") //保存失败
                    {
                        ResponseError("保存失败！");
                    }
                    else if (flag == "1") //全部保存成功
                    {
                        ResponseOk();
                    }
                    else if (flag == "2") //部分设置项保存失败
                    {
                        ResponseError("部分设置项保存失败：<br/>" + errorInfo);
                    }
                }
                else
                {
                    // An unknown act leaves errorInfo null, so the reply names the value; for
                    // example act=foo yields the unknown-parameter message ending in "act=foo".
                    if (string.IsNullOrEmpty(errorInfo))
                    {
                        errorInfo = "未知的参数值：act=" + act;
                    }
                    ResponseError(errorInfo);
                }
                return;
            }


            // Binds stored values only on the first request; on postbacks the controls keep their
            // posted state.
            if (!this.Page.IsPostBack)  //初始绑定...
            {
                DataTable dtbConfigData = PRINENOR.FX.Core.Config.SystemConfig.BizConfig.GetConfigItemDataList();

                //服务期限
                try
                {
                    string configValue = GetConfigValue(dtbConfigData, "TECHNICALSERVICE_DATE_RANGE");
                    // The range is stored TripleDes-encrypted as "begin~end". After splitting on
                    // '~', index 0 is the begin date and index 1 the end date. A missing key, a
                    // failed decrypt or a value without '~' throws, and the message is shown in
                    // red in lblNote.
                    string rawValues = SecurityHelper.Decrypt(configValue, CryptProvider.TripleDes);
                    string[] rawValvesArray = rawValues.Split(new char[] { '~' });
                    string beginDate = rawValvesArray[0];
                    string endDate = rawValvesArray[1];
                    txtBeginDate.Text = beginDate;
                    txtEndDate.Text = endDate;
                }
                catch (Exception exTemp)
                {
                    lblNote.ForeColor = System.Drawing.Color.Red;
                    lblNote.Text = "解析“服务期限”日期字符串失败：" + exTemp.Message;
                }

                //服务到即将到期时的提示文字
                string configValue_ExpiringNoteMsg = GetConfigValue(dtbConfigData,
                    "TECHNICALSERVICE_EXPIRING_NOTEMSG");
                // These two lookups have no try block, so a missing key here makes the page load
                // fail.
                txtExpiringNoteMsg.Text = configValue_ExpiringNoteMsg;

                //服务到期后的提示文字
                string configValue_ExpiredNoteMsg = GetConfigValue(dtbConfigData,
                    "TECHNICALSERVICE_EXPIRED_NOTEMSG");
                txtExpiredNoteMsg.Text = configValue_ExpiredNoteMsg;

                //服务到期后的系统行为
                try
                {
                    string configValue_ExpiredSystemLimit = GetConfigValue(dtbConfigData,
                        "TECHNICALSERVICE_EXPIRED_SYSTEMLIMIT");
                    // Any exception from the lookup or the selection is swallowed, leaving the
                    // dropdown on its default item.
                    ddlSystemLimit.SelectedValue = configValue_ExpiredSystemLimit;
                }
                catch(Exception)
                {}
            }
        }


        #region local methods

        /// <summary>
        /// Filters the table with a DataTable.Select expression on ConfigKey and returns the first
        /// match's ConfigValue as text. No matching row throws an index exception, which callers
        /// catch or let propagate.
        /// </summary>
        private string GetConfigValue(DataTable dtbConfigData, string key)
        {
            return dtbConfigData.Select("ConfigKey='" + key + "'")[0]["ConfigValue"].ToString();
        }


        /// <summary>
        /// Returns false with errorInfo when reading or validating fails. Returns true once the
        /// database writes have run, with flag "1" when every item saved or "2" when some failed,
        /// in which case errorInfo holds one "&lt;br/&gt;"-terminated line per failure.
        /// </summary>
        private bool Save(out string flag, out string errorInfo)
        {
            //OUT参数初始化
            flag = "0"; //默认值
            errorInfo = string.Empty;

            //接受并验证数据的有效性...

            //服务期限
            string beginDate = "";
            string endDate = "";
            string encryptedValue_Date = "";
            string value_ExpiringNoteMsg = "";
            string value_ExpiredNoteMsg = "";
            string value_ExpiredSystemLimit = "";
            try
            {
                // Values come straight from the posted form fields named after the controls.
                beginDate = Request.Form["txtBeginDate"];
                endDate = Request.Form["txtEndDate"];
                value_ExpiringNoteMsg = Request.Form["txtExpiringNoteMsg"];
                value_ExpiredNoteMsg = Request.Form["txtExpiredNoteMsg"];

                value_ExpiredSystemLimit = Request.Form["ddlSystemLimit"];

                // The encrypted range is computed before validation but stored only if both dates
                // parse and the begin date is earlier.
                encryptedValue_Date = SecurityHelper.Encrypt(beginDate + "~" + endDate, CryptProvider.TripleDes);

                //校验有效性
                DateTime bd = DateHelper.NULL_DATE;
                DateTime ed = DateHelper.NULL_DATE;
                try
                {
                    bd = DateTime.Parse(beginDate);
                }
                catch (Exception)
                {
                    errorInfo = "“起始日期”格式错误.";
                    return false;
                }
                try
                {
                    ed = DateTime.Parse(endDate);
                }
                catch (Exception)
                {
                    errorInfo = "“截至日期”格式错误.";
                    return false;
                }

                // Equal dates are rejected too, so the end must be strictly later than the begin.
                if(bd >= ed)
                {
                    errorInfo = "“起始日期”不能晚于“截至日期”.";
                    return false;
                }

            }
            catch (Exception exTemp)
            {
                errorInfo = "数据赋值及校验失败：" + exTemp.Message;
                return false;
            }
            
            //保存到数据库
            try
            {
                // The four items are written one after another without stopping on failure. Some
                // may be stored while others are not; this is the case flag "2" reports.
                List<string> errorList = new List<string>();
                if (!PRINENOR.FX.Core.Config.SystemConfig.BizConfig.UpdateConfigItemToDB("TECHNICALSERVICE_DATE_RANGE", encryptedValue_Date))
                {
                    errorList.Add("保存“服务期限”失败！");
                }

                if (!PRINENOR.FX.Core.Config.SystemConfig.BizConfig.UpdateConfigItemToDB("TECHNICALSERVICE_EXPIRING_NOTEMSG", value_ExpiringNoteMsg))
                {
                    errorList.Add("保存“服务到即将到期时的提示文字”失败！");
                }
                if (!PRINENOR.FX.Core.Config.SystemConfig.BizConfig.UpdateConfigItemToDB("TECHNICALSERVICE_EXPIRED_NOTEMSG", value_ExpiredNoteMsg))
                {
                    errorList.Add("保存“服务到期后的提示文字”失败！");
                }

                if (!PRINENOR.FX.Core.Config.SystemConfig.BizConfig.UpdateConfigItemToDB("TECHNICALSERVICE_EXPIRED_SYSTEMLIMIT", value_ExpiredSystemLimit))
                {
                    errorList.Add("保存“服务到期后的系统行为”失败！");
                }

                if (errorList.Count == 0)
                {
                    flag = "1";
                }
                else if (errorList.Count > 0)
                {
                    flag = "2";
                    foreach (string s in errorList)
                    {
                        errorInfo += s + "<br/>";
                    }
                }

                //重载配置（或可更新[全局缓存]中的相关项）
                this.ReloadSystemConfig();
                // True here means only that the writes ran. The cached business config has been
                // removed whatever their outcome.
                return true;
            }
            catch (Exception exTemp)
            {
                errorInfo = "执行保存时发生异常：" + exTemp.Message;
                return false;
            }
        }

        /// <summary>
        /// Reads "password" through Request's combined collections, hashes it with the same MD5
        /// provider call that ChangePassword uses, and compares it with the stored
        /// TECHNICALSERVICE_CONFIG_PWD value as strings. A missing key or lookup error becomes an
        /// exception message instead of a throw.
        /// </summary>
        private bool VerifyPassword(out string errorInfo)
        {
            //OUT参数初始化
            errorInfo = string.Empty;

            //接受并验证数据的有效性...
            string password = string.Empty;
            try
            {
                password = Request["password"];
            }
            catch (Exception exTemp)
            {
                errorInfo = "数据赋值及校验失败：" + exTemp.Message;
                return false;
            }

            try
            {
                DataTable dtbConfigData = PRINENOR.FX.Core.Config.SystemConfig.BizConfig.GetConfigItemDataList();
                string storedPassword = GetConfigValue(dtbConfigData, "TECHNICALSERVICE_CONFIG_PWD");

                // The match depends on Encrypt producing the same text form as the stored value,
                // which ChangePassword writes with this identical call.
                if (storedPassword == SecurityHelper.Encrypt(password, CryptProvider.MD5))
                {
                    return true;
                }
                else
                {
                    errorInfo = "密码错误！";  
                    return false;
                }
            }
            catch (Exception exTemp)
            {
                errorInfo = "验证密码时发生异常：" + exTemp.Message;
                return false;
            }
        }

        /// <summary>
        /// The checks run in this order: new password non-empty, old password matching the stored
        /// hash, then the two new entries equal. So a wrong old password is reported before a
        /// mismatched confirmation.
        /// </summary>
        private bool ChangePassword(out string errorInfo)
        {
            //OUT参数初始化
            errorInfo = string.Empty;

            //接受并验证数据的有效性...
            string newPassword = string.Empty;
            string newPassword2 = string.Empty;
            string oldPassword = string.Empty;

            DataTable dtbConfigData;
            string storedPassword;
            try
            {
                newPassword = Request["newPassword"];
                newPassword2 = Request["newPassword2"];
                oldPassword = Request["oldPassword"];

                // Only the new password is checked for emptiness; the confirmation is checked
                // solely by comparing it with the new one.
                if(string.IsNullOrEmpty(newPassword))
                {
                    errorInfo = "新密码不能为空！";
                    return false;
                }

                dtbConfigData = PRINENOR.FX.Core.Config.SystemConfig.BizConfig.GetConfigItemDataList();
                storedPassword = GetConfigValue(dtbConfigData, "TECHNICALSERVICE_CONFIG_PWD");
                if (storedPassword != SecurityHelper.Encrypt(oldPassword, CryptProvider.MD5))
                {
                    errorInfo = "旧密码错误！";  
                    return false;
                }

                if (newPassword != newPassword2)
                {
                    errorInfo = "两次输入的新密码不一致！";
                    return false;
                }
            }
            catch (Exception exTemp)
            {
                errorInfo = "数据赋值及校验失败：" + exTemp.Message;
                return false;
            }

            //保存到数据库
            try
            {
                // Stores only the MD5 result, keeping it comparable with what VerifyPassword
                // computes.
                string encryptedValue = SecurityHelper.Encrypt(newPassword, CryptProvider.MD5);
                // Unlike Save, this path does not remove the cached business config.
                if (PRINENOR.FX.Core.Config.SystemConfig.BizConfig.UpdateConfigItemToDB("TECHNICALSERVICE_CONFIG_PWD", encryptedValue))
                {
                    return true;
                }
                else
                {
                    errorInfo = "密码更改失败！";
                    return false;
                }
            }
            catch (Exception exTemp)
            {
                errorInfo = "修改密码时发生异常：" + exTemp.Message;
                return false;
            }
        }

        /// <summary>
        /// Drops the "SYSTEM_BIZCONFIG" cache entry and ignores any exception, so a cache error
        /// never turns a completed save into a failure reply.
        /// </summary>
        protected void ReloadSystemConfig()
        {
            //移除缓存，强制下次读取时从数据库中重新加载
            try
            {
                this.Cache.Remove("SYSTEM_BIZCONFIG");
            }
            catch
            { }
        }


        /// <summary>
        /// Writes the plain "ok" body that the client-side checks expect, then ends the response so
        /// no page markup follows it.
        /// </summary>
        protected void ResponseOk()
        {
            Response.Write("ok");
            Response.End();
        }

        /// <summary>
        /// Sends errorInfo as the whole response body; save errors may contain "&lt;br/&gt;"
        /// separators for display.
        /// </summary>
        protected void ResponseError(string errorInfo)
        {
            Response.Write(errorInfo);
            Response.End();
        }

        /// <summary>
        /// Overload that replies with the fixed text "error" when no message is supplied.
        /// </summary>
        protected void ResponseError()
        {
            Response.Write("error");
            Response.End();
        }

        #endregion
    }
}

/*
 * Serves an admin page that lists installed upgrade packages and answers AJAX actions chosen by
 * the act query value. Without act, Page_Load asks PackageInstaller for the installed list and
 * binds it to the rpMain repeater. With act=getPackageInfo it looks up one package by the posted
 * packageName and writes JSON. With act=getUpgradeLog it writes the text of that package's log
 * file under /upgrade/logs/.
 */
using System;
using System.Collections.Generic;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using PRINENOR.FX.Upgrade.Core;
using PRINENOR.FX.WebBase;
using PRINENOR.Utils;

namespace PRINENOR.FX.Upgrade.Web
{
    public partial class installed_packages : BasePage_Admin_Edit
    {
        /// <summary>
        /// Number of installed packages bound to the repeater; it stays 0 when the installer
        /// returns null.
        /// </summary>
        public int packageCount;

        protected void Page_Load(object sender, EventArgs e)
        {
            #region ajax request

            string act = Request.QueryString["act"];
            if (!string.IsNullOrEmpty(act))
            {
                bool isSuccessed = false;
                string errorInfo = null;
                switch (act)
                {
                    case "getPackageInfo":
                        {
                            InstalledPackage package = null;
                            this.GetPackageInfo(out package, out errorInfo);         
                            if (package != null) {
                                // The JSON envelope is built by concatenation around JSONHelper's
                                // serialization of the package, giving
                                // {"result":"ok","package":{...}}.
                                Response.Write("{\"result\":\"ok\", \"package\":" + JSONHelper.ToJson(package) + "}");
                            }
                            else
                            {
                                // JavaScriptStringEncode escapes quotes and backslashes so the
                                // message can sit inside the JSON string literal.
                                Response.Write("{\"result\":\"error\", \"errorMsg\":\"" + HttpUtility.JavaScriptStringEncode(errorInfo) + "\"}");
                            }
                            // Response.End stops the request here (in ASP.NET by raising
                            // ThreadAbortException), so nothing after the switch runs for this
                            // action.
                            Response.End();
                        }
                        break;
                    case "getUpgradeLog":
                        {
                            string packageName = Request.Form["packageName"];
                            // IsPlainFileName rejects path separators, so the name cannot leave
                            // the logs folder; for example "pkg1" maps to
                            // /upgrade/logs/pkg1_log.txt.
                            if (!IsPlainFileName(packageName))
                            {
                                Response.Write("参数[packageName]的值无效！");
                                Response.End();
                            }
                            string logFilePath = System.Web.HttpContext.Current.Server.MapPath("/upgrade/logs/") + packageName + "_log.txt";
                            if (System.IO.File.Exists(logFilePath))
                            {
                                Response.Write(FSHelper.ReadFile(logFilePath, "utf-8"));
                            }
                            else {
                                Response.Write("日志文件" + logFilePath + "不存在！");
                            }
                            
                            Response.End();
                        }
                        break;
                }                

                // Each handled case ends the response, so this tail runs only for an act the
                // switch does not match; isSuccessed is then still false and errorInfo null, and
                // the error branch answers.
                if (isSuccessed == true)
                {
                    this.ResponseOk();
                    return;
                }
                else
                {
                    if (string.IsNullOrEmpty(act))
                    {
                        errorInfo = "未知的参数值：act=" + act;
                    }
                    this.ResponseError(errorInfo);
                    return;
                }
            }
            
            #endregion

            PackageInstaller pi = new PackageInstaller();
            List<InstalledPackage> installedPack = pi.GetInstalledUpgradePackages();
            
            if (installedPack != null)
            {
                this.rpMain.DataSource = installedPack;
                this.rpMain.DataBind();
                this.packageCount = installedPack.Count;
            }
        }

        /// <summary>
        /// True only for a non-empty name other than "." or ".." that has none of the platform's
        /// invalid file-name characters, which on Windows include \ and /; "a.zip" passes, while
        /// "..\x" and null fail.
        /// </summary>
        private static bool IsPlainFileName(string name)
        {
            return !string.IsNullOrEmpty(name)
                && name != "." && name != ".."
                && name.IndexOfAny(System.IO.Path.GetInvalidFileNameChars()) < 0;
        }

        /// <summary>
        /// Reloads the whole installed list and takes the first package whose PackageName equals
        /// the posted packageName; on no match or an exception, package stays null and errorInfo
        /// holds the reason.
        /// </summary>
        private void GetPackageInfo(out InstalledPackage package, out string errorInfo)
        {
            package = null;
            errorInfo = string.Empty;

            try
            {
                string packageName = Request.Form["packageName"];
                PackageInstaller pi = new PackageInstaller();
                List<InstalledPackage> installedPack = pi.GetInstalledUpgradePackages();
                if (installedPack != null)
                {
                    foreach (InstalledPackage p in installedPack)
                    {
                        // The comparison is exact and case-sensitive.
                        if (p.PackageName == packageName)
                        {
                            package = p;
                            break;
                        }
                    }
                }

                if (package == null) {
                    errorInfo = "未找到给定名称的升级包信息";
                }                
            }
            catch (Exception ex)
            {
                errorInfo = "解析时发生异常：" + ex.Message;
            }
        }
    }
}

/*
 * Lists the .zip upgrade packages waiting in the new-package folder and lets the client delete
 * one. A request with act=delPackage runs DelPackage and answers through ResponseOk or
 * ResponseError; any other non-empty act also gets the error answer. Without act, Page_Load
 * creates the folder if needed, scans its entries into a two-column DataTable of name and creation
 * time, and binds it to rpMain only when at least one zip was found.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using PRINENOR.FX.Upgrade.Core;
using PRINENOR.FX.WebBase;
using System.IO;
using PRINENOR.FX.Upgrade.Core.Utils;

namespace PRINENOR.FX.Upgrade.Web
{
    public partial class new_packages : BasePage_Admin_Edit
    {
        /// <summary>
        /// Counts the zip files added to the table during Page_Load, starting from 0 on each
        /// request.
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
                    case "delPackage":
                        {
                            // Only this case sets isSuccessed, so success depends entirely on
                            // DelPackage's return value.
                            isSuccessed = this.DelPackage(out errorInfo);                                                        
                        }
                        break;                    
                }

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

            //遍历所有升级根目录下的所有文件并加载到列表里
            string NewPackagesPath = UpgradeConfig.GetNewPackagePhyFolder();

            try
            {
                if (!Directory.Exists(NewPackagesPath)) {
                    Directory.CreateDirectory(NewPackagesPath);
                }
            }
            catch (Exception ex)
            {
                // Folder errors are written as plain text and Response.End stops the page, so the
                // scan below never runs against a folder that could not be created.
                Response.Write(ex.Message);
                Response.End();
            }

            DirectoryInfo theFolder = null;
            FileSystemInfo[] theFolderFiles = null;

            try
            {
                theFolder = new DirectoryInfo(NewPackagesPath);
            }
            catch (Exception ex)
            {
                Response.Write("路径中具有非法字符!" + ex.Message);
                Response.End();
            }
            try
            {
                theFolderFiles = theFolder.GetFileSystemInfos();
            }
            catch (Exception ex)
            {
                Response.Write("该路径不存在，请检查输入是否正确!" + ex.Message);
                Response.End();
            }

            DataTable dt = new DataTable();
            dt.Columns.Add("PackageName");
            dt.Columns.Add("UploadDate");

            DataRow dr = null;

            foreach (FileSystemInfo fileInfoSys in theFolderFiles)
            {
                string path = fileInfoSys.FullName;
                string name = fileInfoSys.Name;
                // The file's creation time on the server is shown as the upload date.
                DateTime date = fileInfoSys.CreationTime;

                // Subdirectories and non-zip files are skipped; the extension test ignores case,
                // so "A.ZIP" is listed too.
                if (fileInfoSys is FileInfo && name.ToLower().EndsWith(".zip"))
                {
                    this.packageCount++;

                    dr = dt.NewRow();
                    dr["PackageName"] = name;
                    dr["UploadDate"] = date;
                    dt.Rows.Add(dr);
                }
            }

            // With no zips the repeater is left unbound and renders nothing.
            if (this.packageCount > 0)
            {
                this.rpMain.DataSource = dt;
                this.rpMain.DataBind();
            }
        }

        /// <summary>
        /// Deletes the posted packageFile from the new-package folder; the name must pass the same
        /// checks as IsPlainFileName elsewhere, so it cannot name a path outside that folder.
        /// </summary>
        bool DelPackage(out string errorInfo)
        {
            errorInfo = string.Empty;

            try
            {
                string packageFile = Request.Form["packageFile"];
                if (string.IsNullOrEmpty(packageFile)
                    || packageFile == "." || packageFile == ".."
                    || packageFile.IndexOfAny(Path.GetInvalidFileNameChars()) >= 0)
                {
                    errorInfo = "参数[packageFile]的值无效！";
                    return false;
                }
                string path = UpgradeConfig.GetNewPackagePhyFolder() + "\\" + packageFile;
                // A file that is already gone is not an error, and the method still returns true.
                if (File.Exists(path))
                {
                    File.Delete(path);
                }

                return true;
            }
            catch (Exception ex)
            {
                // Any I/O exception becomes an error message and a false result.
                errorInfo = "删除升级包时发生异常：" + ex.Message;
                return false;
            }
        }                
    }
}

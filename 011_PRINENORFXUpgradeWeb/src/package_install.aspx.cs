using System;
using System.Collections.Generic;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using PRINENOR.Utils;
using PRINENOR.FX.Upgrade.Core;
using PRINENOR.FX.Upgrade.Core.Utils;
using PRINENOR.FX.WebBase;
using System.IO;

namespace PRINENOR.FX.Upgrade.Web
{
    public partial class package_install : BasePage_Admin_Edit
    {
        /// <summary>
        /// Set from the posted packageFile in the extract action, or from the package query value
        /// on a normal load; Extract and Install read the name again into their own locals.
        /// </summary>
        string packageFile;
        protected void Page_Load(object sender, EventArgs e)
        {
            #region ajax request
            string act = Request.QueryString["act"];
            if (!string.IsNullOrEmpty(act))
            {
                bool isSuccessed = false;
                string errorInfo = null;
                // Declared outside the switch so the extract error JSON can echo which package
                // failed.
                string packageName = null;
                switch (act)
                {
                    case "install":
                        {
                            if (this.Install(out errorInfo))
                            {
                                Response.Write("{\"result\":\"ok\"}");
                            }
                            else
                            {
                                Response.Write("{\"result\":\"error\",\"errorMsg\":\"" + HttpUtility.JavaScriptStringEncode(errorInfo) + "\"}");
                            }
                            Response.End();
                        }
                        break;

                    case "extract":
                        {
                            System.Threading.Thread.Sleep(1000); 
                            packageFile = Request.Form["packageFile"];
                            // Strips the last extension, so "fx_1.2.zip" gives "fx_1.2", the same
                            // name Extract uses for the working folder.
                            packageName = packageFile.Substring(0, packageFile.LastIndexOf("."));

                            Package package = null;
                            
                            if (this.Extract(out package, out errorInfo))
                            {
                                Response.Write("{\"result\":\"ok\", \"package\":" + JSONHelper.ToJson(package) + "}");
                            }
                            else
                            {                                
                                Response.Write("{\"result\":\"error\",\"packageName\":\""+HttpUtility.JavaScriptStringEncode(packageName)+"\",\"errorMsg\":\"" + HttpUtility.JavaScriptStringEncode(errorInfo) + "\"}");
                            }
                            Response.End();
                        }
                        break;
                    case "getUpgradeLog":
                        {
                            packageName = Request.Form["packageName"];
                            // A name that passes IsPlainFileName has no path separators, so the
                            // log path stays under /upgrade/logs/.
                            if (IsPlainFileName(packageName))
                            {
                                string logFilePath = System.Web.HttpContext.Current.Server.MapPath("/upgrade/logs/") + packageName + "_log.txt";
                                Response.Write(FSHelper.ReadFile(logFilePath, "utf-8"));
                            }
                            else
                            {
                                Response.Write("参数[packageName]的值无效！");
                            }
                            
                            Response.End();
                        }
                        break;
                }

                // Reached only for act values the switch does not handle, since each case ends the
                // response; isSuccessed is then false and errorInfo null.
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

            // On a normal page load, the package to install comes from the query string, as in the
            // link package_upload shows after a successful upload.
            packageFile = Request.QueryString["package"];
            if (string.IsNullOrEmpty(packageFile) || !IsPlainFileName(packageFile))
            {
                #region
                Response.Write("参数[package]的值无效！");
                Response.End();
                #endregion
            }

            string packagePath = UpgradeConfig.GetNewPackagePhyFolder() + "\\" + packageFile;
            // The path joins the configured new-package folder and the name with a backslash; a
            // missing file ends the page with a message.
            if (!File.Exists(packagePath))
            {
                #region
                Response.Write("升级包文件(" + packagePath + ")不存在！");
                Response.End();
                #endregion
            }

            // The hidden field carries the file name into the later install post, where Install
            // reads it back as the hfPackageFile form value.
            this.hfPackageFile.Value = this.packageFile;
        }

        /// <summary>
        /// A name passes only if it is non-empty, is not "." or "..", and has no invalid file-name
        /// characters, which on Windows include \ and /.
        /// </summary>
        private static bool IsPlainFileName(string name)
        {
            return !string.IsNullOrEmpty(name)
                && name != "." && name != ".."
                && name.IndexOfAny(Path.GetInvalidFileNameChars()) < 0;
        }

        /// <summary>
        /// Unpacks the posted packageFile into the install working folder and validates its
        /// config.xml, returning the parsed Package. Any failed check gives false with errorInfo.
        /// Exceptions, such as Substring throwing for a name with no dot, are caught into the same
        /// error form.
        /// </summary>
        bool Extract(out Package package, out string errorInfo)
        {
            package = null;
            errorInfo = string.Empty;

            try
            {
                string packageFile = null;//升级包文件名
                string packageName = null;//升级包文件名去扩展名
                string workingFolder = null;//升级包工作文件夹路径                
                string configPath = null;//升级描述文件路径     
                string zipPath = null;//升级包路径
                

                packageFile = Request.Form["packageFile"];
                if (!IsPlainFileName(packageFile))
                {
                    errorInfo = "参数[packageFile]的值无效！";
                    return false;
                }
                packageName = packageFile.Substring(0, packageFile.LastIndexOf("."));
                // For "fx_1.2.zip" this gives <working folder>\fx_1.2, with config path <working
                // folder>\fx_1.2\config.xml.
                workingFolder = UpgradeConfig.GetInstallWorkingPhyFolder() + "\\" + packageName;
                configPath = workingFolder + "\\config.xml";
                

                string parseType = Request.Form["parseType"];
                // parseType "1" reuses an already extracted folder and unpacks only when none
                // exists. Any other value, including a missing one, deletes the folder and unpacks
                // afresh, so no files remain from an earlier extraction.
                if (parseType == "1")
                {
                    if (!Directory.Exists(workingFolder))
                    {
                        zipPath = UpgradeConfig.GetNewPackagePhyFolder() + "\\" + packageFile;
                        SharpZip.UnpackFiles(zipPath, workingFolder);
                    }
                }
                else
                {
                    if (Directory.Exists(workingFolder))
                    {
                        Directory.Delete(workingFolder, true);
                    }
                    zipPath = UpgradeConfig.GetNewPackagePhyFolder() + "\\" + packageFile;
                    SharpZip.UnpackFiles(zipPath, workingFolder);
                }

                // The zip must hold config.xml at its root, since configPath sits directly in the
                // working folder.
                if (!File.Exists(configPath))
                {
                    errorInfo = "缺少升级描述文件config.xml！";
                    return false;
                }

                PackageInstaller pi = new PackageInstaller();
                // ParsePackageInfo fills package and errorInfo by reference; a false return passes
                // its message through unchanged.
                if (!pi.ParsePackageInfo(configPath, ref package, ref errorInfo))
                {
                    return false;
                }

                if (package != null)
                {
                    // These checks make system_code, package_name, target_version and upgrade_desc
                    // required and upgrade_items non-empty; the first missing one decides the
                    // message.
                    if (string.IsNullOrEmpty(package.SystemCode))
                    {
                        errorInfo = "升级描述文件中system_code值为空！";
                        return false;
                    }

                    if (string.IsNullOrEmpty(package.PackageName))
                    {
                        errorInfo = "升级描述文件中package_name值为空！";
                        return false;
                    }

                    if (string.IsNullOrEmpty(package.TargetVersion))
                    {
                        errorInfo = "升级描述文件中target_version值为空！";
                        return false;
                    }

                    if (string.IsNullOrEmpty(package.UpgradeDesc))
                    {
                        errorInfo = "升级描述文件中upgrade_desc值为空！";
                        return false;
                    }

                    if (package.UpgradeItems == null || package.UpgradeItems.Count == 0)
                    {
                        errorInfo = "升级描述文件中upgrade_items为空！";
                        return false;
                    }
                }

                // The zip's file name must equal package_name from config.xml; for example, a
                // descriptor naming "fx_1.3" inside "fx_latest.zip" is rejected with a request to
                // rename the file to fx_1.3.zip.
                if (package.PackageName != packageName)
                {
                    errorInfo = "升级文件名不符合标准，请更改为 " + package.PackageName + ".zip 后重新上传安装！";
                    return false;
                }

                return true;
            }
            catch (Exception ex)
            {
                errorInfo = "解析时发生异常：" + ex.Message;
                return false;
            }
        }

        /// <summary>
        /// Applies the package named by the posted hfPackageFile value. It clears the old log,
        /// unpacks if the working folder is missing and parses config.xml. It then requires the
        /// matching system version and a package not yet installed, runs each upgrade item, updates
        /// upgrade.config and moves the zip. Last, it removes the working folder unless a custom
        /// processing page is set. A failing item throws to the outer catch, so the steps after the
        /// loop do not run.
        /// </summary>
        bool Install(out string errorInfo)
        {
            errorInfo = string.Empty;

            try
            {
                PackageInstaller pi = new PackageInstaller();

                string packageFile = null;//升级包文件名
                string packageName = null;//升级包文件名去扩展名
                string workingFolder = null;//升级包工作文件夹路径                
                string configPath = null;//升级描述文件路径     
                string zipPath = null;//升级包路径

                packageFile = Request.Form["hfPackageFile"];
                if (!IsPlainFileName(packageFile))
                {
                    errorInfo = "参数[hfPackageFile]的值无效！";
                    return false;
                }
                packageName = packageFile.Substring(0, packageFile.LastIndexOf("."));
                workingFolder = UpgradeConfig.GetInstallWorkingPhyFolder() + "\\" + packageName;
                configPath = workingFolder + "\\config.xml";
                zipPath = UpgradeConfig.GetNewPackagePhyFolder() + "\\" + packageFile;

                //删除已存在的安装日志文件
                try
                {
                    // Deleting the previous log first means the log read by getUpgradeLog
                    // describes only this attempt.
                    string curLogPath = System.Web.HttpContext.Current.Server.MapPath("/upgrade/logs/") + packageName + "_log.txt";
                    if (System.IO.File.Exists(curLogPath)) {
                        System.IO.File.Delete(curLogPath);
                    }
                }
                catch (Exception ex)
                {
                    errorInfo = "删除安装日志文件失败：" + ex.Message;
                    return false;
                }
                
                // Lets install run even when extract was never called or its folder was removed;
                // an existing folder is used as it is, without re-extraction.
                if (!Directory.Exists(workingFolder))
                {                    
                    pi.Log(packageName, "升级包工作目录不存在，开始尝试解压升级包……");

                    //尝试解压升级包
                    SharpZip.UnpackFiles(zipPath, workingFolder);
                    pi.Log(packageName,"升级包解压缩成功。");
                }

                Package package = new Package();

                pi.Log(packageName, "开始解析升级包……");
                //解析config
                if (!pi.ParsePackageInfo(configPath, ref package, ref errorInfo))
                {
                    return false;
                }
                pi.Log(packageName, "升级包解析成功，开始进行升级处理……");
                // Version strings are compared exactly, so "1.0" and "1.0.0" count as different.
                if (UpgradeConfig.GetCurSystemInfo().SystemVersion != package.InstallRequired_SystemVersion)
                {
                    errorInfo = "该升级包要求当前系统的版本号必须为 " + package.InstallRequired_SystemVersion + " ！";
                    return false;
                }

                //取已安装的升级包列表
                List<InstalledPackage> installedPackages = pi.GetInstalledUpgradePackages();
                if (installedPackages != null)
                {
                    // Names are lower-cased on both sides, so "FX_1.2" and "fx_1.2" count as the
                    // same installed package.
                    if (installedPackages.Exists(p => p.PackageName.ToLower() == package.PackageName.ToLower()))
                    {
                        errorInfo = "该升级包已经安装过，不能重复安装！";
                        return false;
                    }
                }

                // Items run in their order in the parsed package; a type other than io or db is
                // only logged.
                foreach (Package.UpgradeItem ui in package.UpgradeItems)
                {
                    string upgradeItemType = ui.Type;
                    string logInfo_done = null;
                    
                    pi.Log(packageName, "upgrade item type :" + upgradeItemType);
                    // Type is matched case-insensitively, but act must be exactly "override" or
                    // "delete"; any other act does nothing.
                    if (ui.Type.ToLower() == "io")
                    {
                        string act = ui.Act;
                        string src = ui.Src;
                        string target = ui.Target;

                        pi.Log(packageName, "act:" + act);
                        if (act == "override")
                        {
                            // src is relative to the working folder, while target is a virtual
                            // path that Server.MapPath turns into a physical path under the site;
                            // for example, "~/bin" maps to the site's bin folder.
                            string srcPath = workingFolder + "\\" + src;
                            string targetPath = Server.MapPath(target);

                            try
                            {
                                pi.Log(packageName, "开始从" + srcPath + "复制文件。");
                                pi.CopyDir(srcPath, targetPath);
                                logInfo_done = "文件复制成功（src=" + srcPath + ",target=" + targetPath + "）。";
                                pi.Log(packageName, logInfo_done);
                            }
                            catch (Exception ex)
                            {
                                logInfo_done = "文件复制失败（src=" + srcPath + ",target=" + targetPath + "）：" + ex.Message;
                                pi.Log(packageName, logInfo_done);
                                // Rethrowing with the logged text ends the item loop, and the
                                // outer catch returns it as the install error.
                                throw new Exception(logInfo_done);                                
                            }
                        }
                        else if (act == "delete")
                        {
                            string targetPath = Server.MapPath(target);

                            try
                            {
                                pi.Log(packageName, "开始删除目标文件/文件夹(" + targetPath + ")。");
                                // The target may be a file or a folder; a path that is neither is
                                // skipped and still logged as deleted.
                                if (File.Exists(targetPath))
                                {
                                    File.Delete(targetPath);
                                }
                                else if (Directory.Exists(targetPath))
                                {
                                    Directory.Delete(targetPath, true);
                                }

                                pi.Log(packageName, "目标文件/文件夹(" + targetPath + ")删除成功。");
                            }
                            catch (Exception ex)
                            {
                                logInfo_done = "目标文件/文件夹(" + targetPath + ")删除失败：" + ex.Message;
                                pi.Log(packageName, logInfo_done);
                                throw new Exception(logInfo_done);                                
                            }
                        }
                    }

                    if (ui.Type.ToLower() == "db")
                    {
                        pi.Log(packageName, "开始数据库处理……");
                        string scriptFile = workingFolder + "\\" + ui.ScriptFile.Replace("/", "\\"); ;
                        string logInfo_done_db = null;
                        if (File.Exists(scriptFile))
                        {
                            
                            try
                            {
                                pi.ExecuteDBScripts(scriptFile, packageName, pi);
                                pi.Log(packageName, "数据库脚本执行成功。");
                            }
                            catch (Exception ex) {
                                logInfo_done_db = "数据库脚本执行失败：" + ex.Message;
                                pi.Log(packageName, logInfo_done_db);
                                throw new Exception(logInfo_done_db);
                            }
                        }
                        else {
                            // A missing script file fails the whole install, unlike a missing
                            // delete target.
                            logInfo_done_db = "未找到数据库脚本文件：" + scriptFile;
                            pi.Log(packageName, logInfo_done_db);
                            throw new Exception(logInfo_done_db);
                        }
                    }
                }

                //更新配置文件
                try
                {
                    pi.Log(packageName, "开始更新系统配置文件(upgrade.config)……");

                    // Records the new target version with the current time and description; this
                    // runs only when every item succeeded.
                    pi.UpdateConfig(package.PackageName, package.TargetVersion,DateTime.Now, package.UpgradeDesc);

                    pi.Log(packageName, "系统配置文件(upgrade.config)更新成功！");
                }
                catch (Exception ex)
                {
                    pi.Log(packageName, "系统配置文件(upgrade.config)更新失败：" + ex.Message);
                    errorInfo = "系统配置文件(upgrade.config)更新失败：" + ex.Message;
                    return false;
                }

                //转移升级包文件
                try
                {
                    pi.Log(packageName, "开始将升级包文件转移到installed目录下。");

                    string installedPackagesDir = UpgradeConfig.GetInstalledPackagePhyFolder();
                    string installedPackageFile = installedPackagesDir + "\\" + packageFile;
                    if (!Directory.Exists(installedPackagesDir))
                    {
                        Directory.CreateDirectory(installedPackagesDir);
                    }
                    // The move replaces any earlier copy in the installed folder; errors here are
                    // only logged and do not fail the install, since the items and config are
                    // already applied.
                    if (File.Exists(zipPath))
                    {
                        if (File.Exists(installedPackageFile))
                        {
                            File.Delete(installedPackageFile);
                        }
                        File.Move(zipPath, installedPackageFile);
                    }

                    pi.Log(packageName, "升级包文件转成功。");
                }
                catch (Exception ex)
                {
                    pi.Log(packageName, "将升级包文件转移到installed目录下时发生异常：" + ex.Message);
                }
                
                // When a custom processing page is named, the working folder is kept and only a
                // log line is written; otherwise the folder is deleted, and failures are logged
                // but not returned.
                if (string.IsNullOrEmpty(package.AdvProcess_Page))
                {
                    pi.Log(packageName, "自定义处理页面(adv_process/page)为空，开始删除工作目录……");
                    //删除解压文件夹
                    try {
                        if (Directory.Exists(workingFolder)) { 
                            Directory.Delete(workingFolder, true);
                            pi.Log(packageName, "工作目录删除成功！");
                        }
                    }
                    catch(Exception ex){
                        pi.Log(packageName, "工作目录删除失败：" + ex.Message);
                    }
                }
                else {
                    pi.Log(packageName, "系统将转到自定义页面" + package.AdvProcess_Page + "进行处理。");
                }

                return true;
            }
            catch (Exception ex)
            {
                // Collects rethrown item failures and any unexpected error into a false result.
                errorInfo = "安装发生异常：" + ex.Message;
                return false;
            }
        }
    }
}

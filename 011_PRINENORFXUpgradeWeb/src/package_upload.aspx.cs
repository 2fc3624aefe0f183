/*
 * Handles the upload button of the package upload page. It checks that a file was chosen and that
 * its extension is zip. It then saves the file into the configured new-package folder, creating
 * that folder if needed. On success it shows a green note linking to package_install.aspx with the
 * file name; on failure it shows a red note with the exception message.
 */
using System;
using System.Drawing;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Xml.Linq;
using PRINENOR.FX.WebBase;
using PRINENOR.FX.Upgrade.Core;
using PRINENOR.Utils;

namespace PRINENOR.FX.Upgrade.Web
{
    /// <summary>
    /// 升级包上传与执行操作后台控制器
    /// </summary>
    public partial class package_upload : BasePage_Admin_Edit
    {
        protected void Page_Load(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// 点击上传按钮后进行的操作
        /// </summary>
        /// <param name="sender"></param>        
        protected void btnUpload_Click(object sender, EventArgs e)
        {
            //==================================文件上传部分==================================================
            string MyPath = fuFile.PostedFile.FileName;//取得文件的路径+文件名(一般用户上传的文件是本地文件,比如说：c:\test\text.txt)

            if (MyPath == "" || MyPath == null)//判断是否有上传文件
            {
                JsHelper2013.Alert(this.ClientScript, this, "请选择要上传的升级包！");
                return;
            }
            else
            {
                string[] fileExtendName = { "zip" };//允许上传的文件类型
                // Takes the text after the last dot, lower-cased, so "C:\pkgs\fx_1.2.ZIP" gives
                // "zip". With no dot, LastIndexOf returns -1, Remove(0, 0) leaves the whole name,
                // and the file is rejected.
                string documentExtendName = MyPath.Remove(0, MyPath.LastIndexOf(".") + 1).ToLower(); //获取上传文件的扩展名 
                if (Array.IndexOf(fileExtendName, documentExtendName) == -1) //用Array.indexOf()方法来进行上传文件类型的选择
                {
                    JsHelper2013.Alert(this.ClientScript, this, "升级包格式错误，扩展名应为.zip");//弹出的提示框
                    return;
                }
                else
                {
                    string newFileLocalPath = "";
                    try
                    {

                        string dir = UpgradeConfig.GetNewPackagePhyFolder();
                        if (!System.IO.Directory.Exists(dir))
                        {
                            System.IO.Directory.CreateDirectory(dir);
                        }

                        // GetFileName drops any client-side directory in the posted name, so only
                        // the bare name is joined to the folder.
                        string fileName = System.IO.Path.GetFileName(MyPath);
                        newFileLocalPath = dir + "\\" + fileName;//上传目录加文件名
                        fuFile.PostedFile.SaveAs(newFileLocalPath);//保存文件

                        this.tr_note.Visible = true;
                        lblNote.ForeColor = System.Drawing.Color.Green;
                        // The link passes the saved name as the package query value that
                        // package_install's Page_Load checks.
                        lblNote.Text = "上传成功, <a href='package_install.aspx?package=" + fileName + "'>点此开始安装</a>！";
                    }
                    catch (Exception ex)
                    {
                        this.tr_note.Visible = true;
                        lblNote.ForeColor = System.Drawing.Color.Red;
                        lblNote.Text = "上传失败：" + ex.Message;
                    }
                }
            }
        }
    }
}

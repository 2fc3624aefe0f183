/*
 * Serves an article's attachment to the browser, taking the article ID from the query string. Once
 * the article is loaded, an attachment stored as an absolute http or https address is counted and
 * then redirected to. Any other attachment is mapped to a file on the server, counted and streamed
 * back as a download. A missing parameter, record or attachment ends the response with a message,
 * and a missing file shows an alert instead.
 */
using System;
using System.IO;
using System.Text;
using PRINENOR.Modules.Portal.Core.Business.CM;
using PRINENOR.Modules.Portal.Core.Models.CM;
using PRINENOR.Utils;
using JsHelper = Dalrora.UPMS.Components.Utils.JsHelper;

namespace PRINENOR.Modules.Portal.TemplateBase.Pages
{
    public class Article_Attachment_Download : BasePage
    {
        protected ArticleInfo articleInfo = new ArticleInfo();
        private Article article = new Article();
        private int articleID;

        protected void Page_Load(object sender, EventArgs e)
        {
            // A value of -1 is treated as a missing or invalid ID, and Response.End stops the
            // request so nothing below runs.
            articleID = context.GetIntFromQueryString("articleID");
            if (articleID == -1)
            {
                Response.Write("参数[articleID]的值无效！");
                Response.End();
            }
            if (!Page.IsPostBack)
            {
                articleInfo = article.GetEntity(articleID);
                if (articleInfo == null || articleInfo.Article_ID == 0)
                {
                    Response.Write("该记录不存在或已经删除！");
                    Response.End();
                }
                string filePath = string.Empty;
                if (string.IsNullOrEmpty(articleInfo.Attachment))
                {
                    Response.Write("附件不存在！");
                    Response.End();
                }
                if (articleInfo.Attachment.ToLower().StartsWith("http://") || articleInfo.Attachment.ToLower().StartsWith("https://"))
                {
                    article.UpdateAttachmentDownloadCnt(articleID);
                    Response.Redirect(articleInfo.Attachment);
                }
                else
                {
                    // Anything that is not an absolute URL is treated as a path relative to the
                    // site and mapped to a physical file.
                    filePath = Server.MapPath(articleInfo.Attachment);

                    if (System.IO.File.Exists(filePath))
                    {
                        article.UpdateAttachmentDownloadCnt(articleID);
                        // The name after the last slash becomes the download name. For example,
                        // "/upload/2/report.pdf" has its last '/' at index 9, so Remove(0, 10)
                        // leaves "report.pdf"; with no slash, LastIndexOf gives -1 and the whole
                        // string is kept.
                        string fileName = articleInfo.Attachment.Remove(0, articleInfo.Attachment.LastIndexOf("/") + 1);
                        // Clearing drops any page output already buffered, so the body holds only
                        // the file bytes.
                        Response.Clear();
                        Response.ContentType = "application/octet-stream";
                        Response.ContentEncoding = Encoding.UTF8;
                        // UrlPathEncode escapes spaces and non-ASCII characters in the name for
                        // the header.
                        Response.AppendHeader("Content-Disposition", "attachment;filename=" + Server.UrlPathEncode(fileName));
                        FileStream fs = File.OpenRead(filePath);
                        byte[] fsByte = new byte[fs.Length];
                        fs.Read(fsByte, 0, (int)fs.Length);
                        fs.Close();
                        Response.BinaryWrite(fsByte);
                        Response.End();
                    }
                    else
                    {
                        JsHelper.Alert_Back("附件不存在！");
                    }
                }
            }
        }
    }
}

using System.Web;
using PRINENOR.Utils;

namespace PRINENOR.Modules.Portal.Core.Helpers
{
    /// <summary>
    /// 文章助手
    /// </summary>
    public class ArticleHelper
    {
        /// <summary>
        /// 文章标题格式化
        /// </summary>
        /// <param name="articleID"></param>
        /// <param name="title"></param>
        /// <param name="maxLength"></param>
        /// <param name="isHighlight"></param>
        /// <param name="detailPage"></param>
        /// <param name="titleLinkURL"></param>
        /// <param name="target"></param>
        /// <returns></returns>
        public static string ArticleTitle_Format(string articleID, string title, int maxLength, string isHighlight, string detailPage, string titleLinkURL, string target)
        {
            // Builds a complete anchor tag. The title is shortened first and then HTML-encoded, so
            // the cut is measured on the plain text and never splits an entity such as &amp;.
            string formatedTitle = title;

            string url = detailPage + "?articleID=" + articleID;

            string _target = target;

            //截取长度
            formatedTitle = StringHelper.CutString(formatedTitle, maxLength);
            // Encoding must happen before the span is added. If it happened after, the highlight
            // markup itself would be escaped into visible text.
            formatedTitle = HttpUtility.HtmlEncode(formatedTitle);

            // Only the exact string "1" turns on highlighting. Any other value, including null,
            // "true" or "Y", leaves the title plain.
            if (isHighlight == "1")
            {
                formatedTitle = "<span class=\"highlight\">" + formatedTitle + "</span>";
            }

            // A non-empty external link replaces the detail-page URL and forces the link to open
            // in a new window, which overrides the target passed in.
            if (!string.IsNullOrEmpty(titleLinkURL))
            {
                url = titleLinkURL;
                _target = "_blank";
            }

            // The URL and target are encoded to keep quotes in them from breaking out of the
            // single-quoted attributes. The title is not encoded again here, since it was already
            // encoded above.
            return "<a href='" + HttpUtility.HtmlEncode(url) + "' target='" + HttpUtility.HtmlEncode(_target) + "'>" + formatedTitle + "</a>";
        }


        /// <summary>
        /// 文章标题格式化
        /// </summary>
        /// <param name="title"></param>
        /// <param name="maxLength"></param>
        /// <param name="isHighlight"></param>
        /// <returns></returns>
        public static string ArticleTitle_Format(string title, int maxLength, string isHighlight)
        {
            string formatedTitle = title;

            //截取长度
            formatedTitle = StringHelper.CutString(formatedTitle, maxLength);
            formatedTitle = HttpUtility.HtmlEncode(formatedTitle);

            if (isHighlight == "1")
            {
                formatedTitle = "<span class=\"highlight\">" + formatedTitle + "</span>";
            }

            return formatedTitle;
        }


        /// <summary>
        /// 文章标题链接
        /// </summary>
        /// <param name="articleID"></param>
        /// <param name="detailPage"></param>
        /// <param name="titleLinkURL"></param>
        /// <returns></returns>
        public static string GetArticleTitleLink(string articleID, string detailPage, string titleLinkURL)
        {
            // With an empty articleID the result still carries the query key, for example
            // "detail.aspx?articleID=". A non-empty titleLinkURL replaces this URL entirely.
            string url = detailPage + "?articleID=" + articleID;

            if (!string.IsNullOrEmpty(titleLinkURL))
            {
                url = titleLinkURL;
            }

            return url;
        }
    }
}

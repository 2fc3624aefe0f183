/*
 * Formats article titles for HTML pages and works out where a title should link. The link goes to
 * a detail page with the article id in the query string, unless the article has its own link,
 * which then replaces it. The formatting methods shorten the title, HTML-encode it and optionally
 * wrap it in a highlight span.
 */
#region using

using System;
using System.Web;

using PRINENOR.Modules.Shop.Core.Enums;
#endregion


namespace PRINENOR.Modules.Shop.Core.Helpers
{
    public class ArticleHelper
    {
        #region 文章链接地址

        /// <summary>
        /// 文章标题 HTML格式化(将文章标题格式化为带连接的超链接）
        /// </summary>
        /// <param name="title">文章标题</param>
        /// <returns></returns>
        public static string ArticleTitle_Format(string articleID, string title,int maxLength,string isHighlight,string detailPage,string titleLinkURL,string target)
        {
            string titleContent = title;
            string linkURL = detailPage + "?articleID=" + articleID;
            string linkTarget = target;

            // Shortening happens before encoding, so maxLength applies to the raw title and an
            // entity added by encoding is never cut in half.
            titleContent = PRINENOR.Utils.StringHelper.CutString(titleContent,maxLength);
            titleContent = HttpUtility.HtmlEncode(titleContent);

            // Only the exact string "1" turns on the highlight. The span is added after encoding
            // so its own markup survives.
            if (isHighlight == "1")
            {
                titleContent = "<span class=\"highlight\">" + titleContent + "</span>";
            }

            // An article's own link wins over the detail page and always opens in a new window,
            // whatever target was passed in.
            if (!String.IsNullOrEmpty(titleLinkURL))
            {
                linkURL = titleLinkURL;
                linkTarget = "_blank";
            }

            // The link and the target are each HTML-encoded for their attribute values. The title
            // is already encoded and goes in as is.
            return "<a href='" + HttpUtility.HtmlEncode(linkURL) + "' target='" + HttpUtility.HtmlEncode(linkTarget) + "'>" + titleContent + "</a>";

        }

        /// <summary>
        /// When highlighted, the span wraps the truncated, encoded title.
        /// </summary>
        public static string ArticleTitle_Format(string title, int maxLength, string isHighlight)
        {
            string titleContent = title;

            titleContent = PRINENOR.Utils.StringHelper.CutString(titleContent, maxLength);
            titleContent = HttpUtility.HtmlEncode(titleContent);

            if (isHighlight == "1")
            {
                titleContent = "<span class=\"highlight\">" + titleContent + "</span>";
            }

            return titleContent;
        }


        /// <summary>
        /// 获取文章的链接地址
        /// </summary>
        /// <param name="articleID"></param>
        /// <param name="detailPage"></param>
        /// <param name="titleLinkURL"></param>
        /// <returns></returns>
        public static string GetArticleTitleLink(string articleID, string detailPage, string titleLinkURL)
        {
            // Follows the same link rule as ArticleTitle_Format, without a target. For example
            // articleID "12", detailPage "Detail.aspx" and no own link give
            // "Detail.aspx?articleID=12".
            string linkURL = detailPage + "?articleID=" + articleID;
            if (!String.IsNullOrEmpty(titleLinkURL))
            {
                linkURL = titleLinkURL;
            }

            return linkURL;
        }
        #endregion

    }
}

/*
 * Builds pager HTML whose page links call the client-side doCallBack function instead of
 * navigating. ShowPageNavigation computes the page count and clamps the current page, then hands
 * off to Render. Creator also calls Render, passing its own link builder. Render picks the window
 * of page numbers and adds the first, previous, next and last links plus the record count text.
 */
using System;
using System.Text;

namespace PRINENOR.Controls.Pager
{
    /// <summary>
    /// 分页条样式
    /// </summary>
    public enum Stlye
    {
        /// <summary>
        /// 默认样式
        /// </summary>
        Default = 0
    }

    /// <summary>
    /// 无刷新分页条：页码链接调用页面基类注册的客户端函数doCallBack("PageTo|参数|页码")
    /// </summary>
    public class AjaxCreator
    {
        /// <summary>
        /// 默认样式的分页条
        /// </summary>
        public AjaxCreator() : this(Stlye.Default)
        {
        }

        /// <summary>
        /// 指定样式的分页条（仅有默认样式）
        /// </summary>
        public AjaxCreator(Stlye pagerStyle)
        {
        }

        /// <summary>
        /// 生成分页条HTML
        /// </summary>
        /// <param name="currPage">当前页码（从1开始）</param>
        /// <param name="rdCnt">总记录数</param>
        /// <param name="pageSize">每页记录数</param>
        /// <param name="maxPages">最多显示的页码链接数</param>
        /// <param name="pageName">回调的自定义参数（置于“PageTo|”与页码之间）</param>
        /// <param name="pageCount">总页数</param>
        public string ShowPageNavigation(int currPage, int rdCnt, int pageSize, int maxPages, string pageName, out int pageCount)
        {
            // This is ceiling division: 45 records at 10 per page gives (45+9)/10 = 5 pages. A
            // page size of 0 or less gives 0 pages, and Render then outputs nothing.
            pageCount = pageSize > 0 ? (rdCnt + pageSize - 1) / pageSize : 0;
            // The current page is clamped into 1..pageCount, with 1 as the floor when pageCount is
            // 0.
            return Render(Math.Max(1, Math.Min(currPage, pageCount)), pageCount, rdCnt, maxPages,
                page => "<a href=\"javascript:void(0);\" onclick=\"doCallBack('PageTo|" + pageName + "|" + page + "');\">");
        }

        /// <summary>
        /// 生成分页条HTML（首页、上一页、页码窗口、下一页、末页及记录数），链接的起始标签由openLink按页码给出
        /// </summary>
        internal static string Render(int currPage, int pageCount, int rdCnt, int maxPages, Func<int, string> openLink)
        {
            // A single page or no pages needs no pager, so an empty string comes back.
            if (pageCount <= 1)
            {
                return string.Empty;
            }
            // With maxPages at 0 or below, the loop range would be empty and no page numbers would
            // show, so at least one is forced.
            maxPages = Math.Max(1, maxPages);
            // The window is centred on the current page, then shifted back at the end. With 20
            // pages, maxPages 10 and current page 19: first is 14, last is clamped to 20, and
            // first is recomputed to 11, so ten numbers still show.
            int first = Math.Max(1, currPage - maxPages / 2);
            int last = Math.Min(pageCount, first + maxPages - 1);
            first = Math.Max(1, last - maxPages + 1);

            StringBuilder sb = new StringBuilder("<div class='pager'>");
            if (currPage > 1)
            {
                sb.Append(openLink(1)).Append("首页</a> ").Append(openLink(currPage - 1)).Append("上一页</a> ");
            }
            for (int i = first; i <= last; i++)
            {
                // The current page is rendered as a plain span, not a link.
                sb.Append(i == currPage ? "<span class='current'>" + i + "</span> " : openLink(i) + i + "</a> ");
            }
            if (currPage < pageCount)
            {
                sb.Append(openLink(currPage + 1)).Append("下一页</a> ").Append(openLink(pageCount)).Append("末页</a> ");
            }
            sb.Append("共" + rdCnt + "条记录，" + pageCount + "页</div>");
            return sb.ToString();
        }
    }
}

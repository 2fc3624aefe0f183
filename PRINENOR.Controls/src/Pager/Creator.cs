/*
 * Builds a pager whose links reload the page with a Page query parameter. The layout is reused
 * from AjaxCreator.Render.
 */
using System;

namespace PRINENOR.Controls.Pager
{
    /// <summary>
    /// 分页条：页码链接指向 pageName + "Page=页码"
    /// </summary>
    public class Creator
    {
        /// <summary>
        /// 取总记录数（小于0按0计）
        /// </summary>
        public int GetRdCnt(int rdCnt)
        {
            return Math.Max(0, rdCnt);
        }

        /// <summary>
        /// 生成分页条HTML（当前页码超出范围时修正为有效页码）
        /// </summary>
        /// <param name="currPage">当前页码（从1开始）</param>
        /// <param name="rdCnt">总记录数</param>
        /// <param name="pageSize">每页记录数</param>
        /// <param name="maxPages">最多显示的页码链接数</param>
        /// <param name="pageName">页面地址（含已有的查询参数）</param>
        /// <param name="urlSuffix">附加在链接末尾的内容（如锚点）</param>
        public string ShowPageNavigation(ref int currPage, int rdCnt, int pageSize, int maxPages, string pageName, string urlSuffix)
        {
            int pageCount = pageSize > 0 ? (rdCnt + pageSize - 1) / pageSize : 0;
            // The caller's currPage is corrected in place. With 5 pages, page 0 becomes 1 and page
            // 99 becomes 5; with no records it becomes 1.
            currPage = Math.Max(1, Math.Min(currPage, Math.Max(1, pageCount)));

            string url = pageName ?? "";
            if (!url.EndsWith("?") && !url.EndsWith("&"))
            {
                // Adds "?" or "&" as needed, so "list.aspx" becomes "list.aspx?Page=3" and
                // "list.aspx?id=2" becomes "list.aspx?id=2&Page=3". The urlSuffix follows the page
                // number.
                url += url.Contains("?") ? "&" : "?";
            }
            return AjaxCreator.Render(currPage, pageCount, rdCnt, maxPages, page => "<a href=\"" + url + "Page=" + page + urlSuffix + "\">");
        }
    }
}

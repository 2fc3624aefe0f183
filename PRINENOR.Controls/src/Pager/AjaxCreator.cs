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
        private Stlye _Style;

        public AjaxCreator() : this(Stlye.Default)
        {
        }

        public AjaxCreator(Stlye pagerStyle)
        {
            _Style = pagerStyle;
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
            pageCount = pageSize > 0 ? (rdCnt + pageSize - 1) / pageSize : 0;
            if (pageCount <= 1)
            {
                return string.Empty;
            }
            currPage = Math.Max(1, Math.Min(currPage, pageCount));

            int first = Math.Max(1, currPage - maxPages / 2);
            int last = Math.Min(pageCount, first + maxPages - 1);
            first = Math.Max(1, last - maxPages + 1);

            StringBuilder sb = new StringBuilder("<div class='pager'>");
            if (currPage > 1)
            {
                sb.Append(Link(pageName, 1, "首页")).Append(Link(pageName, currPage - 1, "上一页"));
            }
            for (int i = first; i <= last; i++)
            {
                sb.Append(i == currPage ? "<span class='current'>" + i + "</span> " : Link(pageName, i, i.ToString()));
            }
            if (currPage < pageCount)
            {
                sb.Append(Link(pageName, currPage + 1, "下一页")).Append(Link(pageName, pageCount, "末页"));
            }
            sb.Append("共" + rdCnt + "条记录，" + pageCount + "页</div>");
            return sb.ToString();
        }

        private static string Link(string pageName, int page, string text)
        {
            return "<a href=\"javascript:void(0);\" onclick=\"doCallBack('PageTo|" + pageName + "|" + page + "');\">" + text + "</a> ";
        }
    }
}

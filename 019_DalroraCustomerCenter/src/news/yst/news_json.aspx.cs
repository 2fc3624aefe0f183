/*
 * Serves a news list that other origins may read. On each load it builds a one-row in-memory table
 * holding an ID, a title and a date, and binds it to a Repeater whose markup renders the response.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;

namespace Dalrora.CustomerCenter.news.yst
{
    public class news_json : System.Web.UI.Page
    {
        protected Repeater myRepeater;

        protected void Page_Load(object sender, EventArgs e)
        {
            //设置允许跨域请求
            Response.AddHeader("Access-Control-Allow-Origin", "*");

            //创建表结构
            DataTable tb_news = new DataTable();

            tb_news.Columns.Add(new DataColumn("ArticleID"));
            tb_news.Columns.Add(new DataColumn("Title"));
            tb_news.Columns.Add(new DataColumn("AddDate"));

            DataRow dr = null;
            dr = tb_news.NewRow();
            dr["ArticleID"] = 1;
            dr["Title"] = "鹰双会员通v5.5单店旗舰版即将发布，敬请期待~";
            // The table is rebuilt on every load, so AddDate is always the time of the current
            // request.
            dr["AddDate"] = DateTime.Now;
            tb_news.Rows.Add(dr);

            myRepeater.DataSource = tb_news;
            myRepeater.DataBind();
        }
    }
}

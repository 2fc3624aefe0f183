/*
 * Feeds a searchable drop-down with express companies as an HTML table. Page_Load reads keywords,
 * turns a missing value into an empty string, filters it and calls LoadData. LoadData lists
 * running companies, optionally narrowed by name, ordered by company code. The response is
 * count|html|, meaning the row count, a bar, the table markup and a closing bar. If LoadData
 * throws, the response is error.
 */
using System;
using System.Data;
using System.Data.Sql;
using System.Data.SqlClient;
using System.Web;
using System.Web.UI;
using PRINENOR.Utils;
using PRINENOR.BizComponents.SystemBasic.Entities.Enums;
using PRINENOR.BizComponents.SystemBasic.DataInterface;

namespace PRINENOR.BizComponents.SystemBasic.WebDataSrc.smartdropdownlist_datasrc
{
    public class get_expresscompanies : PRINENOR.FX.WebBase.BasePage
    {
        protected System.Web.UI.HtmlControls.HtmlForm form1;

        protected void Page_Load(object sender, EventArgs e)
        {
            string keywords = this.Request.QueryString["keywords"];
            string result = string.Empty;

            // A missing keywords value becomes "" before filtering, so it counts as no keyword.
            keywords = keywords == null ? "" : keywords;
            keywords = SecurityHelper.FiltrateSqlInjectionCharacters(keywords);

            try
            {
                result = this.LoadData(keywords);
            }
            catch (Exception)
            {
                this.Response.Write("error");
                this.Response.End();
            }

            this.Response.Write(result);
            this.Response.End();
        }

        #region 私有方法
        /// <summary>
        /// 加载数据
        /// </summary>
        /// <param name="keywords">关键字</param>
        private string LoadData(string keywords)
        {
            // Only companies whose Status equals the numeric value of DictDataStatus.Running are
            // listed, with or without a keyword.
            string filter = "Status='" + ((int)CommonEntities.Enums.DictDataStatus.Running).ToString("d")  + "'";

            if (!string.IsNullOrEmpty(keywords))
            {
                // A keyword adds a substring match on the company name on top of the status rule.
                filter += " AND Company_Name LIKE '%" + keywords + "%'";
            }

            DataTable dt = ExpressCompanies.GetDataList(filter, "Company_Code ASC");

            int cnt = dt.Rows.Count;

            string html = "";

            if (dt.Rows.Count > 0)
            {
                html += "<table class='listTable' width='100%' border='0' cellspacing='0' celpadding='3'>";
                html += "<thead>";

                html += "<td width='60'>公司代码</td>";
                html += "<td>公司名称</td>";

                html += "</thead>";

                for (int i = 0; i < dt.Rows.Count; i++)
                {
                    DataRow dr = dt.Rows[i];

                    string no = dr["Company_Code"].ToString();
                    string name = dr["Company_Name"].ToString();

                    // Each row gets the client-side drop-down's mouse handlers. The first cell
                    // holds the company code and the second holds the name.
                    html += "<tr onmouseover='JTongSmartDropDownList_DataItem_MouseOverHandler(this);' onmouseout='JTongSmartDropDownList_DataItem_MouseOutHandler(this);' onmousedown='JTongSmartDropDownList_DataItem_MouseDownHandler(this);' >";

                    html += "<td>";
                    html += no;
                    html += "</td>";

                    html += "<td>";
                    html += name;
                    html += "</td>";

                    html += "</tr>";
                }

                html += "</table>";
            }
            // Example: three companies give "3|<table ...>...</table>|", and no match gives "0||".
            html = cnt + "|" + html + "|";

            return html;
        }
        #endregion
    }
}

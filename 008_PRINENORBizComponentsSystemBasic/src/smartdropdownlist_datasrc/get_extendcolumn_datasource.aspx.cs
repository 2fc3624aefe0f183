/*
 * Feeds a drop-down for an extended column with the current shop's employees, rendered as an HTML
 * table. Page_Load reads keywords, turns a missing value into an empty string, filters it and
 * calls LoadData. LoadData builds a filter, queries employees ordered by code and renders a
 * code-and-name table. The response is count|html| (row count, bar, markup, bar), or error if
 * LoadData throws.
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
    public class get_extendcolumn_datasource : PRINENOR.FX.WebBase.BasePage_Admin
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
            string filter;

            // Columns are written with the e. prefix, so this filter text only works in a query
            // where e names the employee table. With no keyword, only working, visible employees
            // of the shop other than 0000 are listed.
            filter = "e.Shop_Code='" + base.ShopCode + "' AND e.Status='" + ((int)EmployeeStatus.Work).ToString("d") + "' AND e.Is_Show='1' AND e.Employee_Code<>'0000'";

            if (!string.IsNullOrEmpty(keywords))
            {
                // A keyword replaces the whole filter: only the shop and the name match remain, so
                // status and visibility no longer restrict the list. Employee_Name is left without
                // the e. prefix.
                filter = "e.Shop_Code='" + base.ShopCode + "' AND [Employee_Name] LIKE '%" + keywords + "%'";
            }

            DataTable dt = Employee.GetDataList(filter, "Employee_Code ASC");

            int cnt = dt.Rows.Count;

            string html = "";

            if (dt.Rows.Count > 0)
            {
                html += "<table class='listTable' width='100%' border='0' cellspacing='0' celpadding='3'>";
                html += "<thead>";

                html += "<td width='50'>编号</td>";
                html += "<td>姓名</td>";

                html += "</thead>";

                for (int i = 0; i < dt.Rows.Count; i++)
                {
                    DataRow dr = dt.Rows[i];

                    string employeeCode = dr["Employee_Code"].ToString();
                    string employeeName = dr["Employee_Name"].ToString();

                    // Each row gets the client-side drop-down's mouse handlers. The first cell
                    // holds the code and the second holds the name.
                    html += "<tr onmouseover='JTongSmartDropDownList_DataItem_MouseOverHandler(this);' onmouseout='JTongSmartDropDownList_DataItem_MouseOutHandler(this);' onmousedown='JTongSmartDropDownList_DataItem_MouseDownHandler(this);' >";

                    html += "<td>";
                    html += employeeCode;
                    html += "</td>";

                    html += "<td>";
                    html += employeeName;
                    html += "</td>";

                    html += "</tr>";
                }

                html += "</table>";
            }
            // Example: one match gives "1|<table ...>...</table>|", and no match gives "0||".
            html = cnt + "|" + html + "|";

            return html;
        }
        #endregion
    }
}

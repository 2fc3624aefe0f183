/*
 * Runs SQL typed into a text box against the core database. The radio list picks the mode: value
 * "1" runs a query and binds its first result table to the grid, and value "2" runs a non-query
 * and reports the affected row count. The export panel is shown only after a query succeeds.
 * Export runs the text box's SQL again instead of reusing the grid's data.
 */
using System;
using System.Collections.Generic;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Data;
using PRINENOR.FX.Maintenance.WebBase;

namespace PRINENOR.FX.Maintenance
{
    public class sqlcmd_execute :BasePage_Admin
    {
        protected HtmlForm Form1;
        protected TextBox txtSqlcmdText;
        protected RadioButtonList rblActType;
        protected Button btnSubmit;
        protected Label lblNote;
        protected GridView gvMain;
        protected HtmlGenericControl divExport;
        protected Button btnExport;
        protected Label lblActResult;

        protected void Page_Load(object sender, EventArgs e)
        {
            // No result exists on first load, so the export panel starts hidden; on postbacks it
            // keeps whatever the handlers last set.
            if (!this.Page.IsPostBack)
            {
                divExport.Visible = false;
            }
        }

        protected void btnSubmit_Click(object sender, EventArgs e)
        {
            string sqlText = txtSqlcmdText.Text.Trim();
            string actType = rblActType.SelectedValue;
            lblActResult.Text = "";

            try
            {
                // Green is set first; the catch turns the label red if the command throws.
                lblActResult.ForeColor = System.Drawing.Color.Green;

                if (actType == "1")
                {
                    // Only Tables[0] is used, so a batch that returns several result sets shows
                    // just the first.
                    DataTable dt = PRINENOR.FX.Core.Business.DBUtils.ExecuteDataSet(sqlText).Tables[0];
                    gvMain.DataSource = dt;
                    gvMain.DataBind();
                    gvMain.Visible = true;
                    divExport.Visible = true;
                }
                else if (actType == "2")
                {
                    gvMain.Visible = false;
                    int I = PRINENOR.FX.Core.Business.DBUtils.ExecuteNonQuery(sqlText);
                    lblActResult.Text = "命令执行完毕，受影响的行数为：" + I.ToString();
                    // Hiding export after a non-query keeps it from offering the export of a
                    // statement that returns no table.
                    divExport.Visible = false;
                }
            }
            catch (Exception ex)
            {
                gvMain.Visible = false;
                lblActResult.Text = "命令执行时发生异常：" + ex.Message;
                lblActResult.ForeColor = System.Drawing.Color.Red;
            }
        }

        protected void btnExport_Click(object sender, EventArgs e)
        {
            string sqlText = txtSqlcmdText.Text.Trim();
            try
            {
                DataTable dt = PRINENOR.FX.Core.Business.DBUtils.ExecuteDataSet(sqlText).Tables[0];
                List<DataTable> dtList = new List<DataTable>();
                dtList.Add(dt);
                PRINENOR.Utils.ExcelHelper.ExportToExcel_AspNet(dt.TableName, dtList, 
                    string.Empty);
            }
            catch (Exception ex) when (!(ex is System.Threading.ThreadAbortException))
            {
                // The filter above lets ThreadAbortException through, which Response.End raises,
                // so ending the response after an export is not reported as a failure.
                lblActResult.Text = "导出失败：" + ex.Message;
                lblActResult.ForeColor = System.Drawing.Color.Red;
            }
        }
    }
}

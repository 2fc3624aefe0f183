/*
 * Turns the keywords query value into the code CodeChangeHelper.GetPinYinCodeUpper returns and
 * writes that text as the whole response, or writes error if the conversion throws.
 */
using System;
using System.Data.Sql;
using System.Data.SqlClient;
using System.Web;
using System.Web.UI;
using PRINENOR.Utils;

namespace PRINENOR.BizComponents.SystemBasic.WebDataSrc.smartdropdownlist_datasrc
{
    public class get_inputcode : PRINENOR.FX.WebBase.BasePage
    {
        protected System.Web.UI.HtmlControls.HtmlForm form1;

        protected void Page_Load(object sender, EventArgs e)
        {
            // keywords must be present. Trim on a missing value throws before the try, so that
            // case is not turned into error.
            string keywords = this.Request.QueryString["keywords"].Trim();
            string result = string.Empty;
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
            // The result is plain text, not the count|html| format that the table sources return.
            return CodeChangeHelper.GetPinYinCodeUpper(keywords);
        }
        #endregion
    }
}

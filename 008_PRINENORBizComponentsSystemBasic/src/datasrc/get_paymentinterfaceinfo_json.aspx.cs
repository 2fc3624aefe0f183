/*
 * Returns the name and three URLs of one payment interface as a flat JSON object. Page_Load trims
 * the interfaceID query value and passes it to LoadData. LoadData queries the interface list with
 * an equality filter and builds the object from the first matching row. A null table or no match
 * gives an empty body, and an exception while querying or building gives the text error.
 */
using System;
using System.Collections.Generic;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Data;
using PRINENOR.Utils;
using PRINENOR.BizComponents.SystemBasic.DataInterface;

namespace PRINENOR.BizComponents.SystemBasic.WebDataSrc.datasrc
{
    public class get_paymentinterfaceinfo_json : System.Web.UI.Page
    {
        protected HtmlForm form1;

        protected void Page_Load(object sender, EventArgs e)
        {
            // interfaceID must be present. Trim on a missing value throws outside the try.
            string interfaceID = this.Request.QueryString["interfaceID"].Trim();

            string result = string.Empty;
            try
            {
                result = this.LoadData(interfaceID);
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
        private string LoadData(string interfaceID)
        {
            // Single quotes are doubled, so the ID a'b becomes the SQL literal 'a''b'. With RID
            // ASC, the row with the lowest RID is used when several share the ID.
            DataTable dtInterface = PaymentInterface.GetDataList("Interface_ID='" + interfaceID.Replace("'", "''") + "'", "RID ASC");

            if (dtInterface != null && dtInterface.Rows.Count > 0)
            {
                DataRow drInterface = dtInterface.Rows[0];
                // ToString on a DBNull column gives an empty string, so a NULL name or URL comes
                // out as "".
                string interface_Name = drInterface["Interface_Name"].ToString();
                string interface_ConfigPage_URL = drInterface["Interface_ConfigPage_URL"].ToString();
                string interface_OrderPay_URL = drInterface["Interface_OrderPay_URL"].ToString();
                string interface_Refund_URL = drInterface["Interface_Refund_URL"].ToString();

                Dictionary<string, string> dictData = new Dictionary<string, string>();
                // The ID sent back is the trimmed request value, not the stored column.
                dictData.Add("Interface_ID", interfaceID);
                dictData.Add("Interface_Name", interface_Name);
                dictData.Add("Interface_ConfigPage_URL", interface_ConfigPage_URL);
                dictData.Add("Interface_OrderPay_URL", interface_OrderPay_URL);
                dictData.Add("Interface_Refund_URL", interface_Refund_URL);

                List<string> li = new List<string>();

                foreach (string key in dictData.Keys)
                {
                    string value = "";

                    if (!dictData.TryGetValue(key, out value))
                    {
                        throw new Exception("没有找到" + key + "的值！");
                    }

                    string k = "\"" + key + "\"";
                    // URLs go through JavaScriptStringEncode, so quotes and backslashes in them
                    // cannot end the JSON string.
                    string v = "\"" + HttpUtility.JavaScriptStringEncode(value) + "\"";

                    li.Add(k + ":" + v);
                }

                string[] result = li.ToArray();
                // Example:
                // {"Interface_ID":"x","Interface_Name":"n","Interface_ConfigPage_URL":"...",...},
                // with the five keys in the order added above.
                string json = "{" + string.Join(",", result) + "}";

                return json;

            }
            else
            {
                return "";
            }
        }
        #endregion
    }
}

/*
 * Serves one gift record as a flat JSON object. Page_Load trims the itemcode query value and
 * passes it to LoadData. LoadData looks the gift up by code and writes a fixed set of fields into
 * a hand-built JSON string whose values are all quoted strings. If the lookup or serialization
 * throws, the response is the text error. A gift with an empty Item_Code gives an empty body.
 */
using System;
using System.Collections.Generic;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using PRINENOR.Utils;
using PRINENOR.BizComponents.SystemBasic.DataInterface;
using PRINENOR.BizComponents.SystemBasic.Entities.Models;

namespace PRINENOR.BizComponents.SystemBasic.WebDataSrc.datasrc
{
    public class get_giftinfo_json : System.Web.UI.Page
    {
        protected HtmlForm form1;

        protected void Page_Load(object sender, EventArgs e)
        {
            // itemcode must be present. Trim on a missing value throws before the try, so the
            // error text is not written for that case.
            string itemCode = this.Request.QueryString["itemcode"].Trim();

            string result = string.Empty;
            try
            {
                result = this.LoadData(itemCode);
            }
            catch (Exception)
            {
                // Response.End stops the request here, so the empty result is never written after
                // error.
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
        private string LoadData(string itemCode)
        {
            GiftInfo entity = null;
            entity = Gift.GetEntityByCode(itemCode);

            // An empty or null Item_Code counts as not found and returns an empty string rather
            // than JSON. A null entity makes this read throw, so the caller gets error.
            if (string.IsNullOrEmpty(entity.Item_Code))
            {
                return "";
            }

            Dictionary<string, string> dictData = new Dictionary<string, string>();
            dictData.Add("RID", entity.RID.ToString());
            dictData.Add("Item_Type", entity.Item_Type);
            dictData.Add("Item_Code", entity.Item_Code);
            dictData.Add("Item_Name", entity.Item_Name);
            dictData.Add("Input_Code", entity.Input_Code);
            dictData.Add("Unit", entity.Unit);
            // The purchase price uses F2, so 3 becomes "3.00". Cost_Points uses plain ToString,
            // and the date drops its time part.
            dictData.Add("Purchase_Price", entity.Purchase_Price.ToString("F2"));
            dictData.Add("Create_Date", entity.Create_Date.ToString("yyyy-MM-dd"));
            dictData.Add("Operator_Code", entity.Operator_Code);
            dictData.Add("Operator_Name", entity.Operator_Name);
            dictData.Add("Category_Code", entity.Category_Code);
            dictData.Add("Item_Image", entity.Item_Image);
            dictData.Add("Cost_Points", entity.Cost_Points.ToString());
            dictData.Add("Is_Auto_StockManage", entity.Is_Auto_StockManage);
            dictData.Add("Status", entity.Status);
            dictData.Add("Shop_Code", entity.Shop_Code);

            List<string> li = new List<string>();

            foreach (string key in dictData.Keys)
            {
                string value = "";

                if (!dictData.TryGetValue(key, out value))
                {
                    throw new Exception("没有找到" + key + "的值！");
                }

                string k = "\"" + key + "\"";
                // JavaScriptStringEncode keeps quotes, backslashes and control characters in names
                // or image paths from breaking the JSON string.
                string v = "\"" + HttpUtility.JavaScriptStringEncode(value) + "\"";

                li.Add(k + ":" + v);
            }

            string[] result = li.ToArray();
            // Example: RID=4 and Unit=pcs give {"RID":"4","Unit":"pcs"}, with the fields in the
            // order they were added above.
            string json = "{" + string.Join(",", result) + "}";

            return json;
        }
        #endregion
    }
}

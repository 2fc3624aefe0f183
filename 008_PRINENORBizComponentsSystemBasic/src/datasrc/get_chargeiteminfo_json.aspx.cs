/*
 * Serves one charge item as a flat JSON object for a client-side caller. Page_Load filters the
 * itemcode query value with SecurityHelper and passes it to LoadData. LoadData looks the item up
 * and writes a fixed set of its fields into a hand-built JSON string, with every value quoted as a
 * string. If the lookup or serialization throws, the response is the literal text error. An item
 * whose Item_Code is empty gives an empty response body.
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
    public class get_chargeiteminfo_json : System.Web.UI.Page
    {
        protected HtmlForm form1;

        protected void Page_Load(object sender, EventArgs e)
        {
            string itemCode = SecurityHelper.FiltrateSqlInjectionCharacters(this.Request.QueryString["itemcode"]);

            string result = string.Empty;
            // Only LoadData is guarded. On failure the catch writes error, and Response.End stops
            // the request, so the write of result below never runs.
            try
            {
                result = this.LoadData(itemCode);
            }
            catch (Exception)
            {
                this.Response.Write("error");
                this.Response.End();
            }

            // On success, result is either a JSON object or an empty string, and the caller must
            // treat the empty string as not found.
            this.Response.Write(result);
            this.Response.End();
        }

        #region 私有方法
        /// <summary>
        /// 加载数据
        /// </summary>
        private string LoadData(string itemCode)
        {
            ChargeItemInfo entity = null;
            entity = ChargeItem.GetEntityByItemCode(itemCode);

            // An entity whose Item_Code is null or empty counts as not found and yields an empty
            // body. A null entity makes this property read throw instead, so the caller gets
            // error.
            if (string.IsNullOrEmpty(entity.Item_Code))
            {
                return "";
            }

            // Keys must be unique: adding the same key twice throws ArgumentException, and the
            // caller then receives error.
            Dictionary<string, string> dictData = new Dictionary<string, string>();
            dictData.Add("RID", entity.RID.ToString());
            dictData.Add("Item_Type", entity.Item_Type);
            dictData.Add("Item_Code", entity.Item_Code);
            dictData.Add("Item_Name", entity.Item_Name);
            dictData.Add("Input_Code", entity.Input_Code);
            dictData.Add("Unit", entity.Unit);
            // Money and rate fields use F2 with the current culture, so 12.5 becomes "12.50".
            // Counts use plain ToString, and the date keeps only yyyy-MM-dd, dropping the time.
            dictData.Add("Price", entity.Price.ToString("F2"));
            dictData.Add("Purchase_Price", entity.Purchase_Price.ToString("F2"));
            dictData.Add("Create_Date", entity.Create_Date.ToString("yyyy-MM-dd"));
            dictData.Add("Operator_Code", entity.Operator_Code);
            dictData.Add("Operator_Name", entity.Operator_Name);
            dictData.Add("Category_Code", entity.Category_Code);
            dictData.Add("Commision_Type", entity.Commision_Type);
            dictData.Add("Commision_XS", entity.Commision_XS.ToString("F2"));
            dictData.Add("Is_Support_SaleActivity", entity.Is_Support_SaleActivity);
            dictData.Add("Is_SysDefine", entity.Is_SysDefine);
            dictData.Add("Is_Auto_StockManage", entity.Is_Auto_StockManage);
            dictData.Add("Min_Level_Number", entity.Min_Level_Number.ToString());
            dictData.Add("Max_Level_Number", entity.Max_Level_Number.ToString());
            dictData.Add("Is_Spec_Enabled", entity.Is_Spec_Enabled.ToString());
            dictData.Add("Member_Discount", entity.Member_Discount.ToString("F2"));
            dictData.Add("Member_Price", entity.Member_Price.ToString("F2"));
            dictData.Add("Status", entity.Status);
            dictData.Add("Stars", entity.Stars.ToString());
            dictData.Add("Order_Count", entity.Order_Count.ToString());
            dictData.Add("Comment_Count", entity.Comment_Count.ToString());
            dictData.Add("Haoping_Count", entity.Haoping_Count.ToString());
            dictData.Add("Chaping_Count", entity.Chaping_Count.ToString());
            dictData.Add("Share_Count", entity.Share_Count.ToString());
            dictData.Add("Is_Support_Comment", entity.Is_Support_Comment);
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
                // Values go through JavaScriptStringEncode so quotes, backslashes and control
                // characters cannot end the JSON string early. Keys are fixed literals and are not
                // encoded.
                string v = "\"" + HttpUtility.JavaScriptStringEncode(value) + "\"";

                li.Add(k + ":" + v);
            }

            string[] result = li.ToArray();
            // Example: entries RID=7 and Unit=box give {"RID":"7","Unit":"box"}. Every value,
            // numbers and flags included, is a JSON string.
            string json = "{" + string.Join(",", result) + "}";

            return json;

        }
        #endregion
    }
}

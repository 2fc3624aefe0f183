/*
 * Loads every navigation menu item with Status '1' whose Site_Type and Item_Type equal the
 * SiteType and ItemType properties, ordered by Order_Index. The result is bound to rpMain on every
 * load. The list has no TopNum, so all matching items are returned.
 */
using System;
using System.Web.UI.WebControls;
using PRINENOR.Modules.Portal.Core.Business;
using PRINENOR.Modules.Portal.Core.Business.Basic;

namespace PRINENOR.Modules.Portal.TemplateBase.Controls.Library
{
    public class Site_Nav_Items : UserControlBase
    {


        #region 页面参数
        /// <summary>
        /// Both values are compared as quoted text in the query, so they have to match the stored
        /// codes exactly.
        /// </summary>
        public string _SiteType = "2";
        public string _ItemType = "1";
     

        public string SiteType
        {
            get { return _SiteType; }
            set { _SiteType = value; }
        }
        public string ItemType
        {
            get { return _ItemType; }
            set { _ItemType = value; }
        }

        #endregion

        #region 页面方法
        protected void Page_Load(object sender, System.EventArgs e)
        {
            NavMenuItem navMenuItem = new NavMenuItem();
            // Null becomes an empty string and quotes are doubled so each value stays inside its
            // literal. The defaults give "Status='1' AND Site_Type='2' AND Item_Type='1'".
            var dtbData = navMenuItem.GetDataList("Status='1' AND Site_Type='" + (SiteType ?? "").Replace("'", "''") + "' AND Item_Type='" + (ItemType ?? "").Replace("'", "''") + "'", "Order_Index ASC");
           

            // Without rpMain in the markup the items are loaded but not shown.
            Repeater rpMain = this.FindControl("rpMain") as Repeater;
            if (rpMain != null)
            {
                rpMain.DataSource = dtbData;
                rpMain.DataBind();
            }
           

           
        }
        #endregion
    }
}

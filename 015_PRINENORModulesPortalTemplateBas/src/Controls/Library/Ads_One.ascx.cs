/*
 * Looks up the ad zone given by ZoneID and picks the single ad in that zone whose begin and end
 * times cover the current minute, taking the one with the lowest Order_Index. Both results go into
 * protected fields for the markup to render. All of this runs only on the first request, so on a
 * postback zoneInfo and adInfo stay null.
 */
using System;
using System.Data;
using System.Globalization;
using PRINENOR.Modules.Portal.Core.Business;
using PRINENOR.Modules.Portal.Core.Business.CM;

namespace PRINENOR.Modules.Portal.TemplateBase.Controls.Library
{
    public class Ads_One : UserControlBase
    {
        #region 公共成员
        private AdZone adZone = new AdZone();
        private Ad ad = new Ad();
        #endregion

        #region 前台成员
        protected PRINENOR.Modules.Portal.Core.Models.CM.AdZoneInfo zoneInfo;
        protected PRINENOR.Modules.Portal.Core.Models.CM.AdInfo adInfo;
        /// <summary>
        /// Kept as a string but parsed with int.Parse in Page_Load, so a non-numeric value throws a
        /// FormatException there.
        /// </summary>
        private string zoneID = "1";
        private bool showAdName = false;
        #endregion

        #region 页面参数
        public string ZoneID
        {
            get { return zoneID; }
            set { zoneID = value; }
        }

        public bool ShowAdName
        {
            get { return showAdName; }
            set { showAdName = value; }
        }
        #endregion

        #region 页面方法
        protected void Page_Load(object sender, System.EventArgs e)
        {
            if (!this.Page.IsPostBack)
            {
                // The zone is loaded even when no ad turns out to be active, so the markup can
                // still show zone data with no ad.
                zoneInfo = adZone.GetEntity(int.Parse(zoneID));

                int topCount = 1;
                // The invariant culture keeps the digits and separators fixed whatever the
                // server's culture settings are, so the text placed into the time conditions
                // always has the same shape.
                string nowDateTime = DateTime.Now.ToString("yyyy-MM-dd HH:mm", CultureInfo.InvariantCulture); // 取格式为2010-01-02 12:34
                string where = "Zone_ID=" + int.Parse(ZoneID)
                    + " AND (Ad_BeginTime<= '" + nowDateTime + "')"
                    + " AND (Ad_EndTime>='" + nowDateTime + "')"; 
                // A top count of 1 with Order_Index ascending leaves at most the first-ranked
                // active ad.
                DataTable dtbData = ad.GetTopXDataList(topCount, where, "Order_Index ASC");
                // When no ad is active the table is null or empty, adInfo stays null, and the
                // markup has to allow for that.
                if (dtbData != null && dtbData.Rows.Count > 0)
                {
                    DataRow dr = dtbData.Rows[0];
                    adInfo = ad.ConvertDataRowToEntity(dr);
                }
            }
        }
        #endregion
    }
}

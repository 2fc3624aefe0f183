/*
 * Selects up to TopNum ads from the zone named by ZoneID whose begin/end window covers the current
 * minute, lowest Order_Index first. It binds them to a Repeater called rpMain if the markup has
 * one. It also exposes the raw table and the row count for the markup. The query runs only on the
 * first request; on postbacks zoneInfo, dtbAdData and adCount keep their defaults.
 */
using System;
using System.Globalization;
using System.Web.UI.WebControls;
using PRINENOR.Modules.Portal.Core.Business;
using PRINENOR.Modules.Portal.Core.Business.CM;
using System.Data;
using PRINENOR.BizComponents.Member.Entities.Models;
using PRINENOR.Utils;
using PRINENOR.BizComponents.Biz.Entities.Models;

namespace PRINENOR.Modules.Portal.TemplateBase.Controls.Library
{
    public class Ads_TopX_List : UserControlBase
    {
        #region 公共成员
        private AdZone adZone = new AdZone();
        private Ad ad = new Ad();
        #endregion

        #region 前台成员
        protected PRINENOR.Modules.Portal.Core.Models.CM.AdZoneInfo zoneInfo;
        protected int adCount = 0;
        private string zoneID = "1";
        /// <summary>
        /// Holds the query result as returned, which can be null or empty; it is set even when
        /// nothing is bound.
        /// </summary>
        protected DataTable dtbAdData; 
        #endregion

        #region 页面参数
        public string ZoneID
        {
            get { return zoneID; }
            set { zoneID = value; }
        }

        /// <summary>
        /// 抽取最新记录的条数
        /// </summary>
        public int TopNum { get => _TopNum; set => _TopNum = value; }

        /// <summary>
        /// Public field that backs TopNum; the default of 10 fetches at most ten ads.
        /// </summary>
        public int _TopNum = 10;
        #endregion

        #region 页面方法
        protected void Page_Load(object sender, System.EventArgs e)
        {
            if (!this.Page.IsPostBack)
            {
                zoneInfo = adZone.GetEntity(int.Parse(zoneID));

              
                // Formatted to the minute with the invariant culture, so the comparison text looks
                // the same on any server culture.
                string nowDateTime = DateTime.Now.ToString("yyyy-MM-dd HH:mm", CultureInfo.InvariantCulture); // 取格式为2010-01-02 12:34
                string where = "Zone_ID=" + int.Parse(ZoneID)
                    + " AND (Ad_BeginTime<= '" + nowDateTime + "')"
                    + " AND (Ad_EndTime>='" + nowDateTime + "')";

                // The same time window as the single-ad control, but the row limit comes from
                // TopNum instead of a fixed 1.
                DataTable dtbData = ad.GetTopXDataList(this.TopNum, where, "Order_Index ASC");
                dtbAdData = dtbData;
                // For a null or empty result the repeater is not bound and adCount stays 0.
                if (dtbData != null && dtbData.Rows.Count > 0)
                {
                    // Looking the repeater up by id lets the same code-behind serve markup that
                    // has no rpMain; in that case only the fields are filled.
                    Repeater rpMain = this.FindControl("rpMain") as Repeater;
                    if (rpMain != null)
                    {
                        rpMain.DataSource = dtbData;
                        rpMain.DataBind();
                    }
                    // Equals the number of rows returned, so it is never more than TopNum.
                    adCount = dtbData.Rows.Count;
                }
            }
        }
        #endregion
    }
}

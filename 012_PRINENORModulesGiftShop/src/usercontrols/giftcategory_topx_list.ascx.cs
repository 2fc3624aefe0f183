/*
 * Lists open gift categories in a repeater. Page_Load builds a status filter and calls
 * GiftCategory.GetDataList with 1, TopNum, the filter and OrderBy. It then binds the result to
 * whatever Repeater with ID rpMain it can find. The settings can be changed through the properties
 * before Page_Load runs.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using PRINENOR.BizComponents.CommonEntities.Enums;
using PRINENOR.Modules.Membershop.Core.Business.Basic;

namespace PRINENOR.Modules.GiftShop.usercontrols
{
    public partial class giftcategory_topx_list : System.Web.UI.UserControl
    {
        //名称最大长度
        public int _MaxLength = 18;
        //显示前n条
        public int _TopNum = 10;
        //详细页面
        public string _DetailPage = "gift_list.aspx";
        //弹出方式
        public string _Target = "_self";
        //排序
        public string _OrderBy = "Category_Code ASC";


        public int MaxLength
        {
            get { return _MaxLength; }
            set { _MaxLength = value; }
        }

        public int TopNum
        {
            get { return _TopNum; }
            set { _TopNum = value; }
        }

        public string DetailPage
        {
            get { return _DetailPage; }
            set { _DetailPage = value; }
        }

        public string Target
        {
            get { return _Target; }
            set { _Target = value; }
        }

        public string OrderBy
        {
            get { return _OrderBy; }
            set { _OrderBy = value; }
        }

        protected void Page_Load(object sender, EventArgs e)
        {

            // ToString("d") gives the enum's numeric value, so the filter reads Status='<number>'
            // rather than the enum name.
            var whereClause = "Status='" + DictDataStatus.Open.ToString("d") + "'"; ;
            var orderBy = OrderBy;
            var bll = new GiftCategory();
            var dt = bll.GetDataList(1, TopNum, whereClause, orderBy);


            // The as cast leaves rpMain null if no control with that ID exists or it is not a
            // Repeater, and then nothing is bound.
            var rpMain = this.FindControl("rpMain") as Repeater;
            if (rpMain != null)
            {
                rpMain.DataSource = dt;
                rpMain.DataBind();
            }
        }

    }
}

/*
 * Lists up to TopNum teacher categories, ordered by OrderBy, and binds them to rpMain when it is
 * present. No filter is applied, and the query runs on every load. MaxLength, DetailPage and
 * Target are only stored for the markup, which uses them when it renders each category link.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using PRINENOR.Modules.Portal.Core.Business;
using PRINENOR.Modules.Portal.Core.Business.CM;
using PRINENOR.Utils;

namespace PRINENOR.Modules.Portal.TemplateBase.Controls.Library
{
    public class TeacherCategory_TopX_List : UserControlBase
    {
        #region 参数定义
        public int _MaxLength = 18; // 格式化字符串的最大长度
        public int _TopNum = 10; // 抽取最新记录的条数
        public string _DetailPage = "teacher_list.aspx"; // 详细页面的相对路径
        public string _Target = "_blank"; // 详细页面打开方式
        /// <summary>
        /// The default orders by Order_Index and breaks ties by Category_ID, which gives equal
        /// Order_Index values a fixed order.
        /// </summary>
        public string _OrderBy = "Order_Index ASC,Category_ID ASC";
       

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
        #endregion

        #region 页面方法
        protected void Page_Load(object sender, EventArgs e)
        {
            // "1>0" holds for every row. This control has no filter property, so only TopNum
            // limits the list.
            string where = "1>0"; // 第一个查询条件后后面加上“and”
            string orderBy = OrderBy;

     
            TeacherCategory teacherCategory=new TeacherCategory();
            // The OrderBy property sets the sort and TopNum the row limit.
            DataTable dtbData = teacherCategory.GetTopXDataList(TopNum, where, OrderBy);

            // Without rpMain in the markup the query result is not shown.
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

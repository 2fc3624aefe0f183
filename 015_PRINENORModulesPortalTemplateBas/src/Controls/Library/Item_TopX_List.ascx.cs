/*
 * Picks the item list control at run time from PortalConfig.BizConfigInfo.Product_DataFrom. It
 * loads either the local or the shop list .ascx from under PortalRoot_Mobile into the phMain
 * placeholder. Then it copies its own CategoryID, MaxLength, TopNum, DetailPage and Target onto
 * the loaded control, together with a fixed sort. Product_DataFrom values other than "1" and "2",
 * or a missing phMain, leave nothing rendered. PortalConfig is filled by the base class in OnInit,
 * which runs before this Page_Load.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using PRINENOR.Utils;
using Control = System.Web.UI.Control;

namespace PRINENOR.Modules.Portal.TemplateBase.Controls.Library
{
    public class Item_TopX_List : UserControlBase
    {
        #region 公共成员
        #endregion

        #region 参数定义
        /// <summary>
        /// Passed through as text to whichever list control gets loaded; this class does not
        /// interpret it.
        /// </summary>
        public string _CategoryID;
        public int _MaxLength = 18; // 格式化字符串的最大长度
        public int _TopNum = 10; // 抽取最新记录的条数
        public string _DetailPage = "item_view.aspx"; // 详细页面的相对路径
        public string _Target = "_blank"; // 详细页面打开方式

        public string CategoryID
        {
            get { return _CategoryID; }
            set { _CategoryID = value; }
        }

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
        #endregion

        #region 页面方法
        protected void Page_Load(object sender, EventArgs e)
        {
            // Without phMain in the markup neither list is loaded.
            PlaceHolder phMain = this.FindControl("phMain") as PlaceHolder;
            if (phMain != null)
            {
                // "1" selects the local product list and "2" the shop charge-item list; any other
                // value leaves the placeholder empty.
                if (PortalConfig.BizConfigInfo.Product_DataFrom == "1")
                { 
                    //从本地加载课程
                    Control ctlls = this.Page.LoadControl(PortalRoot_Mobile + "/usercontrols/library/item_fromLocal_topx_list.ascx");
                    // The loaded control is placed in phMain, so it renders where the placeholder
                    // sits in the markup.
                    phMain.Controls.Add(ctlls);
                    // The cast requires the .ascx to inherit Item_FromLocal_TopX_List; any other
                    // class throws an InvalidCastException here.
                    Item_FromLocal_TopX_List ctlListLocal = (Item_FromLocal_TopX_List)ctlls;

                    ctlListLocal.CategoryID = CategoryID;
                    ctlListLocal.MaxLength = MaxLength;
                    ctlListLocal.TopNum = TopNum;
                    ctlListLocal.DetailPage = DetailPage;
                    ctlListLocal.Target = Target;
                    // The sort is fixed here because this class has no OrderBy property to
                    // forward.
                    ctlListLocal.OrderBy = "Product_ID ASC";
                }
                else if (PortalConfig.BizConfigInfo.Product_DataFrom == "2")
                {
                    //从会员管理系统加载课程
                    Control ctlls = this.Page.LoadControl(PortalRoot_Mobile + "/usercontrols/library/item_fromShop_topx_list.ascx");
                    phMain.Controls.Add(ctlls);
                    // As above, the loaded .ascx must inherit Item_FromShop_TopX_List, or the cast
                    // throws.
                    Item_FromShop_TopX_List ctlListShop = (Item_FromShop_TopX_List)ctlls;

                    ctlListShop.CategoryID = CategoryID;
                    ctlListShop.MaxLength = MaxLength;
                    ctlListShop.TopNum = TopNum;
                    ctlListShop.DetailPage = DetailPage;
                    ctlListShop.Target = Target;
                    // The shop list gets RID ascending, matching that control's own default.
                    ctlListShop.OrderBy = "RID ASC";
                }
            }
        }
        #endregion
    }
}

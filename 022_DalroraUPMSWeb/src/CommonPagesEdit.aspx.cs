/*
 * Maintains the list of common page addresses in an editable DataGrid: the text box and submit
 * button add an address, and the grid's edit, update, cancel and delete commands change or remove
 * rows. Each handler calls CommonPage and then rebinds through BindData. Each add, update or
 * delete call that returns without throwing is followed by removal of the
 * SYSMEMBERSHIP_COMMONPAGES cache entry, so a later read builds the list again.
 */
namespace Dalrora.UPMS.Web
{
    using Dalrora.UPMS.Components;
    using Dalrora.UPMS.Components.Controls;
    using Dalrora.UPMS.Components.Utils;
    using System;
    using System.Data;
    using System.Web.UI.HtmlControls;
    using System.Web.UI.WebControls;
    using Dalrora.UPMS.WebComponents;

    public class CommonPagesEdit : BasePage
    {
        protected HtmlTable Table1;

        protected Button btnSubmit;
        protected CurrLocation CurrLocation1;
        protected HtmlForm form1;
        protected DataGrid myDataGrid;
        protected RequiredFieldValidator rfvCommonPage;
        protected TextBox txtPageURL;
        protected ValidationSummary ValidationSummary1;

        /// <summary>
        /// Reloads the whole list on each call. Setting DataKeyField before DataBind makes DataKeys
        /// hold each row's RecordID in row order, and the row handlers read it by item index.
        /// </summary>
        private void BindData()
        {
            DataTable commonPageDataList = CommonPage.GetCommonPageDataList();
            this.myDataGrid.DataSource = commonPageDataList.DefaultView;
            this.myDataGrid.DataKeyField = "RecordID";
            this.myDataGrid.DataBind();
        }

        public void btnSubmit_Click(object sender, EventArgs e)
        {
            // The trimmed address is HTML-encoded before it is stored, so a character such as & is
            // saved in encoded form; the update handler encodes the same way.
            string str = base.Server.HtmlEncode(this.txtPageURL.Text.Trim());
            try
            {
                CommonPage.AddCommonPage(str);
                this.txtPageURL.Text = string.Empty;
                // An empty catch wraps the cache removal, so a cache error cannot turn a completed
                // insert into an error alert.
                try
                {
                    base.Cache.Remove("SYSMEMBERSHIP_COMMONPAGES");
                }
                catch
                {
                }
            }
            catch (Exception exception)
            {
                JsHelper.Alert_Back(exception.Message.Replace("\"", ""));
            }
            // Rebinding sits outside the try, so it runs whether or not the insert threw.
            this.BindData();
        }

        public void myDataGrid_OnCancelCommand(object sender, DataGridCommandEventArgs e)
        {
            // -1 leaves edit mode, and rebinding redraws the row without its edit controls.
            this.myDataGrid.EditItemIndex = -1;
            this.BindData();
        }

        public void myDataGrid_OnDeleteCommand(object sender, DataGridCommandEventArgs e)
        {
            // BindData keys the grid by RecordID, so the clicked row's index gives the record to
            // delete.
            int recordID = (int) this.myDataGrid.DataKeys[e.Item.ItemIndex];
            try
            {
                if (CommonPage.DeleteCommonPage(recordID))
                {
                    JsHelper.Alert(base.Page, "已删除！");
                }
                else
                {
                    JsHelper.Alert_Back("删除失败！");
                }
                try
                {
                    base.Cache.Remove("SYSMEMBERSHIP_COMMONPAGES");
                }
                catch
                {
                }
                this.myDataGrid.EditItemIndex = -1;
                this.BindData();
            }
            catch (Exception exception)
            {
                JsHelper.Alert_Back(exception.Message);
            }
        }

        public void myDataGrid_OnEditCommand(object sender, DataGridCommandEventArgs e)
        {
            this.myDataGrid.EditItemIndex = e.Item.ItemIndex;
            this.BindData();
        }

        public void myDataGrid_OnItemCreated(object sender, DataGridItemEventArgs e)
        {
            // Header, footer and other rows are skipped; the cast below expects the first control
            // in cell index 3 of each data row to be a Button.
            if (((e.Item.ItemType == ListItemType.Item) || (e.Item.ItemType == ListItemType.AlternatingItem)) || (e.Item.ItemType == ListItemType.EditItem))
            {
                int num = (int) this.myDataGrid.DataKeys[e.Item.ItemIndex];
                Button button = (Button) e.Item.Cells[3].Controls[0];
                // A submit button whose onclick returns false does not post back, so declining the
                // confirm dialog stops the delete command.
                button.Attributes.Add("onclick", "return confirm('确认要删除么？');");
            }
        }

        public void myDataGrid_OnUpdateCommand(object sender, DataGridCommandEventArgs e)
        {
            int recordID = (int) this.myDataGrid.DataKeys[e.Item.ItemIndex];
            // Cell 1 of the edit row holds its own TextBox named txtPageURL, separate from the
            // page's add box; trimming before the empty check means an all-space entry is
            // rejected.
            string text1 = base.Server.HtmlEncode(((TextBox) e.Item.Cells[1].FindControl("txtPageURL")).Text.Trim());
            if (string.IsNullOrEmpty(text1))
            {
                JsHelper.Alert_Back("不能输入空页面地址！");
            }
            else
            {
                try
                {
                    CommonPage.UpdateCommonPage(recordID, text1);
                    try
                    {
                        base.Cache.Remove("SYSMEMBERSHIP_COMMONPAGES");
                    }
                    catch
                    {
                    }
                    this.myDataGrid.EditItemIndex = -1;
                    this.BindData();
                }
                catch (Exception exception)
                {
                    JsHelper.Alert_Back(exception.Message);
                }
            }
        }

        private void Page_Load(object sender, EventArgs e)
        {
            // The grid is bound only on the first request; on postbacks its rows come from view
            // state, and the handlers rebind after each change.
            if (!base.Page.IsPostBack)
            {
                this.BindData();
            }
            // The border colour is set again on every request from the theme's HTML colour string.
            this.myDataGrid.BorderColor = System.Drawing.ColorTranslator.FromHtml(AppTheme.MainBorderColor);
        }
    }
}

/*
 * Lists modules in a DataGrid and lets the user add, edit inline, update and delete them. BindData
 * reloads the whole module list with ModuleID as the key field. Each handler that changes data or
 * the edit row calls it again so the grid matches the store. Grid commands find a row's ModuleID
 * in DataKeys by item index, and name and icon text are HTML-encoded before saving.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using Dalrora.UPMS.Components;
using Dalrora.UPMS.Components.Action;
using Dalrora.UPMS.Components.Utils;
using System.Drawing;
using Dalrora.UPMS.WebComponents;
namespace Dalrora.UPMS.Web
{
	public class ModuleEdit : BasePage
{

		protected System.Web.UI.HtmlControls.HtmlForm form1;
		protected Dalrora.UPMS.Components.Controls.CurrLocation CurrLocation1;
		protected System.Web.UI.WebControls.DataGrid myDataGrid;
		protected System.Web.UI.WebControls.TextBox txtModuleName;
		protected System.Web.UI.WebControls.RequiredFieldValidator rfvModuleName;
		protected System.Web.UI.WebControls.TextBox txtIcon;
		protected System.Web.UI.WebControls.Button btnSubmit;
		protected System.Web.UI.WebControls.ValidationSummary ValidationSummary1;

		private void Page_Load(object sender, System.EventArgs e)
		{
			if(!Page.IsPostBack)
			{
				// 在此处放置初始化页面的用户代码
				BindData();
			}
			// Border colour is set on every request, postbacks included, both as the control
			// property and as a raw bordercolor attribute.
			myDataGrid.BorderColor=ColorTranslator.FromHtml(AppTheme.MainBorderColor);
			myDataGrid.Attributes.Add("bordercolor",AppTheme.MainBorderColor);
		}

		private void BindData()
		{
			DataTable dt=Module.GetModuleDataList();
			myDataGrid.DataSource=dt.DefaultView;
			myDataGrid.DataKeyField="ModuleID";
			myDataGrid.DataBind();
		}

		public void myDataGrid_OnEditCommand(Object sender,DataGridCommandEventArgs e)
		{    
			// EditItemIndex only shows after the rebind, which renders that row with its edit
			// template.
			myDataGrid.EditItemIndex=e.Item.ItemIndex;    
			BindData();		
		}
        
		public void myDataGrid_OnCancelCommand(Object sender,DataGridCommandEventArgs e)
		{
			myDataGrid.EditItemIndex=-1;
			BindData();		
		}

		public void myDataGrid_OnUpdateCommand(Object sender,DataGridCommandEventArgs e)
		{
			int moduleID=(int)myDataGrid.DataKeys[e.Item.ItemIndex];
			// In the edit row the name and icon boxes sit in cell 1 and the sort index box in cell
			// 2.
			string moduleName=Server.HtmlEncode(((TextBox)e.Item.Cells[1].FindControl("txtModuleName")).Text.Trim());
			string iconFile=Server.HtmlEncode(((TextBox)e.Item.Cells[1].FindControl("txtIcon")).Text.Trim());
			string strSortIndex=((TextBox)e.Item.Cells[2].FindControl("txtSortIndex")).Text.Trim();
			// Stays 0 when the text is not an integer. The handler then returns without updating.
			int sortIndex=0;
			try
			{
				sortIndex=int.Parse(strSortIndex);
			}
			catch
			{
				JsHelper.Alert_Back("排序索引应为正整数！");
				return;
			}

			
			try
			{
				// The row leaves edit mode only after UpdateModule returns; on an exception it
				// stays in edit mode and the message is alerted.
				Module.UpdateModule(moduleID,moduleName,sortIndex,iconFile);
				myDataGrid.EditItemIndex=-1;
				BindData();
			}
			catch(Exception ex)
			{
				JsHelper.Alert_Back(ex.Message);
			}
		}
        
		public void myDataGrid_OnDeleteCommand(Object sender,DataGridCommandEventArgs e)
		{
			int moduleID=(int)myDataGrid.DataKeys[e.Item.ItemIndex];
			try
			{
				string outMessage=string.Empty;
				// On refusal DeleteModule returns false with the reason in outMessage; the grid is
				// rebound in both cases.
				if(Module.DeleteModule(moduleID,out outMessage))
				{
					JsHelper.Alert(Page,"已删除！");
				}
				else
				{
					JsHelper.Alert_Back(outMessage);
				}
				myDataGrid.EditItemIndex=-1;
				BindData();
			}
			catch(Exception ex)
			{
				JsHelper.Alert_Back(ex.Message);
			}
		}

		public void myDataGrid_OnItemCreated(Object sender,DataGridItemEventArgs e)
		{
			// Header, footer and other item types are skipped since they carry no data key. Cell
			// 5's first control is the delete button, and a false answer to the confirm cancels
			// its postback.
			if(e.Item.ItemType==ListItemType.Item || e.Item.ItemType==ListItemType.AlternatingItem || e.Item.ItemType==ListItemType.EditItem)
			{  
				int moduleID=(int)myDataGrid.DataKeys[e.Item.ItemIndex];
				Button button = (Button)e.Item.Cells[5].Controls[0];
				button.Attributes.Add("onclick", "return confirm('确认要删除么？');");
			}
		}

		// 添加子系统
		public void btnSubmit_Click(Object sender,EventArgs e)
		{
			string moduleName=Server.HtmlEncode(txtModuleName.Text.Trim());
			string iconFile=Server.HtmlEncode(txtIcon.Text.Trim());
			try
			{
				Module.AddModule(moduleName,iconFile);
				txtModuleName.Text=string.Empty;
			}
			catch(Exception ex)
			{
				// Double quotes are removed from the exception message before it goes into the
				// alert.
				JsHelper.Alert_Back(ex.Message.Replace("\"",""));
			}
			// Runs after both success and failure, so the grid is refreshed even when the add
			// throws.
			BindData();
		}
	}
}

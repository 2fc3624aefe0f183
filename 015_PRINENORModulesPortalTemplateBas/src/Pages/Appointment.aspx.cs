/*
 * Serves the service appointment page in two modes chosen by the act query value. Without act, it
 * reads the shop and item codes from the query string. On the first load only, it defaults the
 * date to tomorrow, loads the shop and charge item, ends the response if either is missing, and
 * copies both codes into hidden fields. With act=sendmobilevfycode it sends an SMS verification
 * code under business type "3". With act=save it reloads the shop and item from the posted hidden
 * fields, checks that code under the same type, and adds a ServiceAppointmentInfo. Both handlers
 * return a bool plus an error string, which Page_Load turns into ResponseOk or ResponseError.
 */
using System;
using System.Collections.Generic;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using PRINENOR.BizComponents.Biz.Entities.Models;
using PRINENOR.BizComponents.CommonEntities;
using PRINENOR.BizComponents.SystemBasic.Entities.Models;
using PRINENOR.Modules.Membershop.API;
using PRINENOR.Modules.MobileVerify;
using PRINENOR.Utils;
using Enums = PRINENOR.BizComponents.CommonEntities.Enums;

namespace PRINENOR.Modules.Portal.TemplateBase.Pages
{
    public partial class Appointment : BasePage
    {
        /// <summary>
        /// Save reads these controls' posted values straight from Request.Form, by client ID or by
        /// fixed field name, rather than through their Text properties.
        /// </summary>
        protected PRINENOR.Controls.TextBox txtAppointmentDate;
        protected PRINENOR.Controls.TextBox txtName;
        protected PRINENOR.Controls.TextBox txtMobileNo;
        protected PRINENOR.Controls.TextBox txtCustomerRemark;
        protected TextBox txtMobileVerificationCode;
        /// <summary>
        /// The hidden fields carry the shop and item codes from the first render into the save
        /// post, because the action branch of Page_Load never reads the query string.
        /// </summary>
        protected HiddenField hfShopCode;
        protected HiddenField hfItemCode;

        /// <summary>
        /// These are filled on the first non-postback load and again inside Save. On any other
        /// request they stay null, since each request builds a new page instance.
        /// </summary>
        public ShopInfo shopInfo = null;
        public ChargeItemInfo itemInfo = null;

        /// <summary>
        /// Set from the query string, and only when no act value is present.
        /// </summary>
        private string itemCode;
        private string shopCode;

        protected void Page_Load(object sender, EventArgs e)
        {
            // A missing or empty act means a normal page request. Any other value means an action
            // request, answered through ResponseOk or ResponseError.
            string strAction = Request.QueryString["act"];
            if (!String.IsNullOrEmpty(strAction))
            {
                // Lowercased so that act=Save and act=save, for example, reach the same case.
                strAction = strAction.ToLower();
                bool actionState = false;
                string actionResult = null;
                string errorInfo = null;
                switch (strAction)
                {
                    case "sendmobilevfycode":
                        actionState = SendMobileVfyCode(out errorInfo);
                        break;
                    case "save":
                        actionState = Save(out errorInfo, out actionResult);
                        break;
                    // An unknown act keeps actionState false and errorInfo null, which selects the
                    // fallback message below.
                    default:
                        break;
                }
                if (actionState)
                {
                    this.ResponseOk();
                }
                else
                {
                    // Both handlers set errorInfo to an empty string first, so this fallback
                    // applies only to unknown actions. For example, act=delete yields the message
                    // ending in "act=delete".
                    if (errorInfo == null)
                        errorInfo = "未知的参数值：act=" + strAction;
                    this.ResponseError(errorInfo);
                }
            }
            else
            {
                this.shopCode = context.GetStringFromQueryString("shopCode");
                
                this.itemCode = context.GetStringFromQueryString("itemcode");

                // The lookups run only on the initial request. Postbacks skip them and leave the
                // date box, shop and item untouched.
                if (!this.Page.IsPostBack)
                {
                    // Defaults to the next day, formatted by DateHelper: a request made on the
                    // 10th shows the 11th.
                    this.txtAppointmentDate.Text = DateHelper.GetShortDateString(DateTime.Today.AddDays(1));

                    this.shopInfo = BizComponents.SystemBasic.DataInterface.Shop.GetEntity(this.shopCode);
                    // A returned object with an empty Shop_Code counts as missing. Response.End
                    // stops the page here, so the item lookup and the hidden fields are not
                    // reached.
                    if(this.shopInfo==null || string.IsNullOrEmpty(this.shopInfo.Shop_Code))
                    {
                        Response.Write("该门店不存在或已删除！");
                        Response.End();
                    }

                    // The same rule applies to the charge item: a null item or an empty Item_Code
                    // ends the response with a message.
                    this.itemInfo = BizComponents.SystemBasic.DataInterface.ChargeItem.GetEntityByItemCode(this.itemCode);
                    if(this.itemInfo==null || string.IsNullOrEmpty(this.itemInfo.Item_Code))
                    {
                        Response.Write("预约项目不存在或已删除！");
                        Response.End();
                    }

                    // Save relies on these values, not on the query string, to find the shop and
                    // item again.
                    this.hfShopCode.Value = this.shopCode;
                    this.hfItemCode.Value = this.itemCode;
                }
            }
        }

        #region 私有方法
        //发送短信验证码
        private bool SendMobileVfyCode(out string errorInfo)
        {
            // Preset so the caller gets an empty message rather than null; every failure below
            // overwrites it.
            errorInfo = string.Empty;
            string mobileNo = null;
            //1，基础数据校验
            try
            {
                // The number is read by its plain field name. Empty input, and input failing
                // DataValidator.IsMobile, are rejected before any SMS work starts.
                mobileNo = Request.Form["txtMobileNo"];
                if (string.IsNullOrEmpty(mobileNo))
                {
                    // Validation messages carry an "01|" prefix, while messages built from caught
                    // exceptions do not.
                    errorInfo = "01|请先填写手机号!";
                    return false;
                }
                if (!DataValidator.IsMobile(mobileNo))
                {
                    errorInfo = "01|手机号格式错误!";
                    return false;
                }
            }
            catch (System.Exception ex)
            {
                errorInfo = "数据赋值及校验失败：" + ex.Message;
                return false;
            }
            //2，逻辑校验
            string strResult = null;
            //3，发短信验证码
            try
            {
                strResult = null;
                // A fresh code from MobileVerificationCode is passed to the SMS send page as the
                // vfycode parameter.
                string mobileVfyCode = MobileVerificationCode.GetNewVerificationCode();//生成验证码
                string smsInterfaceID = SystemConfig.BizConfigInfo.SMS_Interface_ID;
                // The send page URL comes from the SMS interface record named in configuration. If
                // GetEntity returns null, the property access throws and the catch below reports
                // it.
                string smsInterfaceURL = BizComponents.SystemBasic.DataInterface.SMSInterface.GetEntity(smsInterfaceID).Interface_VerificationCodeSendPage_URL;

                // Removing RawUrl from the full request URL leaves the scheme, host and port. For
                // a RawUrl of '/pages/appointment.aspx?act=x', only that prefix remains, and the
                // configured relative page path is appended to it.
                string currentAddress = Request.Url.ToString().Replace(Request.RawUrl, "");
                smsInterfaceURL = currentAddress + smsInterfaceURL;

                Dictionary<string, string> ditURLParams = new Dictionary<string, string>();
                // Business type "3" must match the type Save passes to CheckVerificationCode, or
                // the code sent here will not validate.
                ditURLParams.Add("biztype", "3");
                ditURLParams.Add("mobileno", mobileNo);
                ditURLParams.Add("vfycode", mobileVfyCode);
                // On failure, the SMS page's own result text becomes the error message unchanged.
                if (!SMS.PostToSMSInterface(smsInterfaceURL, ditURLParams, out strResult))
                {
                    errorInfo = strResult;
                    return false;
                }
                return true;
            }
            catch (Exception ex)
            {
                errorInfo = "执行添加时发生异常：" + ex.Message;
                return false;
            }
        }
        //提交预约
        private bool Save(out string errorInfo, out string bizNo)
        {
            // Both outs are set up front so every return path leaves them assigned; bizNo keeps
            // the empty value.
            errorInfo = string.Empty;
            bizNo = string.Empty;

            ServiceAppointmentInfo entity = new ServiceAppointmentInfo();
            //1，基础数据校验
            string mobileNo = null;
            string mobileVerificationCode = null;
            // The codes come from the hidden fields written on the first load, since this post
            // runs the action branch of Page_Load.
            string hfShopCode = Request.Form["hfShopCode"];
            string hfItemCode = Request.Form["hfItemCode"];

            //1.1，获取门店信息
            try
            {                
                shopInfo = BizComponents.SystemBasic.DataInterface.Shop.GetEntity(hfShopCode);
                if (shopInfo == null || string.IsNullOrEmpty(shopInfo.Shop_Code))
                {
                    // Thrown inside the try so the catch adds its prefix, producing
                    // "获取门店信息源数据失败：该门店不存在或已删除！".
                    throw new Exception("该门店不存在或已删除！");
                }
            }
            catch (Exception ex)
            {
                errorInfo = "获取门店信息源数据失败：" + ex.Message;
                return false;
            }
            //1.2，获取预约项目信息
            try
            {
                itemInfo = BizComponents.SystemBasic.DataInterface.ChargeItem.GetEntityByItemCode(hfItemCode);
                if (itemInfo == null || string.IsNullOrEmpty(itemInfo.Item_Code))
                {
                    throw new Exception("预约项目不存在或已删除！");
                }
            }
            catch (Exception ex)
            {
                errorInfo = "获取预约项目信息源数据失败：" + ex.Message;
                return false;
            }
            // Item fields are copied once the item is known to exist; the name and date checks
            // come later.
            entity.Item_Type = itemInfo.Item_Type;
            entity.Item_Category = itemInfo.Category_Code;
            entity.Item_Code = itemInfo.Item_Code;
            entity.Item_Name = itemInfo.Item_Name;

            //1.3，赋值并校验
            try
            {
                mobileNo = Request.Form["txtMobileNo"];
                mobileVerificationCode = Request.Form["txtMobileVerificationCode"];
                entity.Shop_Code = shopInfo.Shop_Code;
                entity.Shop_Name = shopInfo.Shop_Name;
                // A server control posts under its UniqueID, and replacing underscores in the
                // ClientID with "$" rebuilds that key: "main_txtName" becomes "main$txtName". The
                // name is HTML-encoded before it is stored.
                entity.Member_Name = Server.HtmlEncode(Request.Form[this.txtName.ClientID.Replace("_", "$")]);
                entity.MobileNo = mobileNo;
                try
                {
                    // DateTime.Parse uses the current culture. A missing field or unreadable text
                    // raises an exception, and the bare catch turns any such failure into the
                    // date-format message.
                    entity.Appointment_Date = DateTime.Parse(Request.Form[this.txtAppointmentDate.ClientID.Replace("_", "$")]);
                }
                catch
                {
                    errorInfo = "01|预约日期格式无效！";
                    return false;
                }

                // Appointments are recorded with no payment.
                entity.PayAmount = 0.0M;

                entity.Order_Date = DateTime.Now;
                // Enum values are stored as their integer digits; ToString("d") on the int gives
                // "1" for a value of 1.
                entity.OrderMan_Type = ((int)BizComponents.CommonEntities.Enums.BasicData.OperatorType.Member).ToString("d");
                entity.Customer_Remark = Server.HtmlEncode(Request.Form[this.txtCustomerRemark.ClientID.Replace("_", "$")]);

                entity.Confirm_Operator_Code = string.Empty;
                entity.Confirm_Operator_Name = string.Empty;
                // A new appointment starts as not kept and waiting for confirmation. The confirm
                // and Cx_ fields are blank, and Cx_Date is set to DateHelper.NULL_DATE.
                entity.Is_PromiseKeeped = ((int)BizComponents.CommonEntities.Enums.YesNo.No).ToString("d");
                entity.Status = ((int)BizComponents.Biz.Entities.Enums.ServiceAppointment.AppointmentStatus.WaitConfirm).ToString("d");
                entity.Cx_Date = DateHelper.NULL_DATE;
                entity.Cx_Operator_Code = string.Empty;
                entity.Cx_Operator_Name = string.Empty;
                entity.Cx_Operator_Type = string.Empty;
                entity.Cx_Reason = string.Empty;

                // These checks run after assignment, so a bad date is reported before the
                // empty-name and empty-mobile messages.
                if (string.IsNullOrEmpty(entity.Member_Name))
                {
                    errorInfo = "01|姓名不能为空!";
                    return false;
                }
                if (string.IsNullOrEmpty(entity.MobileNo))
                {
                    errorInfo = "01|手机号不能为空!";
                    return false;
                }
                // Only the date part is compared, so today is accepted at any time of day while
                // yesterday is refused.
                if (entity.Appointment_Date.Date < DateTime.Today)
                {
                    errorInfo = "01|预约日期不能小于当前日期!";
                    return false;
                }
            }
            catch (System.Exception ex)
            {
                errorInfo = "数据赋值及校验失败：" + ex.Message;
                return false;
            }
            //2，逻辑校验
            try
            {
                string vfyResult = null;
                //2.0，验证手机验证码
                if (!MobileVerificationCode.CheckVerificationCode("3", mobileNo, mobileVerificationCode, out vfyResult))
                {
                    errorInfo = "01|手机验证码无效！";
                    return false;
                }

                // The flag is stored as the string digit of YesNo.Yes. Any other value, including
                // empty, means the item cannot be booked.
                if (itemInfo.Is_Support_Appointment != ((int)BizComponents.CommonEntities.Enums.YesNo.Yes).ToString("d"))
                {
                    errorInfo = "01|该项目不支持预约！";
                    return false;
                }
            }
            catch (Exception ex)
            {
                errorInfo = "逻辑校验失败：" + ex.Message;
                return false;
            }
            //3.执行处理
            try
            {
                ServiceAppointment bi = new ServiceAppointment();
                string strResult = null;
                #region 页面权限校验
                // The permission check applies only when IsSubAction is true; otherwise the add
                // goes ahead without it.
                if (this.IsSubAction())
                {
                    if (!this.SubUserHasActPermission(Enums.RoleActionType.Appointment_Add)) { errorInfo = "您没有执行此操作的权限！"; return false; }
                }
                #endregion
                // The current operator from context is passed along with the entity. On failure,
                // the business layer's message is returned as is.
                if (!bi.Add(entity, out strResult, this.context.CurrentOperatorInfo))
                {
                    errorInfo = strResult;
                    return false;
                }
                else
                {
                    return true;
                }
            }
            catch (System.Exception ex)
            {
                errorInfo = "执行处理时发生异常：" + ex.Message;
                return false;
            }
        }
        #endregion
    }
}

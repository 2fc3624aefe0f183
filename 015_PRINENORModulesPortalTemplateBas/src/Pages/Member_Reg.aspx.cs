/*
 * Handles member self-registration. Page_Load starts by sending every request to
 * /mycenter/member_reg.aspx. The code after that redirect checks that the member centre and
 * registration are enabled. It then serves act=sendmobilevfycode or act=reg, or otherwise
 * registers a pageName startup script. Replies to actions are plain text: "ok",
 * "ok|memberId|sign", or an error message. Reg validates the posted fields, checks the SMS code
 * under business type "1" and the image code held in Session, picks the default member level,
 * fills a MemberBasicInfo with defaults and calls Member.Create. On success it returns an AES sign
 * of ID, encrypted password and time, which Member_LoginTrans accepts for five minutes.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing.Imaging;
using System.Drawing.Text;
using System.IO;
using System.Text.RegularExpressions;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using PRINENOR.BizComponents.CommonEntities;
using PRINENOR.BizComponents.Member.Entities.Enums;
using PRINENOR.BizComponents.Member.Entities.Models;
using PRINENOR.BizComponents.SystemBasic.Entities.Models;
using PRINENOR.Modules.MobileVerify;
using PRINENOR.Utils;

namespace PRINENOR.Modules.Portal.TemplateBase.Pages
{
    public partial class Member_Reg : BasePage
    {
        protected void Page_Load(object sender, EventArgs e)
        {
                #region 循环转跳到正真的页面
                // endResponse true ends the current response with a ThreadAbortException once the
                // redirect is set.
                Response.Redirect("/mycenter/member_reg.aspx", true);
                #endregion

            #region 校验功能是否启用
            //基础数据配置--是否启用会员中心
            try
            {
                // Response.End here raises ThreadAbortException. The empty catch catches it, but
                // the runtime re-raises it after the catch, so the page still stops. Errors while
                // reading the flag itself are swallowed, and the check is skipped.
                if (!SystemConfig.BizConfigInfo.MyCenter_Enabled)
                {
                    Response.Write("会员中心已关闭！");
                    Response.End();
                }
            }
            catch
            { }

            //基础数据配置--是否启注册登记
            try
            {
                // The registration switch follows the same pattern as the member centre check
                // above.
                if (!SystemConfig.BizConfigInfo.Member_Reg_Enabled)
                {
                    Response.Write("会员注册功能已关闭！");
                    Response.End();
                }
            }
            catch
            { }
            #endregion

            string strAction = Request.QueryString["act"];
            if (!String.IsNullOrEmpty(strAction))
            {
                // Lowercased so the case labels match however act was typed.
                strAction = strAction.ToLower();
                bool actionState = false;
                string actionResult = null;
                switch (strAction)
                {
                    case "sendmobilevfycode":
                        actionState = SendMobileVfyCode(out actionResult);
                        break;
                    case "reg":
                        string memberId = null;
                        string sign = null;
                        // A successful registration writes "ok|" plus the member ID and sign, as
                        // in "ok|user_01|<sign>", and ends before the generic reply below.
                        actionState = Reg(out memberId, out sign, out actionResult);
                        if (actionState)
                        {
                            Response.Write("ok|" + memberId + "|" + sign);
                            Response.End();
                        }
                        break;
                    default:
                        break;
                }
                if (actionState)
                {
                    // This point is reached on success only for sendmobilevfycode, since reg ends
                    // the response itself.
                    Response.Write("ok");
                    Response.End();
                }
                else
                {
                    // Both handlers set actionResult to an empty string first, so this fallback
                    // covers only unknown act values.
                    if (actionResult == null)
                        actionResult = "未知的参数值：act=" + strAction;
                    Response.Write(actionResult);
                    Response.End();
                }
            }
            else
            {
                // Exposes the executing file path to client script as pageName. A new GUID key on
                // each request keeps this registration from clashing with another script key.
                string banner = "var pageName='" + Request.CurrentExecutionFilePath + "';";
                this.Page.ClientScript.RegisterStartupScript(
                                this.GetType(), Guid.NewGuid().ToString(), banner, true                                    
                            );
            }
        }

        #region 私有方法
        //发送短信验证码
        private bool SendMobileVfyCode(out string errorInfo)
        {
            errorInfo = string.Empty;
            string mobileNo = null;
            //1，基础数据校验
            try
            {
                // Empty or malformed numbers are refused before any code is generated.
                mobileNo = Request.Form["txtMobileNo"];
                if (string.IsNullOrEmpty(mobileNo))
                {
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
                // A new code is sent through the configured SMS send page as the vfycode
                // parameter.
                string mobileVfyCode = MobileVerificationCode.GetNewVerificationCode();//生成验证码                
                string smsInterfaceID = SystemConfig.BizConfigInfo.SMS_Interface_ID;
                string smsInterfaceURL = BizComponents.SystemBasic.DataInterface.SMSInterface.GetEntity(smsInterfaceID).Interface_VerificationCodeSendPage_URL;

                // Stripping RawUrl from the full URL leaves the site root (scheme, host and port),
                // to which the configured relative page path is joined.
                string currentAddress = Request.Url.ToString().Replace(Request.RawUrl, "");
                smsInterfaceURL = currentAddress + smsInterfaceURL;

                Dictionary<string, string> ditURLParams = new Dictionary<string, string>();
                // Type "1" ties this code to registration. Reg checks it under "1", and
                // Member_LoginTrans deletes type "1" codes after login.
                ditURLParams.Add("biztype", "1");
                ditURLParams.Add("mobileno", mobileNo);
                ditURLParams.Add("vfycode", mobileVfyCode);
                // A failed post returns the SMS page's result text as the error.
                if (!SMS.PostToSMSInterface(smsInterfaceURL, ditURLParams,out strResult))
                {
                    errorInfo = strResult;
                    return false;
                }
                return true;
            }
            catch(Exception ex)
            {
                errorInfo = "执行添加时发生异常：" + ex.Message;
                return false;
            }
        }
        //会员登记
        private bool Reg(out string outMemberID,out string sign,out string errorInfo)
        {
            // All outs start empty so every early return leaves them assigned.
            outMemberID = string.Empty;
            sign = string.Empty;
            errorInfo = string.Empty;
            //1，基础数据校验
            string userId = null;
            string password = null;
            string confirmPassword = null;
            string mobileNo = null;
            string mobileVerificationCode = null;
            string imageVerificationCode = null;
            try
            {
                // Fields are read by their plain form names.
                userId = Request.Form["txtUserID"];
                password = Request.Form["txtPassword"];
                confirmPassword = Request.Form["txtPasswordConfirm"];
                mobileNo = Request.Form["txtMobileNo"];
                mobileVerificationCode = Request.Form["txtMobileVerificationCode"];
                imageVerificationCode = Request.Form["txtImageVerificationCode"];
                if (string.IsNullOrEmpty(userId))
                {
                    errorInfo = "01|登录账号不能为空!";
                    return false;
                }
                if (string.IsNullOrEmpty(password))
                {
                    errorInfo = "01|登录密码不能为空!";
                    return false;
                }
                // The comparison is exact: a missing confirm field is null and differs from a
                // non-empty password.
                if (confirmPassword != password)
                {
                    errorInfo = "01|两次输入的密码不一致!";
                    return false;
                }
                if (string.IsNullOrEmpty(mobileNo))
                {
                    errorInfo = "01|手机号不能为空!";
                    return false;
                }
                if (!DataValidator.IsMobile(mobileNo))
                {
                    errorInfo = "01|手机号格式错误!";
                    return false;
                }
                if (string.IsNullOrEmpty(mobileVerificationCode))
                {
                    errorInfo = "01|手机验证码不能为空!";
                    return false;
                }
                if (string.IsNullOrEmpty(imageVerificationCode))
                {
                    errorInfo = "01|图片验证码不能为空!";
                    return false;
                }
                //基础数据校验
                Regex regex = null;
                //账号
                regex = new Regex(@"(?=.*[a-zA-Z])[a-zA-Z0-9_]{5,19}");
                if (!regex.IsMatch(userId))
                {
                    errorInfo = "01|登录账号不符合要求!";
                    return false;
                }
                //登录密码
                regex = new Regex(@"\S{6,20}");
                // The password needs a run of 6 to 20 non-space characters, so "abc12", with five,
                // fails.
                if (!regex.IsMatch(password))
                {
                    errorInfo = "01|登录密码不符合要求!";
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
                string strResult = null;

                #region 验证手机验证码
                // Checked under type "1", the type SendMobileVfyCode posts.
                if (!MobileVerificationCode.CheckVerificationCode("1", mobileNo, mobileVerificationCode, out strResult))
                {
                    errorInfo = "01|手机验证码无效！";
                    return false;
                }
                #endregion

                //验证图片验证码
                string sessionKey = "dalrora_memberreg_vfycode";
                // A missing session value means no image code is held for this session, as happens
                // after expiry.
                if (Session[sessionKey] == null)
                {
                    errorInfo = "01|图片验证码失效，请尝试刷新验证码后重试！";
                    return false;
                }
                // This is a plain string comparison, so case and spaces must match the stored code
                // exactly.
                if (Session[sessionKey].ToString() != imageVerificationCode)
                {
                    errorInfo = "01|图片验证码填写错误！";
                    return false;
                }
            }
            catch (System.Exception ex)
            {
                errorInfo = "逻辑校验失败：" + ex.Message;
                return false;
            }
            //3.获取默认会员级别代码及密码加密
            string defaultMemberLevelCode = null;
            string encryptPassword = null;            
            //获取默认会员级别代码
            System.Data.DataTable dtMemberLevel = BizComponents.SystemBasic.DataInterface.MemberLevelDict.GetDataList("Is_Default='"+((int)BizComponents.CommonEntities.Enums.YesNo.Yes).ToString("d")+"'", "Level_Value ASC");
            if(dtMemberLevel == null || dtMemberLevel.Rows.Count==0)
            {
                errorInfo = "01|系统未设置默认会员级别，请设置后再进行登记!";
                return false;
            }
            defaultMemberLevelCode = dtMemberLevel.Rows[0]["Level_Code"].ToString();

            // The password is stored as an MD5 value. Member_LoginTrans recomputes MD5 from the
            // decrypted password and compares the result with this value.
            encryptPassword = SecurityHelper.Encrypt(password, CryptProvider.MD5);
            MemberBasicInfo memberInfo = new MemberBasicInfo();
            memberInfo.MemberID = userId;
            memberInfo.MemberName = string.Empty;
            memberInfo.Sex = string.Empty;
            memberInfo.BirthDate = DateHelper.NULL_DATE;
            memberInfo.IDCardNo = string.Empty;
            memberInfo.Photo = string.Empty;
            memberInfo.MobileNo = mobileNo;
            memberInfo.WeixinNo = string.Empty;
            memberInfo.Email = string.Empty;
            memberInfo.Province_Code = string.Empty;
            memberInfo.Province_Name = string.Empty;
            memberInfo.City_Code = string.Empty;
            memberInfo.City_Name = string.Empty;
            memberInfo.District_Code = string.Empty;
            memberInfo.District_Name = string.Empty;
            memberInfo.Contact_Address = string.Empty;
            memberInfo.Postal_Code = string.Empty;
            memberInfo.Level_Code = defaultMemberLevelCode;

            // The card number is the mobile number.
            memberInfo.CardNo = mobileNo; //默认与手机号同号
            memberInfo.Password = encryptPassword; 
            memberInfo.Account_Balance = 0.0M;
            memberInfo.Account_Points = 0;
            memberInfo.Introducer_ID = string.Empty;
            memberInfo.Introducer_Name = string.Empty;
            memberInfo.Create_Date = DateTime.Now;
            memberInfo.Operate_Date = memberInfo.Create_Date;
            memberInfo.Operator_Code = string.Empty;
            memberInfo.Operator_Name = string.Empty;
            memberInfo.Salesman_Code = string.Empty;
            memberInfo.Salesman_Name = string.Empty;
            memberInfo.Shop_Code = string.Empty;
            memberInfo.Shop_Name = string.Empty;
            // The member is marked as created by application, with no card issued yet.
            memberInfo.Create_Type = ((int)BizComponents.Member.Entities.Enums.Member.CreateType.Application).ToString("d");
            memberInfo.Got_MemberCard_Flag = ((int)BizComponents.Member.Entities.Enums.Member.GotCardFlag.No).ToString("d");
            memberInfo.Got_MemberCard_Date = DateHelper.NULL_DATE;
            memberInfo.ReleaseCard_Operator_Code = string.Empty;
            memberInfo.ReleaseCard_Operator_Name = string.Empty;
            memberInfo.Last_Charge_Date = DateHelper.NULL_DATE;
            memberInfo.Last_Consume_Date = DateHelper.NULL_DATE;
            memberInfo.Last_Login_Date = DateHelper.NULL_DATE;
            memberInfo.Membership_ExpirationDate = new DateTime(9999, 12, 31);
            memberInfo.Last_Cosume_ShopID = string.Empty;
            memberInfo.Remark = string.Empty;
            memberInfo.AccountBalance_Verification_Code = string.Empty;
            memberInfo.AccountPoints_Verification_Code = string.Empty;

            // New members start in normal status, with all totals below set to zero.
            memberInfo.Status = ((int)MemberStatus.Normal).ToString("d");

            //统计字段
            memberInfo.Total_Charge_Amount = 0.0M;
            memberInfo.Total_Withdraw_Amount = 0.0M;
            memberInfo.Total_Consume_Amount = 0.0M;
            memberInfo.Total_PointCardCharge_Amount = 0.0M;
            memberInfo.Total_PointCardConsume_Amount = 0.0M;
            memberInfo.Total_BeDonated_Amount = 0.0M;
            memberInfo.Total_DonatedConsume_Amount = 0.0M;

            //3，处理
            try
            {
                // Create is called with no overriding of a member who shares the mobile number, a
                // zero fee and zero points, and null for the API parameters and extension columns.
                bool isOverrideSameMobileNoMember = false;
                decimal createMemberFee = 0.0M;
                int pointValue = 0;
                Dictionary<string, string> ditApiURLParams = null;
                List<BizEntityExtendColumnInfo> foreignBizExts = null;

                string strResult = null;
                if(!PRINENOR.BizComponents.Member.API.Member.Create(memberInfo,isOverrideSameMobileNoMember,createMemberFee,pointValue,SystemConfig,null,ditApiURLParams,foreignBizExts, out outMemberID , out strResult))
                {
                    errorInfo = strResult;
                    return false;
                }
                else
                {
                    // The ID returned by Create is replaced with the posted account name.
                    outMemberID = userId;

                    // The password is AES-encrypted and joined as
                    // "userId|password|yyyy-MM-dd_HH:mm" using invariant culture. The whole string
                    // is then AES-encrypted again. Member_LoginTrans reverses each step and
                    // rejects the sign after five minutes.
                    string addEncryptPassword = SecurityHelper.Encrypt(password, CryptProvider.AES);
                    string addMixInfo = userId + "|" + addEncryptPassword + "|" + DateTime.Now.ToString("yyyy-MM-dd_HH:mm", System.Globalization.CultureInfo.InvariantCulture);
                    sign = SecurityHelper.Encrypt(addMixInfo, CryptProvider.AES);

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

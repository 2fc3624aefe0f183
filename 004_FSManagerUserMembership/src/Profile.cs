/*
 * Keeps a member's delivery and payment defaults in one multi-value cookie. SetProfileInfo writes
 * all six values to the response together, ReadProfileInfo copies the request's values into
 * ProfileInfo, and CheckIfHasProfileInfo calls ReadProfileInfo before judging whether the defaults
 * are complete. The HttpContext is captured when the object is built, so an instance must be
 * created and used within the request it serves.
 */
using System;
using System.Web;

namespace FSManager.UserMembership
{
    /// <summary>
    /// 用户配置功能，采用更方便的cookie
    /// </summary>
    public class Profile
    {
        /// <summary>
        /// Captured once at construction; every method reads and writes through this request's
        /// context.
        /// </summary>
        HttpContext context = HttpContext.Current;

        private string cookieName = "CYDATIA_MEMBER_PROFILE";        

        #region 属性
        public ProfileInfos ProfileInfo = new ProfileInfos();

        public class ProfileInfos
        {
            public string UserID = string.Empty;
            public string MemberAddressID = string.Empty;
            public string DeliverTypeID = string.Empty;
            public string PaymentTypeID = string.Empty;

            /// <summary>
            /// 缺省的送货时间说明
            /// </summary>
            public string DefaultSendTimeDesc = string.Empty;
            public string DefaultCityAddrID = string.Empty;           
        }
        #endregion

        /// <summary>
        /// 保存用户配置到cookie
        /// </summary>
        /// <param name="userID"></param>
        /// <param name="memberAddressID"></param>
        /// <param name="deliverTypeID"></param>
        /// <param name="paymentTypeID"></param>
        /// <param name="defaultSendTimeDesc"></param>
        /// <param name="defaultCityAddrID"></param>
        public void SetProfileInfo(string userID, string memberAddressID, string deliverTypeID, string paymentTypeID, string defaultSendTimeDesc, string defaultCityAddrID)
        {
            // A new cookie replaces every subkey at once; values not passed here are not carried
            // over from the request.
            HttpCookie cookie = new HttpCookie(cookieName);
            cookie["UserID"] = userID;
            cookie["MemberAddressID"] = memberAddressID;
            cookie["DeliverTypeID"] = deliverTypeID;
            cookie["PaymentTypeID"] = paymentTypeID;
            cookie["DefaultSendTimeDesc"] = defaultSendTimeDesc;
            cookie["DefaultCityAddrID"] = defaultCityAddrID;

            context.Response.Cookies.Add(cookie);
        }

        /// <summary>
        /// 读取数据
        /// </summary>
        public void ReadProfileInfo()
        {
            HttpCookie cookie = context.Request.Cookies[cookieName];
            // With no cookie, ProfileInfo keeps whatever it held, the empty strings on a fresh
            // instance.
            if (cookie != null)
            {
                ProfileInfo.UserID = cookie["UserID"].ToString();
                ProfileInfo.MemberAddressID = cookie["MemberAddressID"];
                ProfileInfo.DeliverTypeID = cookie["DeliverTypeID"];
                ProfileInfo.PaymentTypeID = cookie["PaymentTypeID"];
                ProfileInfo.DefaultSendTimeDesc = cookie["DefaultSendTimeDesc"];
                ProfileInfo.DefaultCityAddrID = cookie["DefaultCityAddrID"];
            }
        }

        public bool CheckIfHasProfileInfo()
        {
            ReadProfileInfo();
            // The three type IDs treat "0" as unset, the other two treat empty text as unset. For
            // example address "12", delivery "3", payment "1", send time "weekends" and city "5"
            // give true; payment "0" gives false. With no cookie the empty send time makes the
            // result false.
            if (ProfileInfo.MemberAddressID != "0" && ProfileInfo.DeliverTypeID != "0" && ProfileInfo.PaymentTypeID != "0" && ProfileInfo.DefaultSendTimeDesc.Trim() != "" && ProfileInfo.DefaultCityAddrID != "")
            {
                return true;
            }

            return false;
        }
    }
}

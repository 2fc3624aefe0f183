/*
 * Tests the portal's member login transfer and registration redirect, with members created through
 * the member API. Sign builds the sign parameter: the member ID, the AES-encrypted password and
 * the minute-precision time are joined with |, then the whole is AES-encrypted again and
 * URL-escaped. A valid sign logs the session in and writes a login log row. An expired time, a
 * wrong password, a mismatched member ID or a missing sign are each refused, and none of them
 * writes a log row.
 */
using System;
using System.Globalization;
using Enterprise.Tests.Support;
using PRINENOR.BizComponents.Member.Entities.Models;
using PRINENOR.Utils;
using Xunit;
using static Enterprise.Tests.UPMS.Upms;
using MemberAPI = PRINENOR.BizComponents.Member.API.Member;

namespace Enterprise.Tests.Portal
{
    /// <summary>Job 8: the member login transfer (sign = AES(id|AES(password)|time)) and the registration redirect.</summary>
    public class MemberPageTests : PortalWeb
    {
        private MemberBasicInfo MemberInfo(string mobileNo)
        {
            // The stored password is the MD5 form of pwd123, while Sign carries pwd123 in AES
            // form. The transfer page accepts that AES form against this stored value.
            MemberBasicInfo info = new MemberBasicInfo { MemberID = "m" + Tag, MemberName = "会员" + Tag, MobileNo = mobileNo, CardNo = mobileNo, Level_Code = "1", Status = "1", Password = SecurityHelper.Encrypt("pwd123", CryptProvider.MD5), Create_Date = DateTime.Now, Operate_Date = DateTime.Now };
            info.BirthDate = info.Got_MemberCard_Date = info.Last_Charge_Date = info.Last_Consume_Date = info.Last_Login_Date = DateHelper.NULL_DATE;
            info.Membership_ExpirationDate = new DateTime(9999, 12, 31);
            return info;
        }

        private string NewMember(string mobileNo)
        {
            string memberID, err;
            MemberBasicInfo info = MemberInfo(mobileNo);
            // The 5 passed here is checked later as 5 Account_Points. The refused attempts pass 0.
            Assert.True(MemberAPI.Create(info, false, 0M, 5, null, null, null, null, out memberID, out err), err);
            // The API must keep the MemberID it was given.
            Assert.Equal(info.MemberID, memberID);
            return memberID;
        }

        private static string Sign(string memberID, string password, DateTime time)
        {
            // InvariantCulture fixes the time text so that, for example, 14:05 always gives the
            // suffix _14:05, whatever culture the machine runs under.
            string mix = memberID + "|" + SecurityHelper.Encrypt(password, CryptProvider.AES) + "|" + time.ToString("yyyy-MM-dd_HH:mm", CultureInfo.InvariantCulture);
            // AES output is escaped because the sign travels in the query string.
            return Uri.EscapeDataString(SecurityHelper.Encrypt(mix, CryptProvider.AES));
        }

        [Fact]
        public void AValidSignLogsTheMemberIn()
        {
            string mobileNo = NewMobileNo();
            string id = NewMember(mobileNo);
            // Create refuses the same member ID, and under another ID the same mobile number
            string memberID, err;
            MemberBasicInfo info = MemberInfo(mobileNo);
            // The first retry reuses the same ID and is refused on the ID. The second changes only
            // the ID, so it is refused on the mobile number.
            Assert.False(MemberAPI.Create(info, false, 0M, 0, null, null, null, null, out memberID, out err));
            Assert.Equal("该会员编号已经存在！", err);
            info.MemberID = "n" + Tag;
            Assert.False(MemberAPI.Create(info, false, 0M, 0, null, null, null, null, out memberID, out err));
            Assert.Equal("该手机号已经登记为会员！", err);
            // Points are still 5, so neither refused attempt changed the member.
            Assert.Equal(5M, MemberAPI.GetEntity(id).Account_Points);
            using (WebClientSession s = new WebClientSession())
            {
                s.Get("portal/member_logintrans.aspx?memberid=" + id + "&sign=" + Sign(id, "pwd123", DateTime.Now));
                Assert.Equal("/mycenter/default.aspx", s.LastUrl.AbsolutePath);
                // switchcity shows the member's name and ID, which proves the login is bound to
                // this session.
                Assert.Contains("<span class=\"membername\">会员" + Tag + "</span>（" + id + "）", s.Get("portal/switchcity.aspx"));
            }
            Assert.Equal("会员中心", Scalar("SELECT Login_System FROM va_Member_LoginLogs WHERE MemberID=@p0", id));
            // Last_Login_Date must fall within the last five minutes, meaning this login set it.
            Assert.True(MemberAPI.GetEntity(id).Last_Login_Date > DateTime.Now.AddMinutes(-5));
        }

        [Fact]
        public void AnOldOrWrongSignIsRefused()
        {
            string id = NewMember(NewMobileNo());
            using (WebClientSession s = new WebClientSession())
            {
                // A sign stamped ten minutes ago is refused. The whole response is compared,
                // including the link back to the member login page.
                Assert.Equal("时间戳无效！<br /><hr /><a href='/mycenter/login.aspx'>返回登录页</a>", s.Get("portal/member_logintrans.aspx?memberid=" + id + "&sign=" + Sign(id, "pwd123", DateTime.Now.AddMinutes(-10))));
                Assert.StartsWith("密码错误！", s.Get("portal/member_logintrans.aspx?memberid=" + id + "&sign=" + Sign(id, "wrong", DateTime.Now)));
                // A sign built for id but sent with memberid=other is refused as an invalid
                // signature.
                Assert.StartsWith("签名信息无效！", s.Get("portal/member_logintrans.aspx?memberid=other&sign=" + Sign(id, "pwd123", DateTime.Now)));
                Assert.StartsWith("参数[sign]的值无效！", s.Get("portal/member_logintrans.aspx?memberid=" + id));
                // After every refusal the session is still logged out.
                Assert.Contains("未登录", s.Get("portal/switchcity.aspx"));
            }
            Assert.Equal(0, Convert.ToInt32(Scalar("SELECT COUNT(*) FROM va_Member_LoginLogs WHERE MemberID=@p0", id)));
        }

        [Fact]
        public void RegistrationGoesToTheMemberCentre()
        {
            using (WebClientSession s = new WebClientSession())
            {
                s.Get("portal/member_reg.aspx");
                // Registration only forwards to the member centre's own registration page.
                Assert.Equal("/mycenter/member_reg.aspx", s.LastUrl.AbsolutePath);
            }
        }
    }
}

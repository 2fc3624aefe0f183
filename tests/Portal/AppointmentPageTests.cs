/*
 * Exercises the portal appointment flow as an anonymous visitor. A fresh session walks city and
 * shop selection, asks the page to text a verification code, reads the code back with SentCode,
 * and posts the booking form. Book starts from the fields the page rendered and overwrites only
 * the visitor's entries, so every other field keeps the value the server put there. One test
 * checks the stored appointment row. The other walks each refusal and checks that nothing was
 * stored for the mobile number.
 */
using System;
using System.Collections.Generic;
using Enterprise.Tests.Support;
using Xunit;
using static Enterprise.Tests.UPMS.Upms;

namespace Enterprise.Tests.Portal
{
    /// <summary>Job 7: select a city and a shop, request an SMS code (through the SMS gateway stand-in), book with it.</summary>
    public class AppointmentPageTests : PortalWeb
    {
        //The booking form posted as its submit button posts it (formaction "?act=save"), with the visitor's entries
        private static string Book(WebClientSession s, string form, string mobileNo, string code, DateTime date)
        {
            Dictionary<string, string> fields = WebClientSession.FormFields(form);
            fields["txtName"] = "顾客";
            fields["txtMobileNo"] = mobileNo;
            fields["txtMobileVerificationCode"] = code;
            // The date is written as yyyy-MM-dd, the same format the page uses when it prefills
            // this field.
            fields["txtAppointmentDate"] = date.ToString("yyyy-MM-dd");
            fields["txtCustomerRemark"] = "备注";
            return s.Post("portal/appointment.aspx?act=save", fields);
        }

        [Fact]
        public void ABookingWithTheTextedCodeIsStoredAwaitingConfirmation()
        {
            string city = "C" + Tag;
            string shop = NewShop("A", city, "城" + Tag);
            NewChargeItem("I" + Tag, "理疗" + Tag, "none");
            string mobileNo = NewMobileNo();
            using (WebClientSession s = new WebClientSession())
            {
                // The city page must link to the shop page with both codes. In the markup the &
                // between them appears as &amp;.
                Assert.Contains("appointment_select_shop.aspx?cityCode=" + city + "&amp;itemcode=I" + Tag, s.Get("portal/appointment_select_city.aspx?itemcode=I" + Tag));

                // The shop page ends on appointment.aspx, so its body is the booking form for this
                // shop and item.
                string form = s.Get("portal/appointment_select_shop.aspx?cityCode=" + city + "&itemcode=I" + Tag);
                Assert.Equal("/portal/appointment.aspx", s.LastUrl.AbsolutePath);
                Assert.Contains("门店：门店" + Tag + "A 项目：理疗" + Tag, form);
                Assert.Equal(DateTime.Today.AddDays(1).ToString("yyyy-MM-dd"), WebClientSession.FormFields(form)["txtAppointmentDate"]);

                Assert.Equal("ok", s.Post("portal/appointment.aspx?act=sendmobilevfycode", new Dictionary<string, string> { { "txtMobileNo", mobileNo } }));
                string code = SentCode(mobileNo);
                Assert.NotNull(code);

                // Today is accepted; the second test shows that only dates before today are
                // refused.
                Assert.Equal("ok", Book(s, form, mobileNo, code, DateTime.Today));
            }
            // Status, shop, item, member name and order type are joined with | into one scalar and
            // compared in a single assertion.
            Assert.Equal("1|" + shop + "|理疗" + Tag + "|顾客|1", Scalar("SELECT Status+'|'+Shop_Code+'|'+Item_Name+'|'+Member_Name+'|'+OrderMan_Type FROM va_Service_Appointments WHERE MobileNo=@p0", mobileNo));
        }

        [Fact]
        public void AWrongCodeAPastDateOrAnItemWithoutAppointmentsIsRefused()
        {
            string shop = NewShop("A", "C" + Tag, "城" + Tag);
            NewChargeItem("I" + Tag, "理疗" + Tag, "none");
            // This item is created with an extra 0 argument. It is the one whose booking is
            // refused as not bookable.
            NewChargeItem("N" + Tag, "零售" + Tag, "none", "0");
            string mobileNo = NewMobileNo();
            using (WebClientSession s = new WebClientSession())
            {
                // A malformed number is refused before any code is sent. Booking-side errors carry
                // the 01| prefix.
                Assert.Equal("01|手机号格式错误!", s.Post("portal/appointment.aspx?act=sendmobilevfycode", new Dictionary<string, string> { { "txtMobileNo", "12345" } }));
                Assert.Equal("ok", s.Post("portal/appointment.aspx?act=sendmobilevfycode", new Dictionary<string, string> { { "txtMobileNo", mobileNo } }));
                string code = SentCode(mobileNo);

                string form = s.Get("portal/appointment.aspx?shopcode=" + shop + "&itemcode=I" + Tag);
                // The wrong code is any six digits other than the one sent: 111111 if the real
                // code happens to be 000000, and 000000 otherwise.
                Assert.Equal("01|手机验证码无效！", Book(s, form, mobileNo, code == "000000" ? "111111" : "000000", DateTime.Today.AddDays(3)));
                Assert.Equal("01|预约日期不能小于当前日期!", Book(s, form, mobileNo, code, DateTime.Today.AddDays(-1)));

                string retail = s.Get("portal/appointment.aspx?shopcode=" + shop + "&itemcode=N" + Tag);
                Assert.Equal("01|该项目不支持预约！", Book(s, retail, mobileNo, code, DateTime.Today.AddDays(3)));

                // An unknown item or shop code is refused as soon as the form is fetched, and
                // without the 01| prefix.
                Assert.Equal("预约项目不存在或已删除！", s.Get("portal/appointment.aspx?shopcode=" + shop + "&itemcode=none"));
                Assert.Equal("该门店不存在或已删除！", s.Get("portal/appointment.aspx?shopcode=none&itemcode=I" + Tag));
            }
            // None of the refusals above may leave an appointment for this mobile number.
            Assert.Equal(0, Convert.ToInt32(Scalar("SELECT COUNT(*) FROM va_Service_Appointments WHERE MobileNo=@p0", mobileNo)));
        }
    }
}

/*
 * Tests the JSON data-source pages. Each test inserts one row under a fresh code with
 * Upms.Execute. It then fetches the page with a new, not logged-in WebClientSession, using
 * DataSrc.Json as the path prefix, and compares the answer with the stored values. Asking again
 * for the code plus "X" must give an empty body, so an unknown code gets no JSON at all, not an
 * empty object. Money columns come back as text with two decimals.
 */
using Enterprise.Tests.Support;
using Enterprise.Tests.UPMS;
using Xunit;

namespace Enterprise.Tests.SystemBasic
{
    /// <summary>The JSON pages of 008: the entity's fields as the page writes them, the empty answer for an unknown code.</summary>
    public class DataSrcJsonTests
    {
        [Fact]
        public void ChargeItemInfoJsonWritesTheItemsFields()
        {
            string code = Upms.Unique("C");
            // Price 35.5 and Member_Price 30 are stored so the page must print them as "35.50" and
            // "30.00". Create_Date is stored with a time of day that the expected text leaves out.
            Upms.Execute("INSERT INTO va_ChargeItems(Item_Type,Item_Code,Item_Name,Input_Code,Unit,Price,Member_Price,Create_Date,Status,Stars,Shop_Code,Is_Spec_Enabled) "
                + "VALUES('1',@p0,'洗发','XF','次',35.5,30,'2026-03-04 10:20:00','1',4,'001','0')", code);
            using (WebClientSession s = new WebClientSession())
            {
                string json = s.Get(DataSrc.Json + "get_chargeiteminfo_json.aspx?itemcode=" + code);
                Assert.StartsWith("{\"RID\":\"", json);
                // Purchase_Price is not in the insert, yet the expected text requires it as
                // "0.00", between Price and Create_Date in this field order.
                Assert.Contains("\"Item_Code\":\"" + code + "\",\"Item_Name\":\"洗发\",\"Input_Code\":\"XF\",\"Unit\":\"次\",\"Price\":\"35.50\",\"Purchase_Price\":\"0.00\",\"Create_Date\":\"2026-03-04\"", json);
                Assert.Contains("\"Member_Price\":\"30.00\",\"Status\":\"1\",\"Stars\":\"4\"", json);
                Assert.EndsWith("\"Shop_Code\":\"001\"}", json);

                // Appending "X" gives a code that no row has; the whole answer must then be empty.
                Assert.Equal("", s.Get(DataSrc.Json + "get_chargeiteminfo_json.aspx?itemcode=" + code + "X"));
            }
        }

        [Fact]
        public void GiftInfoJsonWritesTheGiftsFields()
        {
            string code = Upms.Unique("G");
            Upms.Execute("INSERT INTO va_Gifts(Item_Type,Item_Code,Item_Name,Unit,Purchase_Price,Create_Date,Item_Image,Cost_Points,Status,Shop_Code) "
                + "VALUES('G',@p0,'毛巾','条',8.2,'2026-01-02','/g.png',150,'1','000')", code);
            using (WebClientSession s = new WebClientSession())
            {
                string json = s.Get(DataSrc.Json + "get_giftinfo_json.aspx?itemcode=" + code);
                // Input_Code and Is_Auto_StockManage are not inserted and must appear as empty
                // strings rather than being left out.
                Assert.Contains("\"Item_Type\":\"G\",\"Item_Code\":\"" + code + "\",\"Item_Name\":\"毛巾\",\"Input_Code\":\"\",\"Unit\":\"条\",\"Purchase_Price\":\"8.20\",\"Create_Date\":\"2026-01-02\"", json);
                Assert.EndsWith("\"Item_Image\":\"/g.png\",\"Cost_Points\":\"150\",\"Is_Auto_StockManage\":\"\",\"Status\":\"1\",\"Shop_Code\":\"000\"}", json);

                Assert.Equal("", s.Get(DataSrc.Json + "get_giftinfo_json.aspx?itemcode=" + code + "X"));
            }
        }

        [Fact]
        public void PaymentInfoJsonSerialisesThePayment()
        {
            string code = Upms.Unique("P");
            Upms.Execute("INSERT INTO va_Payments(PayType_Code,PayType_Name,Status) VALUES(@p0,'银行卡','2')", code);
            using (WebClientSession s = new WebClientSession())
            {
                // The whole answer is compared, so the field order and the quoted Status value "2"
                // are both fixed by this test.
                Assert.Equal("{\"PayType_Code\":\"" + code + "\",\"PayType_Name\":\"银行卡\",\"Status\":\"2\"}", s.Get(DataSrc.Json + "get_paymentinfo_json.aspx?paytypeCode=" + code));
                Assert.Equal("", s.Get(DataSrc.Json + "get_paymentinfo_json.aspx?paytypeCode=" + code + "X"));
            }
        }

        [Fact]
        public void PaymentInterfaceInfoJsonWritesTheInterfaceAndQuotesItsID()
        {
            string id = Upms.Unique("I");
            Upms.Execute("INSERT INTO va_PaymentInterfaces(Interface_ID,Interface_Name,Interface_ConfigPage_URL,Interface_OrderPay_URL,Interface_Refund_URL) VALUES(@p0,'网银','/c.aspx','/p.aspx','/r.aspx')", id);
            using (WebClientSession s = new WebClientSession())
            {
                Assert.Equal("{\"Interface_ID\":\"" + id + "\",\"Interface_Name\":\"网银\",\"Interface_ConfigPage_URL\":\"/c.aspx\",\"Interface_OrderPay_URL\":\"/p.aspx\",\"Interface_Refund_URL\":\"/r.aspx\"}",
                    s.Get(DataSrc.Json + "get_paymentinterfaceinfo_json.aspx?interfaceID=" + id));
                Assert.Equal("", s.Get(DataSrc.Json + "get_paymentinterfaceinfo_json.aspx?interfaceID=" + id + "X"));
                // A value carrying quotes and an OR clause must also give the empty answer, so the
                // quotes may not widen the lookup to other rows.
                Assert.Equal("", s.Get(DataSrc.Json + "get_paymentinterfaceinfo_json.aspx?interfaceID=x%27%20OR%20%271%27=%271"));
            }
        }
    }
}

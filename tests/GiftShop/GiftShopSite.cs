using System;
using System.Collections.Generic;
using Enterprise.Tests.Support;
using Enterprise.Tests.UPMS;
using PRINENOR.Utils;
using Xunit;

namespace Enterprise.Tests.GiftShop
{
    /// <summary>Page paths of the gift shop (012), its members and the gifts and categories the tests store for it.</summary>
    public static class GiftShopSite
    {
        public const string Pages = "012_PRINENORModulesGiftShop/src/";
        public const string LoginPage = "/mycenter/login.aspx";
        public const string Password = "pwd123";

        /// <summary>A new member with the password "pwd123"; returns its ID (the name is "会员" + the ID).</summary>
        public static string NewMember()
        {
            string memberID = Upms.Unique("M");
            Upms.Execute("INSERT INTO va_Members(MemberID,MemberName,MobileNo,Password,Status) VALUES(@p0,@p1,'13900000000',@p2,'1')", memberID, "会员" + memberID, SecurityHelper.Encrypt(Password, CryptProvider.MD5));
            return memberID;
        }

        /// <summary>Opens a member page, is sent to the member login, logs in and comes back.</summary>
        public static string Login(WebClientSession s, string memberID, string password, string page = "shoppingcart.aspx")
        {
            s.Get(Pages + page);
            Assert.Equal(LoginPage, s.LastUrl.AbsolutePath);
            return s.PostBack(new Dictionary<string, string> { { "txtMemberID", memberID }, { "txtPassword", password } }, "btnSubmit");
        }

        /// <summary>A session of a new member, logged in.</summary>
        public static WebClientSession Member(out string memberID)
        {
            memberID = NewMember();
            WebClientSession s = new WebClientSession();
            Login(s, memberID, Password);
            return s;
        }

        /// <summary>A new gift category (status 1 open, 2 closed); returns its code.</summary>
        public static string NewCategory(string name, string status = "1", string prefix = "C")
        {
            string code = Upms.Unique(prefix);
            Upms.Execute("INSERT INTO va_GiftCategories(Category_Code,Category_Name,Status) VALUES(@p0,@p1,@p2)", code, name, status);
            return code;
        }

        /// <summary>A gift (system-basic data) released to the shop with its points and stock; returns the shop gift ID.</summary>
        public static int NewGift(string categoryCode, string name, int points, int stock)
        {
            string code = Upms.Unique("G");
            Upms.Execute("INSERT INTO va_Gifts(Item_Type,Item_Code,Item_Name,Unit,Category_Code,Item_Image,Cost_Points,Status) VALUES('1',@p0,@p1,'个',@p2,'',@p3,'1')", code, name, categoryCode, points);
            Upms.Execute("INSERT INTO va_GiftShop_Gifts(Item_Code,Cost_Points,Stock_Count,Status,Release_Date) VALUES(@p0,@p1,@p2,'1','2026-01-01')", code, points, stock);
            return Convert.ToInt32(Upms.Scalar("SELECT RID FROM va_GiftShop_Gifts WHERE Item_Code=@p0", code));
        }

        /// <summary>Adds a gift to the session's cart through the page; returns its answer.</summary>
        public static string AddToCart(WebClientSession s, int shopGiftID, int quantity)
        {
            return s.Post(Pages + "gift_addtocart.aspx", new Dictionary<string, string> { { "productID", shopGiftID.ToString() }, { "quantity", quantity.ToString() } });
        }
    }
}

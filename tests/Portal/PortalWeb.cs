using System;
using System.IO;
using System.Text.RegularExpressions;
using Enterprise.Tests.ShopCore;
using Enterprise.Tests.Support;
using PRINENOR.Utils;
using PRINENOR.Modules.Portal.Core.Business.CM;
using PRINENOR.Modules.Portal.Core.Models.CM;
using Xunit;
using static Enterprise.Tests.UPMS.Upms;

namespace Enterprise.Tests.Portal
{
    /// <summary>
    /// The portal pages (015/014/016) run in the site; their data is entered here as the program enters it:
    /// portal content through 013's business classes, shops and charge items (no writer in the project) by SQL.
    /// </summary>
    public abstract class PortalWeb : ShopTestBase
    {
        /// <summary>A shop of the given city (code = "S" + tag + suffix).</summary>
        protected string NewShop(string suffix, string cityCode, string cityName, string province = "测试省", string status = "1")
        {
            string code = "S" + Tag + suffix;
            Execute("INSERT INTO va_Shops(Shop_Code,Shop_Name,Status,Province_Code,Province_Name,City_Code,City_Name,City_InputCode,District_Name,Shop_Address) VALUES(@p0,@p1,@p2,'P'+@p3,@p3,@p4,@p5,@p4,'某区',@p6)",
                code, "门店" + Tag + suffix, status, province, cityCode, cityName, "街道" + suffix + "号");
            return code;
        }

        /// <summary>A charge item (RID returned) of a category; released to the portal unless told.</summary>
        protected int NewChargeItem(string code, string name, string categoryCode, string supportAppointment = "1", string released = "1", string itemType = "1")
        {
            Execute("INSERT INTO va_ChargeItems(Item_Type,Item_Code,Item_Name,Unit,Price,Category_Code,Status,Is_ReleasedToPortal,Is_Support_Appointment) VALUES(@p0,@p1,@p2,'次',88,@p3,'1',@p4,@p5)",
                itemType, code, name, categoryCode, released, supportAppointment);
            return Convert.ToInt32(Scalar("SELECT RID FROM va_ChargeItems WHERE Item_Code=@p0", code));
        }

        protected static void NewChargeItemCategory(string code, string name, string path, string isLastNode)
        {
            Execute("INSERT INTO va_ChargeItemCategories(Category_Code,Category_Name,Category_Path,IsLastNode,Status) VALUES(@p0,@p1,@p2,@p3,'1')", code, name, path, isLastNode);
        }

        protected static int NewArticleCategory(string name, int parentID)
        {
            int id; string err;
            Assert.True(new ArticleCategory().Add(new ArticleCategoryInfo { Category_Name = name, Parent_ID = parentID }, out id, out err), err);
            return id;
        }

        /// <summary>An article (status 2 = released) of a category; returns its id.</summary>
        protected static int NewArticle(string title, int categoryID, string status = "2", string attachment = "")
        {
            string err;
            Assert.True(new Article().Add(new ArticleInfo { Title = title, Category_ID = categoryID, Content = "<p>正文" + title + "</p>", Status = status, Attachment = attachment, Create_Date = DateTime.Now }, out err), err);
            return Convert.ToInt32(Scalar("SELECT Article_ID FROM va_Portal_CM_Articles WHERE Title=@p0", title));
        }

        /// <summary>A mobile number no other test uses.</summary>
        protected static string NewMobileNo()
        {
            return "139" + (Math.Abs(Guid.NewGuid().GetHashCode()) % 100000000).ToString("00000000");
        }

        /// <summary>The last verification code the SMS gateway stand-in recorded for the number.</summary>
        protected static string SentCode(string mobileNo)
        {
            string code = null;
            foreach (string line in File.ReadAllLines(Path.Combine(Env.Root, "run", "sms_outbox.txt")))
            {
                string[] cells = line.Split('\t');
                if (cells.Length == 3 && cells[1] == mobileNo)
                    code = Regex.Match(cells[2], @"\d{6}").Value;
            }
            return code;
        }

        /// <summary>The page's text without tags (for checks on what it shows).</summary>
        protected static string Text(string html)
        {
            return Regex.Replace(Regex.Replace(html, "<[^>]*>", " "), @"\s+", " ");
        }
    }
}

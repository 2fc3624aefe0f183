/*
 * Lets shop code run inside the test process the way it runs under the site. The static
 * constructor runs once: it points DBConfig at the site's connection string and gives the
 * AppDomain the application's virtual and physical roots. Each test instance's constructor then
 * installs a fresh HttpContext whose request maps virtual paths onto the site root. Derived tests
 * get a random Tag to keep their rows apart. They also get helpers to seed order rows directly and
 * to turn DataTable cells into comparable strings.
 */
using System;
using System.Data;
using System.IO;
using System.Reflection;
using System.Web;
using System.Web.Hosting;
using Enterprise.Tests.Support;
using Enterprise.Tests.UPMS;
using PRINENOR.Utils;

namespace Enterprise.Tests.ShopCore
{
    /// <summary>
    /// Runs the shop core (017) in the test process as the site runs it: its connection string is the site's
    /// (root Web.config), and a request context maps the shop's resource folders under the site root.
    /// </summary>
    public abstract class ShopTestBase
    {
        /// <summary>
        /// The first 8 hex characters of a new GUID. xUnit builds a new instance per test, so every
        /// test gets its own Tag.
        /// </summary>
        protected readonly string Tag = Guid.NewGuid().ToString("N").Substring(0, 8);
        protected static readonly string Cs = Env.ConnectionString;

        static ShopTestBase()
        {
            // Writes the site's connection string into DBConfig's private static field by
            // reflection. This stops working if the field is renamed or made non-static.
            typeof(PRINENOR.FX.Core.Config.DBConfig).GetField("_ConnectionString", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, Cs);
            // These AppDomain keys give ASP.NET the application's virtual root and physical root.
            // They are set here so that they exist before the first HttpContext is created.
            AppDomain.CurrentDomain.SetData(".appVPath", "/");
            AppDomain.CurrentDomain.SetData(".appPath", Env.Root + "/");
        }

        protected ShopTestBase()
        {
            // A new context per test keeps request state from one test out of the next.
            HttpContext.Current = new HttpContext(new SiteRequest());
        }

        private class SiteRequest : SimpleWorkerRequest
        {
            public SiteRequest() : base("/", Env.Root + "/", "default.aspx", "", new StringWriter()) { }
            /// <summary>
            /// Turns, for example, "/upload/a.jpg" into Root/upload/a.jpg. The leading slash is
            /// trimmed because Path.Combine would otherwise treat the path as rooted and drop Root.
            /// </summary>
            public override string MapPath(string virtualPath) { return Path.Combine(Env.Root, virtualPath.TrimStart('/')); }
        }

        protected static int Count(string sql)
        {
            return Convert.ToInt32(Upms.Scalar(sql));
        }

        /// <summary>Creates a file (and its folder) under the site root, as an upload would leave it.</summary>
        protected static string MakeFile(string virtualFolder, string fileName)
        {
            // The leading slash is trimmed for the same Path.Combine reason as in MapPath.
            string dir = Path.Combine(Env.Root, virtualFolder.TrimStart('/'));
            Directory.CreateDirectory(dir);
            string path = Path.Combine(dir, fileName);
            File.WriteAllText(path, "x");
            return path;
        }

        /// <summary>Stores a shop order and its items as the sale jobs leave them (for the statistics that read them).</summary>
        protected int StoreOrder(string memberID, string status, decimal charges, DateTime date)
        {
            // Order_No joins the member id and the date ticks. Member_Name is set to the Tag so
            // statistics can filter to this test's orders. SCOPE_IDENTITY returns the new Order_ID
            // for StoreItem.
            return Convert.ToInt32(SQLHelper.ExecuteScalar(Cs, CommandType.Text,
                "INSERT INTO va_Shop_Orders(Order_No,MemberID,Member_Name,Order_Status,Order_Charges,Create_Date)VALUES(@No,@MemberID,@Name,@Status,@Charges,@Date);SELECT SCOPE_IDENTITY() AS ID",
                SQLHelper.MakeInParam("@No", SqlDbType.VarChar, memberID + date.Ticks), SQLHelper.MakeInParam("@MemberID", SqlDbType.VarChar, memberID),
                SQLHelper.MakeInParam("@Name", SqlDbType.VarChar, Tag), SQLHelper.MakeInParam("@Status", SqlDbType.VarChar, status),
                SQLHelper.MakeInParam("@Charges", SqlDbType.Decimal, charges), SQLHelper.MakeInParam("@Date", SqlDbType.DateTime, date)));
        }

        protected void StoreItem(int orderID, int productID, int brandID, decimal quantity, decimal charges)
        {
            // The product code and name are built from the product id, and the unit is fixed.
            SQLHelper.ExecuteNonQuery(Cs, CommandType.Text,
                "INSERT INTO va_Shop_Order_Items(Order_ID,Product_ID,Product_Code,Product_Name,Unit,Brand_ID,Quantity,Charges)VALUES(@Order_ID,@Product_ID,@Code,@Name,'件',@Brand_ID,@Quantity,@Charges)",
                SQLHelper.MakeInParam("@Order_ID", SqlDbType.Int, orderID), SQLHelper.MakeInParam("@Product_ID", SqlDbType.Int, productID),
                SQLHelper.MakeInParam("@Code", SqlDbType.VarChar, "S" + productID), SQLHelper.MakeInParam("@Name", SqlDbType.VarChar, "商品" + productID),
                SQLHelper.MakeInParam("@Brand_ID", SqlDbType.Int, brandID), SQLHelper.MakeInParam("@Quantity", SqlDbType.Decimal, quantity),
                SQLHelper.MakeInParam("@Charges", SqlDbType.Decimal, charges));
        }

        protected static object[] Row(DataTable dt, int i, params string[] cols)
        {
            object[] r = new object[cols.Length];
            for (int c = 0; c < cols.Length; c++)
                r[c] = dt.Rows[i][cols[c]] is decimal ? (object)Convert.ToDecimal(dt.Rows[i][cols[c]]).ToString("0.##") : dt.Rows[i][cols[c]].ToString();
            return r;
        }
    }
}

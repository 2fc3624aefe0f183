using System;
using System.Collections.Generic;
using Enterprise.Tests.Support;
using Enterprise.Tests.UPMS;

namespace Enterprise.Tests.SystemBasic
{
    /// <summary>Paths of the 008 data-source pages and the rows the tests store for them.</summary>
    public static class DataSrc
    {
        public const string Json = "008_PRINENORBizComponentsSystemBasic/src/datasrc/";
        public const string DropDown = "008_PRINENORBizComponentsSystemBasic/src/smartdropdownlist_datasrc/";

        /// <summary>A number no other test uses (codes that the pages cast to int).</summary>
        public static string UniqueNumber()
        {
            return (Math.Abs(Guid.NewGuid().GetHashCode()) % 900000000 + 100000000).ToString();
        }

        /// <summary>An employee of the administrator's shop ('000'); returns its code.</summary>
        public static string NewEmployee(string name, string status, string isShow = "1", string shopCode = "000")
        {
            string code = UniqueNumber();
            Upms.Execute("INSERT INTO va_Employees(Employee_Code,Employee_Name,Shop_Code,Input_Code,Status,Is_Show) VALUES(@p0,@p1,@p2,'',@p3,@p4)", code, name, shopCode, status, isShow);
            return code;
        }

        /// <summary>The rows of a drop-down fragment "count|table|": the count and each row's cells joined by '/'.</summary>
        public static List<string> Rows(string fragment, out int count)
        {
            string[] parts = fragment.Split('|');
            count = int.Parse(parts[0]);
            List<string> rows = new List<string>();
            foreach (System.Text.RegularExpressions.Match m in System.Text.RegularExpressions.Regex.Matches(parts[1], "<tr[^>]*>(.*?)</tr>"))
                rows.Add(System.Text.RegularExpressions.Regex.Replace(m.Groups[1].Value, "</td><td>", "/").Replace("<td>", "").Replace("</td>", ""));
            return rows;
        }
    }
}

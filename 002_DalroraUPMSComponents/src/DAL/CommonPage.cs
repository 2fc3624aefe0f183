/*
 * Data access for the CommonPages table of stored page URLs: listing, adding, deleting and
 * updating rows. Each method builds SQL with the shared table prefix and gets the connection
 * string from DBConfig, which loads its settings through the HTTP cache and so needs a request
 * context. Each method runs its command through SqlHelper. Values are passed as parameters, not
 * concatenated into the SQL.
 */
using System.Data;

using System.Data.SqlClient;
using Dalrora.UPMS.Components.Config;
using SqlHelper = PRINENOR.Utils.SQLHelper;
namespace Dalrora.UPMS.Components.DAL {
    public class CommonPage {
        /// <summary>
        /// Working fields overwritten by each method call; nothing in them carries over into the
        /// next call.
        /// </summary>
        private string cmdText;
        private SqlParameter[] parms;

        public DataTable GetCommonPageDataList()
        {
            string sortExpression = "PageURL ASC";
            cmdText = "SELECT * FROM " + DBConfig.Tbfix + "CommonPages ORDER BY " + sortExpression;
            // Returns the first result table, all columns, ordered by URL ascending.
            return SqlHelper.ExecuteDataset(DBConfig.ConnectionString, CommandType.Text, cmdText).Tables[0];
            
        }

        public bool AddCommonPage(string pageURL)
        {
            bool boolResult = true;

            // The URL is sent as a varchar parameter of size 300.
            parms = new SqlParameter[] {
				SqlHelper.MakeInParam("@PageURL",  SqlDbType.VarChar,300,pageURL)
			};

            cmdText = "INSERT INTO " + DBConfig.Tbfix + "CommonPages("
                + "PageURL"
                + ")"
                + "VALUES(@PageURL)";

            int rowsAffected = SqlHelper.ExecuteNonQuery(DBConfig.ConnectionString, CommandType.Text, cmdText, parms);

            // Zero affected rows maps to false, e.g. no row with the given RecordID on delete or
            // update. Any other count gives true.
            if (rowsAffected == 0)
            {
                boolResult = false;
            }

            return boolResult;
        }

        /// <summary>
		/// 删除常用页面
		/// </summary>
		/// <param name="recordID">记录ID</param>
		/// <returns>成功返回True否则False</returns>
		public bool DeleteCommonPage(int recordID)
        {
            bool boolResult = true;

            parms = new SqlParameter[] {
				SqlHelper.MakeInParam("@RecordID",  SqlDbType.Int,4,recordID)
			};

            cmdText = "DELETE FROM " + DBConfig.Tbfix + "CommonPages "
                + "WHERE RecordID=@RecordID";

            int rowsAffected = SqlHelper.ExecuteNonQuery(DBConfig.ConnectionString, CommandType.Text, cmdText, parms);

            if (rowsAffected == 0)
            {
                boolResult = false;
            }

            return boolResult;
        }

        /// <summary>
        /// 更新常用页面
        /// </summary>
        /// <param name="recordID">记录ID</param>
        /// <param name="pageURL">页面URL</param>
        /// <returns>成功返回True否则False</returns>
        public bool UpdateCommonPage(int recordID,string pageURL)
        {
            bool boolResult = true;

            parms = new SqlParameter[] {
				SqlHelper.MakeInParam("@RecordID",  SqlDbType.Int,4,recordID),
                SqlHelper.MakeInParam("@PageURL",  SqlDbType.VarChar,300,pageURL)
			};

            cmdText = "UPDATE " + DBConfig.Tbfix + "CommonPages " +
                "SET PageURL=@PageURL " +                                
                "WHERE RecordID=@RecordID";

            int rowsAffected = SqlHelper.ExecuteNonQuery(DBConfig.ConnectionString, CommandType.Text, cmdText, parms);

            if (rowsAffected == 0)
            {
                boolResult = false;
            }

            return boolResult;

        }

    }
}

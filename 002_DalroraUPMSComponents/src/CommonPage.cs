/*
 * Static wrapper over the common-page data layer. Each method creates a new DAL.CommonPage and
 * returns its result unchanged, with no validation at this level, so listing, adding by URL,
 * updating and deleting by integer record ID all behave exactly as the data layer does.
 */
using System.Data;

namespace Dalrora.UPMS.Components
{
    /// <summary>
    /// 常用页面
    /// </summary>
    public class CommonPage
    {
        /// <summary>
        /// 获取常用页面列表
        /// </summary>
        public static DataTable GetCommonPageDataList()
        {
            // A new data-access object is created on every call, so no instance is shared between
            // calls.
            DAL.CommonPage commonPageDAL = new DAL.CommonPage();
            return commonPageDAL.GetCommonPageDataList();
        }

        /// <summary>
        /// 添加常用页面
        /// </summary>
        public static bool AddCommonPage(string pageURL)
        {
            DAL.CommonPage commonPageDAL = new DAL.CommonPage();
            return commonPageDAL.AddCommonPage( pageURL);
        }

        /// <summary>
        /// 删除常用页面
        /// </summary>

        public static bool DeleteCommonPage(int recordID)
        {
            DAL.CommonPage commonPageDAL = new DAL.CommonPage();
            return commonPageDAL.DeleteCommonPage(recordID);
        }


        /// <summary>
        /// 修改常用页面
        /// </summary>

        public static bool UpdateCommonPage(int recordID, string pageURL)
        {
            DAL.CommonPage commonPageDAL = new DAL.CommonPage();
            return commonPageDAL.UpdateCommonPage(recordID, pageURL);
        }


    }
}

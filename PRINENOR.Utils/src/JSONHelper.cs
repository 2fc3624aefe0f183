using System.Web.Script.Serialization;

namespace PRINENOR.Utils
{
    /// <summary>
    /// JSON助手
    /// </summary>
    public static class JSONHelper
    {
        /// <summary>
        /// 将对象序列化为JSON字符串（公共属性及字段）
        /// </summary>
        /// <param name="obj">待序列化的对象</param>
        public static string ToJson(object obj)
        {
            return new JavaScriptSerializer().Serialize(obj);
        }
    }
}

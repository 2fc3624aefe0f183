namespace PRINENOR.BizComponents.CommonEntities.Enums
{
    /// <summary>
	/// 全局常量类
    /// </summary>
    public class GlobalVariables
    {
        /// <summary>
        /// 总店代码
        /// </summary>
		public const string GLOBAL_SHOP_CODE = "000";

        /// <summary>
        /// 网店代码
        /// </summary>
        public const string ONLINE_SHOP_CODE = "000";

        /// <summary>
        /// 网店名称
        /// </summary>
        public const string ONLINE_SHOP_NAME = "";

        /// <summary>
        /// 默认规格
        /// </summary>
        public const string DEFAULT_ITEM_SPEC = "---";
    }
}

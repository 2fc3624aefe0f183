namespace PRINENOR.BizComponents.CommonEntities
{
	/// <summary>
	/// 缓存
	/// </summary>
	public class Cache
	{
		/// <summary>
		/// Each key's value equals its constant name, so any cached entry can be traced back to the
		/// constant that stored it.
		/// </summary>
		public class CacheKey
		{
			/// <summary>
			/// 系统配置
			/// </summary>
			public const string SYSTEM_BIZCONFIG = "SYSTEM_BIZCONFIG";

			/// <summary>
			/// 短信网关配置
			/// </summary>
			public const string SMS_INTERFACE_CONFIGINFO = "SMS_INTERFACE_CONFIGINFO";

			/// <summary>
			/// 会员信息扩展字段
			/// </summary>
			public const string MEMBERINFO_EXTENDCOLUMNS = "MEMBERINFO_EXTENDCOLUMNS";

			/// <summary>
			/// 充值项目扩展字段
			/// </summary>
			public const string CHARGE_ITEM_EXTENDCOLUMNS = "CHARGE_ITEM_EXTENDCOLUMNS";
		}

		
	}
}

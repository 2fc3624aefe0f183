namespace PRINENOR.BizComponents.CommonEntities
{
	/// <summary>
	/// 会话
	/// </summary>
	public class Session
	{
		/// <summary>
		/// Each key's value equals its constant name. Two keys sharing a value would make their
		/// session entries overwrite each other.
		/// </summary>
		public class SessionKey
		{
			/// <summary>
			/// 操作员登录验证码
			/// </summary>
			public const string OPERATOR_LOGIN_IMAGEVERIFYCODE = "OPERATOR_LOGIN_IMAGEVERIFYCODE";

			/// <summary>
			/// 会员登录验证码
			/// </summary>
			public const string MEMBER_LOGIN_IMAGEVERIFYCODE = "MEMBER_LOGIN_IMAGEVERIFYCODE";

			/// <summary>
			/// 会员登录信息
			/// </summary>
			public const string MEMBER_LOGININFO = "MEMBER_LOGININFO";

			/// <summary>
			/// 系统信任Key
			/// </summary>
			public const string SYSTEM_TICKET = "SYSTEM_TICKET";

			/// <summary>
			/// 导入会员时的错误信息
			/// </summary>
			public const string MEMBER_IMPORTERRORS = "MEMBER_IMPORTERRORS";

			/// <summary>
			/// 导入货品档案时的错误信息
			/// </summary>
			public const string GOODS_DICT_IMPORTERRORS = "GOODS_DICT_IMPORTERRORS";

			/// <summary>
			/// 导入货品初始化库存时的错误信息
			/// </summary>
			public const string GOODS_STOCK_IMPORTERRORS = "GOODS_STOCK_IMPORTERRORS";

			/// <summary>
			/// 导入赠品档案指的错误信息
			/// </summary>
			public const string GIFT_DICT_IMPORTERRORS = "GIFT_DICT_IMPORTERRORS";

			/// <summary>
			/// 导入赠品初始化库存时的错误信息
			/// </summary>
			public const string GIFT_STOCK_IMPORTERRORS = "GIFT_STOCK_IMPORTERRORS";
			/// <summary>
			/// 导入电话本的错误信息
			/// </summary>
			public const string TELBOOKCONTACT_IMPORTERRORS = "TELBOOKCONTACT_IMPORTERRORS";
			/// <summary>
			/// 导入供货商初始化库存时的错误信息
			/// </summary>
			public const string SUPPLIER_IMPORTERRORS = "SUPPLIER_IMPORTERRORS";
			/// <summary>
			/// 导入特约商初始化库存时的错误信息
			/// </summary>
			public const string MERCHANT_IMPORTERRORS = "MERCHANT_IMPORTERRORS";
			/// <summary>
			/// Unlike the other import keys, this one is named as a log, not as an error list.
			/// </summary>
			public const string EMPLOYEE_IMPORTLOG = "EMPLOYEE_IMPORTLOG";

			/// <summary>
			/// 发送短信指定的会员ID字符串
			/// </summary>
			public const string SMS_MEMBERIDSTRING = "SMS_MEMBERIDSTRING";

			/// <summary>
			/// 已发手机
			/// </summary>
			public const string SMS_TAKEDMOBILENOS = "SMS_TAKEDMOBILENOS";

			/// <summary>
			/// 已发服务卡
			/// </summary>
			public const string SMS_TAKEDSERVICECARDS = "SMS_TAKEDSERVICECARDS";

			/// <summary>
			/// 系统维护登录
			/// </summary>
			public const string SYSTEM_MAINTENANCE_LOGININFO = "SYSTEM_MAINTENANCE_LOGININFO";

			/// <summary>
			/// 微信JSSDK支付的预支付订单暂存
			/// </summary>
			public const string WEIXIN_PAY_JSSDK_TEMPORDERINFO = "WEIXIN_PAY_JSSDK_TEMPORDERINFO";


		}

		
	}
}

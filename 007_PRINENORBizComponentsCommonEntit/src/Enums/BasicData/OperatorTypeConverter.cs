using System;

namespace PRINENOR.BizComponents.CommonEntities.Enums.BasicData
{
	/// <summary>
	/// 操作员类型值转换类
	/// </summary>
	public class OperatorTypeConverter
	{
		/// <summary>
		/// 转换值到文本
		/// </summary>
		/// <param name="value"></param>
		/// <returns></returns>
		public static string Convert_Value_ToText(string value)
		{
			// Enum.Parse ignores case and accepts a name or a number, so "member" and "1" both
			// give Member. Null throws, and an unknown name throws too.
			OperatorType item = (OperatorType)System.Enum.Parse(typeof(OperatorType), value.ToString(), true);
			switch (item)
			{
				case OperatorType.Member:
					return "会员";
				case OperatorType.ShopOperator:
					return "商家";
				case OperatorType.System:
					return "系统";
				// Reached only for a number with no named member, such as "5", which Enum.Parse
				// accepts; the raw input is then returned unchanged.
				default:
					return value.ToString();
			}
		}

        /// <summary>
        /// 转换值到文本(第二人称)
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        public static string Convert_Value_ToText2(string value)
        {
            OperatorType item = (OperatorType)System.Enum.Parse(typeof(OperatorType), value.ToString(), true);
            switch (item)
            {
                // Only the member wording differs from Convert_Value_ToText, which suits text
                // addressed to the member.
                case OperatorType.Member:
                    return "您";
                case OperatorType.ShopOperator:
                    return "商家";
                case OperatorType.System:
                    return "系统";
                default:
                    return value.ToString();
            }
        }


		/// <summary>
		/// 转换值到文本
		/// </summary>
		/// <param name="value"></param>
		/// <param name="showColor"></param>
		/// <returns></returns>
		public static string Convert_Value_ToText(string value,bool showColor)
		{
			// Every known type gets the same black font tag; without showColor the plain text is given.
			if (!showColor)
				return Convert_Value_ToText(value);
			OperatorType item = (OperatorType)System.Enum.Parse(typeof(OperatorType), value.ToString(), true);
			switch (item)
			{
				case OperatorType.Member:
					return "<font color='#000000'>会员</font>";
				case OperatorType.ShopOperator:
					return "<font color='#000000'>商家</font>";
				case OperatorType.System:
					return "<font color='#000000'>系统</font>";
				default:
					return value.ToString();
			}
		}
		
	}
}

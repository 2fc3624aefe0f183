/*
 * Turns a stored yes/no value, given as a name or number, into display text, optionally inside a
 * font tag.
 */
using System;

namespace PRINENOR.BizComponents.CommonEntities.Enums
{
	/// <summary>
	/// 是否枚举   类
	/// </summary>
	public class YesNoConverter
	{
		/// <summary>
		/// 转换值到文本
		/// </summary>
		/// <param name="value"></param>
		/// <param name="showColor">是否显示颜色</param>
		/// <returns></returns>
		public static string Convert_Value_ToText(string value, bool showColor)
		{
			// Null and "" return "" before parsing.
			if (string.IsNullOrEmpty(value))
			{
				return "";
			}

			// Case is ignored, so "yes" and "1" both give Yes; unknown names throw, while "5"
			// reaches default and is echoed.
			YesNo item = (YesNo)System.Enum.Parse(typeof(YesNo), value.ToString(), true);

			if (showColor)
			{
				switch (item)
				{
					case YesNo.No:
						return "<font color='#000000'>否</font>";
					case YesNo.Yes:
						return "<font color='green'>是</font>";
					default:
						return value.ToString();
				}
			}
			else
			{
				switch (item)
				{
					case YesNo.No:
						return "否";
					case YesNo.Yes:
						return "是";
					default:
						return value.ToString();
				}
			}
		}
	}
}

using System;

namespace PRINENOR.BizComponents.CommonEntities.Enums
{
	/// <summary>
	/// 字典数据状态值转换类
	/// </summary>
	public class DictDataStatusConverter
	{
		/// <summary>
		/// 转换值到文本
		/// </summary>
		/// <param name="value"></param>
		/// <returns></returns>
		public static string Convert_Value_ToText(string value)
		{
			// Accepts a name or a number, ignoring case; null and "" are returned as they are, and
			// an unknown name throws before the switch is reached.
			if (string.IsNullOrEmpty(value))
				return value;
			DictDataStatus item = (DictDataStatus)System.Enum.Parse(typeof(DictDataStatus), value.ToString(), true);
			switch (item)
			{
				case DictDataStatus.Enabled:
					return "正常";
				case DictDataStatus.Disabled:
					return "停用";
				// A number outside 1 and 2, such as "3", parses without error and is echoed back
				// as given.
				default:
					return value.ToString();
			}
		}

		/// <summary>
		/// 转换值到文本
		/// </summary>
		/// <param name="value"></param>
		/// <param name="showColor">是否显示颜色</param>
		/// <returns></returns>
		public static string Convert_Value_ToText(string value, bool showColor)
		{
			// Enabled is shown green and Disabled grey; without showColor, and for null or "", the
			// plain overload answers.
			if (!showColor || string.IsNullOrEmpty(value))
				return Convert_Value_ToText(value);
			DictDataStatus item = (DictDataStatus)System.Enum.Parse(typeof(DictDataStatus), value.ToString(), true);
			switch (item)
			{
				case DictDataStatus.Enabled:
					return "<font color='green'>正常</font>";
				case DictDataStatus.Disabled:
					return "<font color='#aaaaaa'>停用</font>";
				default:
					return value.ToString();
			}
		}

	}
}

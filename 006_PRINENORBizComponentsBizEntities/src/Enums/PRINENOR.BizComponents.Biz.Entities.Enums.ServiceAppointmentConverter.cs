/*
 * Defines the appointment status codes 1 to 3; WaitConfirm is an alias holding the same value as
 * NewAppointment.
 */
using System;

namespace PRINENOR.BizComponents.Biz.Entities.Enums
{
	public class ServiceAppointmentConverter
    {
        /// <summary>
        /// 服务预约的状态
        /// </summary>
        public class AppointmentStatusConverter
        {
            /// <summary>
            /// 将数据库中的值转成要显示的值
            /// </summary>
            public static string Convert_Value_ToText(string value, bool showColor)
            {
                //将数据库中的值转换成枚举值
                if (string.IsNullOrEmpty(value))
                {
                    return value;
                }
                // Parsing ignores case and accepts a name or a number: "2" and "confirmed" both
                // give Confirmed, and "WaitConfirm" gives value 1 and so shows 待确认. An unknown
                // name throws ArgumentException, while an undefined number such as "7" parses and
                // falls through to default.
                ServiceAppointment.AppointmentStatus valueEnum = (ServiceAppointment.AppointmentStatus)Enum.Parse(typeof(ServiceAppointment.AppointmentStatus), value.ToString(), true);

                if (showColor)
                {
                    switch (valueEnum)
                    {
                        case ServiceAppointment.AppointmentStatus.NewAppointment:
                            return "<font color='#000000'>待确认</font>";
                        case ServiceAppointment.AppointmentStatus.Confirmed:
                            return "<font color='green'>已确认</font>";
                        case ServiceAppointment.AppointmentStatus.Canceled:
                            return "<font color='#aaaaaa'>已取消</font>";
                        default:
                            return value.ToString();
                    }

                }
                else
                {
                    switch (valueEnum)
                    {
                        case ServiceAppointment.AppointmentStatus.NewAppointment:
                            return "待确认";
                        case ServiceAppointment.AppointmentStatus.Confirmed:
                            return "已确认";
                        case ServiceAppointment.AppointmentStatus.Canceled:
                            return "已取消";
                        default:
                            return value.ToString();
                    }
                }
            }
        }
    }
}

namespace PRINENOR.BizComponents.Biz.Entities.Enums
{
    public class ServiceAppointment
    {
        /// <summary>
        /// 服务预约的状态
        /// </summary>
        public enum AppointmentStatus
        {
            /// <summary>
            /// Stored status values are these numbers or their names; the converter parses either
            /// form, ignoring case.
            /// </summary>
            NewAppointment = 1,
            Confirmed = 2,
            Canceled = 3,
            /// <summary>
            /// 待确认（NewAppointment 的其它叫法）
            /// </summary>
            WaitConfirm = NewAppointment,
        }
    }
}

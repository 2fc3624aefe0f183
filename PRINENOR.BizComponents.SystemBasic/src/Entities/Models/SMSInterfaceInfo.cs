using System;

namespace PRINENOR.BizComponents.SystemBasic.Entities.Models
{
    /// <summary>
    /// 短信接口
    /// </summary>
    [Serializable]
    public class SMSInterfaceInfo
    {
        /// <summary>
        /// 接口编号
        /// </summary>
        public string Interface_ID { get; set; }

        /// <summary>
        /// 接口名称
        /// </summary>
        public string Interface_Name { get; set; }

        /// <summary>
        /// 验证码发送页面地址（站内相对地址）
        /// </summary>
        public string Interface_VerificationCodeSendPage_URL { get; set; }
    }
}

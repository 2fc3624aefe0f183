/*
 * Posts the given parameters as an HTML form to an SMS gateway and treats the exact reply "ok" as
 * success. Any exception or other reply returns false, with a prefixed message in result. A
 * vfycode parameter is handed to MobileVerificationCode only after a successful send, so a code is
 * stored for later checking only if the message went out.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Net;
using System.Text;

namespace PRINENOR.Modules.MobileVerify
{
    /// <summary>
    /// 短信发送
    /// </summary>
    public static class SMS
    {
        /// <summary>
        /// 将参数以表单方式提交到短信接口页面；接口返回“ok”为发送成功。
        /// 参数含验证码（biztype、mobileno、vfycode）时，发送成功后保存该验证码以备校验。
        /// </summary>
        /// <param name="url">短信接口页面地址</param>
        /// <param name="urlParams">提交的参数</param>
        /// <param name="result">返回接口的应答或错误信息</param>
        public static bool PostToSMSInterface(string url, Dictionary<string, string> urlParams, out string result)
        {
            // A null urlParams, an unreachable url or an HTTP error status all throw inside this
            // block, so the caller gets a false return rather than an exception.
            try
            {
                NameValueCollection form = new NameValueCollection();
                foreach (KeyValuePair<string, string> param in urlParams)
                {
                    form.Add(param.Key, param.Value);
                }
                using (WebClient client = new WebClient())
                {
                    // UploadValues sends the fields url-encoded and returns the raw reply bytes,
                    // which are decoded as UTF-8 whatever charset the gateway declares.
                    result = Encoding.UTF8.GetString(client.UploadValues(url, "POST", form));
                }
            }
            catch (Exception ex)
            {
                result = "短信发送失败：" + ex.Message;
                return false;
            }
            // The comparison is exact and case-sensitive with no trimming, so a reply such as
            // "OK", or "ok" followed by a newline, counts as a failure.
            if (result != "ok")
            {
                result = "短信发送失败：" + result;
                return false;
            }

            string vfyCode;
            if (urlParams.TryGetValue("vfycode", out vfyCode))
            {
                // When vfycode is present, biztype and mobileno must also be keys, or the indexer
                // throws KeyNotFoundException after the SMS was already sent.
                MobileVerificationCode.AddVerificationCode(urlParams["biztype"], urlParams["mobileno"], vfyCode);
            }
            return true;
        }
    }
}

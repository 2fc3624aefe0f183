/*
 * Stores and checks SMS verification codes per business type and mobile number. A caller makes a
 * six-digit code with GetNewVerificationCode, records it with AddVerificationCode after sending,
 * and later validates the user's input with CheckVerificationCode, which looks only at the newest
 * record for that pair and enforces the VALID_MINUTES window. DeleteOldVerificationCodes removes
 * all records for the pair. Database errors are rethrown with CODE_PATH and the method name
 * prefixed to the message.
 */
using System;
using System.Data;
using PRINENOR.Utils;
using PRINENOR.FX.Core.Config;

namespace PRINENOR.Modules.MobileVerify
{
    /// <summary>
    /// 手机验证码（va_MobileVerificationCodes）：业务类型 1 会员注册，3 服务预约
    /// </summary>
    public static class MobileVerificationCode
    {
        private const string CODE_PATH = "Modules.MobileVerify.MobileVerificationCode.";

        /// <summary>
        /// 验证码有效期（分钟）
        /// </summary>
        public const int VALID_MINUTES = 10;

        private const string SQL_INSERT = "INSERT INTO va_MobileVerificationCodes(BizType,MobileNo,VerificationCode,Create_Date)VALUES(@BizType,@MobileNo,@VerificationCode,@Create_Date)";
        /// <summary>
        /// Picks the newest record by RID, so once a newer code is saved, earlier codes for the
        /// same type and number no longer pass.
        /// </summary>
        private const string SQL_GET_LATEST = "SELECT TOP 1 VerificationCode,Create_Date FROM va_MobileVerificationCodes WHERE BizType=@BizType AND MobileNo=@MobileNo ORDER BY RID DESC";
        private const string SQL_DELETE = "DELETE FROM va_MobileVerificationCodes WHERE BizType=@BizType AND MobileNo=@MobileNo";

        /// <summary>
        /// Shared across threads; System.Random is not thread-safe, so each use takes a lock on it.
        /// </summary>
        private static readonly Random random = new Random();

        /// <summary>
        /// 生成新的验证码（6位数字）
        /// </summary>
        public static string GetNewVerificationCode()
        {
            lock (random)
            {
                // Next(0, 1000000) yields 0 to 999999, and the format pads to six digits, so 42
                // becomes "000042".
                return random.Next(0, 1000000).ToString("000000");
            }
        }

        /// <summary>
        /// 保存已发送的验证码
        /// </summary>
        /// <param name="bizType">业务类型</param>
        /// <param name="mobileNo">手机号</param>
        /// <param name="verificationCode">验证码</param>
        public static void AddVerificationCode(string bizType, string mobileNo, string verificationCode)
        {
            try
            {
                // Create_Date is the server's local time, which is what the expiry check compares
                // against DateTime.Now.
                SQLHelper.ExecuteNonQuery(DBConfig.ConnectionString, CommandType.Text, SQL_INSERT,
                    SQLHelper.MakeInParam("@BizType", SqlDbType.VarChar, bizType),
                    SQLHelper.MakeInParam("@MobileNo", SqlDbType.VarChar, mobileNo),
                    SQLHelper.MakeInParam("@VerificationCode", SqlDbType.VarChar, verificationCode),
                    SQLHelper.MakeInParam("@Create_Date", SqlDbType.DateTime, DateTime.Now));
            }
            catch (Exception ex)
            {
                throw new Exception(CODE_PATH + "AddVerificationCode(...):" + ex.Message);
            }
        }

        /// <summary>
        /// 校验验证码：须与该手机号该业务最近发送的验证码一致，且未过有效期
        /// </summary>
        /// <param name="bizType">业务类型</param>
        /// <param name="mobileNo">手机号</param>
        /// <param name="verificationCode">验证码</param>
        /// <param name="result">返回校验结果说明</param>
        public static bool CheckVerificationCode(string bizType, string mobileNo, string verificationCode, out string result)
        {
            try
            {
                DataTable dt = SQLHelper.ExecuteDataset(DBConfig.ConnectionString, CommandType.Text, SQL_GET_LATEST,
                    SQLHelper.MakeInParam("@BizType", SqlDbType.VarChar, bizType),
                    SQLHelper.MakeInParam("@MobileNo", SqlDbType.VarChar, mobileNo ?? string.Empty)).Tables[0];
                // Checks run in this order: missing record, then mismatch, then expiry, so a wrong
                // code entered against an expired record reports 验证码错误.
                if (dt.Rows.Count == 0)
                {
                    result = "验证码不存在，请先获取验证码！";
                    return false;
                }
                // A null or empty input never passes; otherwise the input must equal the stored
                // text exactly.
                if (string.IsNullOrEmpty(verificationCode) || dt.Rows[0]["VerificationCode"].ToString() != verificationCode)
                {
                    result = "验证码错误！";
                    return false;
                }
                // A code is still accepted at exactly VALID_MINUTES after creation: created at
                // minute 0, a check at minute 10 passes, and one a second later fails.
                if (Convert.ToDateTime(dt.Rows[0]["Create_Date"]).AddMinutes(VALID_MINUTES) < DateTime.Now)
                {
                    result = "验证码已过期！";
                    return false;
                }
                // Callers can read result as "ok" only when true is returned.
                result = "ok";
                return true;
            }
            catch (Exception ex)
            {
                throw new Exception(CODE_PATH + "CheckVerificationCode(...):" + ex.Message);
            }
        }

        /// <summary>
        /// 删除该手机号该业务的验证码
        /// </summary>
        /// <param name="bizType">业务类型</param>
        /// <param name="mobileNo">手机号</param>
        public static void DeleteOldVerificationCodes(string bizType, string mobileNo)
        {
            try
            {
                // Deletes every record for the type and number, not only expired ones; a null
                // number is matched as an empty string.
                SQLHelper.ExecuteNonQuery(DBConfig.ConnectionString, CommandType.Text, SQL_DELETE,
                    SQLHelper.MakeInParam("@BizType", SqlDbType.VarChar, bizType),
                    SQLHelper.MakeInParam("@MobileNo", SqlDbType.VarChar, mobileNo ?? string.Empty));
            }
            catch (Exception ex)
            {
                throw new Exception(CODE_PATH + "DeleteOldVerificationCodes(...):" + ex.Message);
            }
        }
    }
}

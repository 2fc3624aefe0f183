/*
 * Checks a caller's encrypted token by decrypting it with SecurityHelper's DES provider and
 * splitting it on '|'. It passes only when the timestamp is at most one hour old and the first
 * field equals a fixed password. Otherwise it returns false, with the reason in errorMsg.
 */
using System;
using PRINENOR.Utils;

namespace Dalrora.ProductStat.ClassLibrary
{
    public class InterfaceUtils
    {
        /// <summary>
        /// 接口调用密码验证
        /// </summary>
        /// <param name="encryptedPwd"></param>
        /// <param name="errorMsg"></param>
        /// <returns></returns>
        public static  bool InterfacePasswordCheck(string encryptedPwd,out string errorMsg)
        {

            errorMsg = null;

            //传过来的密钥
            string encryptedString = encryptedPwd;
            //密钥解密
            string decryptedString = SecurityHelper.Decrypt(encryptedString, CryptProvider.Des); //"pwd|c|2014-07-29 10:41:52"

            string retString = decryptedString;
            // The decrypted text needs at least three fields: password, a second field that plays
            // no part in the result, and a timestamp; fewer make the indexing throw instead of
            // returning false.
            string[] pwdElements = retString.Split(new char[] { '|' });
            string pwd = pwdElements[0]; //"pwd";
            string rPwd = pwdElements[1]; //"c"
            string time = pwdElements[2]; //"2014-07-29 10:41:52"

            // An unparseable timestamp makes DateTime.Parse throw rather than return false.
            DateTime paramTime = DateTime.Parse(time);

            DateTime now = DateTime.Now;

            TimeSpan ts = now - paramTime;
            // Only age in the past is limited: 30 minutes old gives 0.5 and passes, 61 minutes
            // gives about 1.02 and fails, and a future time gives a negative span and passes.
            if (ts.TotalHours > 1)
            {
                errorMsg = "时间戳无效！";
                return false;
            }



            if (pwd != "INTERFACE_PASSWORD_PLACEHOLDER")
            {
                errorMsg = "接口调用密码无效！";
                return false;
            }



            return true;


        }


    }
}

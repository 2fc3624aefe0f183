/*
 * Validates an interface password token. The argument is decrypted through SecurityHelper with the
 * TripleDes provider and split on '|'. The third field is parsed as the time the token was made.
 * The check passes only if that time is no more than one hour old and the first field equals a
 * fixed value; errorMsg gives the reason for a false result.
 */
using System;
using System.Web;
using PRINENOR.Utils;

namespace Dalrora.CustomerCenter.ClassLibrary
{
    public class InterfaceUtils
    {
        /// <summary>
        /// 校验接口调用密码
        /// </summary>
        /// <param name="encryptedPwd"></param>
        /// <param name="errorMsg"></param>
        /// <returns></returns>
        public static bool InterfacePasswordCheck(string encryptedPwd, out string errorMsg)
        {
            errorMsg = null;
            string decryptedPwd = SecurityHelper.Decrypt(encryptedPwd, CryptProvider.TripleDes);
            // A decrypted string with fewer than three fields throws an IndexOutOfRangeException
            // here instead of returning false.
            string[] arr = decryptedPwd.Split('|');
            string pwd = arr[0];
            string datastr = arr[1];
            string dgstr = arr[2];
            DateTime ctDT = DateTime.Parse(dgstr);
            DateTime accessDT = DateTime.Now;
            // Only an age over one hour fails: a token made 90 minutes ago gives TotalHours 1.5
            // and is rejected, while one made 59 minutes ago passes.
            TimeSpan ts = accessDT - ctDT;
            //时间戳 
            if (ts.TotalHours > 1)//1小时以前的时间戳无效！
            {
                errorMsg = "时间戳无效！";
                return false;
            }
            //校验密码
            if (pwd != "<interface-password>")
            {
                errorMsg = "接口调用密码无效！";
                return false;
            }

            return true;
        }
    }
}

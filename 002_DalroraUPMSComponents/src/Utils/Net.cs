/*
 * Works out the client's IPv4 address for the current request. It prefers the first entry of
 * X-Forwarded-For, then REMOTE_ADDR, then UserHostAddress, and returns the chosen value only if
 * IsIP accepts it. Anything else, including any exception such as a missing HttpContext, yields
 * 127.0.0.1.
 */
using System;
using System.Web;
using System.Text.RegularExpressions;

namespace Dalrora.UPMS.Components.Utils
{
    public class Net
    {
        /// <summary>
        /// 获得用户IP
        /// </summary>
        public static string GetClientIP()
        {
            try
            {
                object obj_temp = HttpContext.Current.Request.ServerVariables["HTTP_X_FORWARDED_FOR"];
                string str_temp = null;
                if (obj_temp != null)
                {
                    str_temp = obj_temp.ToString().Split(',')[0].Trim();
                }
                if (string.IsNullOrEmpty(str_temp))
                {
                    str_temp = HttpContext.Current.Request.ServerVariables["REMOTE_ADDR"];
                }
                if (string.IsNullOrEmpty(str_temp))
                {
                    str_temp = HttpContext.Current.Request.UserHostAddress;
                }
                if (!string.IsNullOrEmpty(str_temp))
                {
                    // A non-empty candidate that fails IsIP is not retried with the later sources;
                    // the method falls back to 127.0.0.1.
                    if (Net.IsIP(str_temp))
                        return str_temp;
                }
                return "127.0.0.1";
            }
            catch { return "127.0.0.1"; }
        }
        /// <summary> 
        /// 判断是否是IP地址 
        /// </summary> 
        public static bool IsIP(string ip)
        {
            return Regex.IsMatch(ip, @"^((2[0-4]\d|25[0-5]|[01]?\d\d?)\.){3}(2[0-4]\d|25[0-5]|[01]?\d\d?)$");
        }
    }
}

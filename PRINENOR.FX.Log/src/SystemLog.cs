/*
 * Appends one tab-separated line per call to a daily log file under the site's logs folder. Debug,
 * Info and Error differ only in the level label they pass. All three go through Write, which
 * builds the line and then creates the folder and appends under one static lock shared by every
 * caller in the process.
 */
using System;
using System.IO;
using System.Text;
using System.Web;

namespace PRINENOR.FX.Log
{
    /// <summary>
    /// 系统日志：按日写入站点目录下的 logs/system_yyyyMMdd.log（级别、时间、关键点、内容各占一段）
    /// </summary>
    public class SystemLog
    {
        private static readonly object locker = new object();

        /// <summary>
        /// 记录调试信息
        /// </summary>
        public static void Debug(string keyPoint, string content)
        {
            Write("DEBUG", keyPoint, content);
        }

        /// <summary>
        /// 记录一般信息
        /// </summary>
        public static void Info(string keyPoint, string content)
        {
            Write("INFO", keyPoint, content);
        }

        /// <summary>
        /// 记录错误信息
        /// </summary>
        public static void Error(string keyPoint, string content)
        {
            Write("ERROR", keyPoint, content);
        }

        private static void Write(string level, string keyPoint, string content)
        {
            // The ASP.NET application path is used when it is set; when it is null, as in a
            // process not hosted by ASP.NET, the process base directory is used.
            string folder = Path.Combine(HttpRuntime.AppDomainAppPath ?? AppDomain.CurrentDomain.BaseDirectory, "logs");
            // The line is built before taking the lock, so only folder creation and the file
            // append are serialized.
            string line = level + "\t" + DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + "\t" + keyPoint + "\t" + content + Environment.NewLine;
            // Because the lock object is static, appends from concurrent requests in this process
            // are not interleaved inside one line.
            lock (locker)
            {
                Directory.CreateDirectory(folder);
                // The file name carries the day, so each calendar day starts a new file, and
                // AppendAllText creates the file on its first write.
                File.AppendAllText(Path.Combine(folder, "system_" + DateTime.Now.ToString("yyyyMMdd") + ".log"), line, Encoding.UTF8);
            }
        }
    }
}

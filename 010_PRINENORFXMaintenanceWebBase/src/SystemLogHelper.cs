/*
 * Provides one shared logger object, created on first use, whose Debug, Info and Error methods
 * pass the key point and content straight to SystemLog.
 */
using PRINENOR.FX.Log;


namespace PRINENOR.FX.Maintenance.WebBase
{
    /// <summary>
    /// 日志记录
    /// </summary>
    public class SystemLogHelper
    {
        static readonly object locker = new object();
        private static SystemLogHelper uniqueInstance;

        private SystemLogHelper()
        {
           
        }

        public static SystemLogHelper GetInstance()
        {
            // The outer check skips the lock once the instance exists; the inner one stops two
            // threads that both saw null from each creating an instance.
            if (uniqueInstance == null)
            {
                lock (locker)
                {
                    if (uniqueInstance == null)
                    {
                        uniqueInstance = new SystemLogHelper();
                    }
                }
            }
            return uniqueInstance;
        }

        public void Debug(string keyPoint, string content)
        {
            SystemLog.Debug(  keyPoint,  content);
        }
        public void Info(string keyPoint, string content)
        {
            SystemLog.Info(keyPoint, content);
        }
        public void Error(string keyPoint, string content)
        {
            SystemLog.Error(keyPoint, content);
        }
    }
}

// Stand-in for FSManager.Components.API, the entry of the separate web file manager (not in this tree) that
// the maintenance console (009 fsmanage.aspx) hands off to. GetSpaceUsed really walks the folder; Prepare keeps
// the hand-off figures in the session, where the stand-in page fs/Default.aspx (Web.cs) shows them.
using System;
using System.IO;
using System.Web;

namespace FSManager.Components
{
    /// <summary>
    /// 文件管理器接口
    /// </summary>
    public class API
    {
        /// <summary>
        /// 会话中保存交接信息的键
        /// </summary>
        public const string SessionKey = "FSMANAGER_PREPAREINFO";

        /// <summary>
        /// 统计目录（含子目录）的已用空间（字节），并返回其中的文件夹数与文件数
        /// </summary>
        public static double GetSpaceUsed(string path, out long folderSize, out long fileSize)
        {
            folderSize = 0;
            fileSize = 0;
            double used = 0;
            foreach (FileSystemInfo info in new DirectoryInfo(path).EnumerateFileSystemInfos("*", SearchOption.AllDirectories))
            {
                if (info is FileInfo)
                {
                    fileSize++;
                    used += ((FileInfo)info).Length;
                }
                else
                {
                    folderSize++;
                }
            }
            return used;
        }

        /// <summary>
        /// 为文件管理器准备本次交接的应用、根目录与空间信息
        /// </summary>
        public static void Prepare(string appKey, string webPath, double maxSpace, double used, long folderSize, long fileSize)
        {
            HttpContext.Current.Session[SessionKey] = new PrepareInfo
            {
                AppKey = appKey,
                WebPath = webPath,
                MaxSpace = maxSpace,
                Used = used,
                FolderCount = folderSize,
                FileCount = fileSize
            };
        }
    }

    /// <summary>
    /// 交接信息
    /// </summary>
    [Serializable]
    public class PrepareInfo
    {
        public string AppKey;
        public string WebPath;
        public double MaxSpace;
        public double Used;
        public long FolderCount;
        public long FileCount;
    }
}

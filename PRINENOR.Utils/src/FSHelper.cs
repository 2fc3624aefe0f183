using System.IO;

namespace PRINENOR.Utils
{
    /// <summary>
    /// 文件系统助手
    /// </summary>
    public static class FSHelper
    {
        /// <summary>
        /// 删除文件（文件不存在时不做任何操作）
        /// </summary>
        /// <param name="filePath">文件的物理路径</param>
        public static void DeleteFile(string filePath)
        {
            if (!string.IsNullOrEmpty(filePath) && File.Exists(filePath))
                File.Delete(filePath);
        }
    }
}

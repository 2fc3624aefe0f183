using ICSharpCode.SharpZipLib.Zip;

namespace PRINENOR.FX.Upgrade.Core.Utils
{
    /// <summary>
    /// Zip压缩助手
    /// </summary>
    public class SharpZip
    {
        /// <summary>
        /// 将Zip文件解压到目标目录（目录不存在时创建，同名文件覆盖）
        /// </summary>
        /// <param name="zipFile">Zip文件的物理路径</param>
        /// <param name="targetFolder">目标目录的物理路径</param>
        public static void UnpackFiles(string zipFile, string targetFolder)
        {
            new FastZip().ExtractZip(zipFile, targetFolder, null);
        }
    }
}

/*
 * Thin wrappers over System.IO for deleting, reading and writing text files with a named encoding.
 * A missing file is not an error for delete or read: delete does nothing and read returns an empty
 * string. Read and write wrap any exception in a new Exception whose message is a fixed prefix
 * plus the original message.
 */
using System;
using System.Text;
using System.IO;

namespace PRINENOR.Utils
{
    /// <summary>
    /// 文件系统助手
    /// </summary>
    public class FSHelper
    {
        /// <summary>
        /// 删除文件（文件不存在时不做任何操作）
        /// </summary>
        /// <param name="filePath">文件的物理路径</param>
        public static void DeleteFile(string filePath)
        {
            // Null or empty paths return before File.Exists is called.
            if (!string.IsNullOrEmpty(filePath) && File.Exists(filePath))
                File.Delete(filePath);
        }

        public static string ReadFile(string filePath, string encoding)
        {
            try
            {
                if (!File.Exists(filePath))
                {
                    return string.Empty;
                }
                else
                {
                    StringBuilder fileSrcCode = new StringBuilder(); ;
                    string strLine = string.Empty;

                    // Encoding.GetEncoding throws for an unknown name, which then surfaces through
                    // the catch below with the prefix.
                    using (StreamReader sr = new StreamReader(filePath, Encoding.GetEncoding(encoding)))
                    {
                        while ((strLine = sr.ReadLine()) != null)
                        {
                            // AppendLine adds Environment.NewLine after each line, so LF and CRLF
                            // endings both come back as the platform newline, and the text ends
                            // with a newline whenever the file has any line.
                            fileSrcCode.AppendLine(strLine);
                        }
                        sr.Close();
                    }

                    return fileSrcCode.ToString();
                }

            }
            catch (Exception ex)
            {
                // The new exception carries only text; the original exception is not attached to
                // it.
                throw new Exception("BLL.FSOperation.ReadFile : " + ex.Message);
            }
        }

        public static void WriteFile(string filePath, string fileSrcCode, string fileEncoding)
        {
            try
            {
                // append is false, so an existing file is replaced. WriteLine adds a newline after
                // fileSrcCode.
                using (StreamWriter sw = new StreamWriter(filePath, false, Encoding.GetEncoding(fileEncoding)))
                {
                    sw.WriteLine(fileSrcCode);
                    sw.Close();
                }
            }
            catch (Exception ex)
            {
                throw new Exception("BLL.FSOperation.WriteFile : " + ex.Message);
            }
        }
    }
}

/*
 * Builds an XML Spreadsheet in memory with XmlWriter, one Worksheet per DataTable. Each sheet has
 * a header row of column names, then one Row per DataRow. The workbook then replaces the current
 * response as an .xls download, and the response ends. WriteCell emits each cell as Cell/Data with
 * an ss:Type of String or Number.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.IO;
using System.Text;
using System.Web;
using System.Xml;

namespace PRINENOR.Utils
{
    /// <summary>
    /// Excel助手
    /// </summary>
    public class ExcelHelper
    {
        /// <summary>
        /// 将数据表导出为Excel文件（XML电子表格，每个数据表一个工作表）并输出到当前响应，随后结束响应
        /// </summary>
        /// <param name="fileName">下载文件名（不含扩展名，为空时取“export”）</param>
        /// <param name="dtList">要导出的数据表</param>
        /// <param name="sheetNames">工作表名称（逗号分割），为空时取各数据表的TableName</param>
        public static void ExportToExcel_AspNet(string fileName, List<DataTable> dtList, string sheetNames)
        {
            // Names are split on commas without trimming, so "A, B" names the second sheet " B".
            // With "A,B" and three tables, the third sheet takes its TableName, or Sheet3 when
            // that is empty.
            string[] names = string.IsNullOrEmpty(sheetNames) ? new string[0] : sheetNames.Split(',');
            StringWriter sw = new StringWriter();
            // A StringWriter reports UTF-16, so the writer would declare that encoding. The
            // declaration is omitted here and a UTF-8 one is prepended when the response is
            // written.
            using (XmlWriter xw = XmlWriter.Create(sw, new XmlWriterSettings { OmitXmlDeclaration = true }))
            {
                const string ns = "urn:schemas-microsoft-com:office:spreadsheet";
                xw.WriteProcessingInstruction("mso-application", "progid=\"Excel.Sheet\"");
                xw.WriteStartElement("Workbook", ns);
                // Declares the ss prefix for the same namespace as the default one. Namespaced
                // attributes such as ss:Name and ss:Type need a prefix, because unprefixed
                // attributes are in no namespace.
                xw.WriteAttributeString("xmlns", "ss", null, ns);
                for (int i = 0; i < dtList.Count; i++)
                {
                    DataTable dt = dtList[i];
                    xw.WriteStartElement("Worksheet", ns);
                    xw.WriteAttributeString("Name", ns, i < names.Length ? names[i] : (string.IsNullOrEmpty(dt.TableName) ? "Sheet" + (i + 1) : dt.TableName));
                    xw.WriteStartElement("Table", ns);

                    //表头
                    xw.WriteStartElement("Row", ns);
                    foreach (DataColumn col in dt.Columns)
                    {
                        WriteCell(xw, ns, "String", col.ColumnName);
                    }
                    xw.WriteEndElement();

                    //数据行
                    foreach (DataRow row in dt.Rows)
                    {
                        xw.WriteStartElement("Row", ns);
                        foreach (DataColumn col in dt.Columns)
                        {
                            object value = row[col];
                            if (value == DBNull.Value)
                            {
                                WriteCell(xw, ns, "String", "");
                            }
                            else if (Type.GetTypeCode(col.DataType) >= TypeCode.SByte && Type.GetTypeCode(col.DataType) <= TypeCode.Decimal)
                            {
                                WriteCell(xw, ns, "Number", Convert.ToString(value, CultureInfo.InvariantCulture));
                            }
                            else
                            {
                                WriteCell(xw, ns, "String", Convert.ToString(value, CultureInfo.InvariantCulture));
                            }
                        }
                        xw.WriteEndElement();
                    }

                    xw.WriteEndElement();
                    xw.WriteEndElement();
                }
                xw.WriteEndElement();
            }

            HttpResponse response = HttpContext.Current.Response;
            // Clear drops page output already buffered, so the file is not mixed with HTML. End
            // then stops the request, so code after this method does not run.
            response.Clear();
            response.ContentType = "application/vnd.ms-excel";
            response.ContentEncoding = Encoding.UTF8;
            // The file name is URL-encoded as UTF-8 so Chinese names survive the header, and .xls
            // is always appended.
            response.AddHeader("Content-Disposition", "attachment; filename=" + HttpUtility.UrlEncode(string.IsNullOrEmpty(fileName) ? "export" : fileName, Encoding.UTF8) + ".xls");
            response.Write("<?xml version=\"1.0\" encoding=\"utf-8\"?>\r\n" + sw.ToString());
            response.End();
        }

        private static void WriteCell(XmlWriter xw, string ns, string type, string text)
        {
            xw.WriteStartElement("Cell", ns);
            xw.WriteStartElement("Data", ns);
            xw.WriteAttributeString("Type", ns, type);
            xw.WriteString(text);
            xw.WriteEndElement();
            xw.WriteEndElement();
        }
    }
}

/*
 * Two XML file helpers. One loads a file into a DataSet through DataSet.ReadXml. The other
 * rewrites a config file in place: it sets the value attribute of the appSettings entry keyed
 * ConnectionString to a fixed string and saves the result back to the same path.
 */
using System.Data;
using System.Xml;

namespace Dalrora.UPMS.Components.Utils
{
    public class XmlHelper
    {
        //读取xml文档并把它放到DataSet中
        public static DataSet ReadXmlByDataSet(string xmlFileName)
        {
            DataSet ds = new DataSet();
            ds.ReadXml(xmlFileName);
            return ds;
        }

        //修改xml的某个节点值
        public static void EditXml(string xmlFileName)
        {
            XmlDocument xmlDoc = new XmlDocument();
            // A null resolver stops Load from fetching external DTDs or entities referenced by the
            // file.
            xmlDoc.XmlResolver = null;
            xmlDoc.Load(xmlFileName);
            string strXPath = @"//appSettings";
            // Only the first appSettings element anywhere in the document is edited.
            XmlNode node = xmlDoc.SelectSingleNode(strXPath);

            XmlNodeList childNodeList = node.ChildNodes;
            if (childNodeList.Count > 0)
            {
                foreach (XmlNode childNode in childNodeList)
                {
                    // Attributes is null for non-element children such as comments, so those
                    // children are skipped.
                    if (childNode.Attributes != null && childNode.Attributes["key"].InnerText == "ConnectionString")
                    {
                        childNode.Attributes["value"].Value = "server=(local);uid=sa;pw=YOUR_PASSWORD;database=northwind;";
                    }
                }
            }
            // Save runs even when nothing matched, rewriting the file from the loaded document.
            xmlDoc.Save(xmlFileName);
        }
    }
}

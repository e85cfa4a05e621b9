/*
 * Wraps a single secure key for XML transport. GetSerialization writes a GetEmailMessageInputParam
 * root holding one SecureKey element, either into a caller's writer or into a returned string.
 * LoadSerialization parses a string and copies the SecureKey child's text back.
 */
using System;
using System.Linq;
using System.Text;
using System.Xml;

namespace CommonLibrary
{
    #region GetEmailMessageInputParam

    /// <summary>
    /// GetEmailMessageInputParam
    /// </summary>
    [Serializable]
    public class GetEmailMessageInputParam
    {
        /// <summary>
        /// Constructor
        /// </summary>
        public GetEmailMessageInputParam()
        {
            // Starts as an empty string, so an unset key serializes as an empty element.
            this.SecureKey = string.Empty;
        }
        /// <summary>
        /// SecureKey
        /// </summary>
        public string SecureKey { get; set; }

        /// <summary>
        /// GetSerialization by xml
        /// </summary>
        public string GetSerialization()
        {
            StringBuilder strBuilder = new StringBuilder();
            XmlWriter myXmlTextWriter = XmlWriter.Create(strBuilder, ObjectHelperClass.GetXMLSetting());
            this.GetSerialization(myXmlTextWriter);

            // Output may still be buffered in the writer until it is flushed and closed.
            myXmlTextWriter.Flush();
            myXmlTextWriter.Close();

            return strBuilder.ToString();
        }

        /// <summary>
        /// GetSerialization
        /// </summary>
        /// <param name="myXmlTextWriter">myXmlTextWriter</param>
        public void GetSerialization(XmlWriter myXmlTextWriter)
        {
            // The root name written here is not checked when loading, so any root holding a
            // SecureKey child loads.
            myXmlTextWriter.WriteStartElement("GetEmailMessageInputParam");

            myXmlTextWriter.WriteStartElement("SecureKey");
            myXmlTextWriter.WriteString(this.SecureKey);
            myXmlTextWriter.WriteEndElement();

            myXmlTextWriter.WriteEndElement();
        }

        /// <summary>
        /// LoadSerialization from xml data
        /// </summary>
        /// <param name="serialization">xml</param>
        public void LoadSerialization(string serialization)
        {
            XmlDocument doc = new XmlDocument();
            // External entities and DTDs named in the input are not resolved.
            doc.XmlResolver = null;
            doc.LoadXml(serialization);
            this.LoadSerialization(doc.DocumentElement);
        }

        /// <summary>
        /// LoadSerialization
        /// </summary>
        /// <param name="node">xmlNode</param>
        private void LoadSerialization(XmlNode node)
        {
            // If the SecureKey element is absent, the previous value stays; for example, "<a/>"
            // leaves the key empty on a fresh object.
            XmlNode tmpNode = node.SelectSingleNode("SecureKey");
            if (tmpNode != null)
            {
                this.SecureKey = tmpNode.InnerText;
            }
        }
    }

    #endregion
}

/*
 * Holds a secure key and an integer ID and round-trips them through XML. The string
 * GetSerialization builds a writer over a StringBuilder and passes it to the writer overload,
 * which emits a GetEmailMessageInputParam root with SecureKey and ID children. LoadSerialization
 * parses a string and reads those children from whatever root it finds, because the root's name is
 * never checked.
 */
using System;
using System.Linq;
using System.Text;
using System.Xml;

namespace CommonLibrary
{
    #region DeleteEmailMessageInputParam

    /// <summary>
    /// DeleteEmailMessageInputParam
    /// </summary>
    [Serializable]
    public class DeleteEmailMessageInputParam
    {
        /// <summary>
        /// Constructor
        /// </summary>
        public DeleteEmailMessageInputParam()
        {
            // Starts empty, so a fresh object writes an empty SecureKey element; ID starts at 0.
            this.SecureKey = string.Empty;
        }
        /// <summary>
        /// SecureKey
        /// </summary>
        public string SecureKey { get; set; }

        /// <summary>
        /// ID
        /// </summary>
        public int ID { get; set; }

        /// <summary>
        /// GetSerialization by xml
        /// </summary>
        public string GetSerialization()
        {
            StringBuilder strBuilder = new StringBuilder();
            XmlWriter myXmlTextWriter = XmlWriter.Create(strBuilder, ObjectHelperClass.GetXMLSetting());
            this.GetSerialization(myXmlTextWriter);

            // The writer may hold buffered output, so it is flushed and closed before the builder
            // is read; otherwise the returned string could be cut short.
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
            // The writer is left open and unflushed, so a caller can embed this element in a
            // larger document and keep ownership of the writer.
            myXmlTextWriter.WriteStartElement("GetEmailMessageInputParam");

            myXmlTextWriter.WriteStartElement("SecureKey");
            myXmlTextWriter.WriteString(this.SecureKey);
            myXmlTextWriter.WriteEndElement();

            myXmlTextWriter.WriteStartElement("ID");
            myXmlTextWriter.WriteString(this.ID.ToString());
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
            // With no resolver, the parser does not fetch external entities or DTDs that the input
            // refers to.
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
            XmlNode tmpNode = node.SelectSingleNode("SecureKey");
            if (tmpNode != null)
            {
                this.SecureKey = tmpNode.InnerText;
            }

            tmpNode = node.SelectSingleNode("ID");
            if (tmpNode != null)
            {
                // Non-numeric text throws FormatException and out-of-range text throws
                // OverflowException; by then SecureKey has already been assigned, so the object is
                // left partly loaded.
                this.ID = Convert.ToInt32(tmpNode.InnerText);
            }
        }
    }

    #endregion
}

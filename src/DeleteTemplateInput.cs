/*
 * Holds a template ID and a secure key and round-trips them through XML. The writer overload
 * writes an EmailTemplateOutput root with TempateID and SecureKey children. LoadSerialization
 * reads the same child names back under any root. The string overload wraps the writer overload
 * and returns the builder's text.
 */
using System;
using System.Linq;
using System.Text;
using System.Xml;

namespace CommonLibrary
{
    #region DeleteTemplateInput

    /// <summary>
    /// DeleteTemplateInput
    /// </summary>
    [Serializable]
    public class DeleteTemplateInput
    {
        /// <summary>
        /// Constructor
        /// </summary>
        public DeleteTemplateInput()
        {
            // -1 is the value kept when a loaded document has no TempateID element, and it is
            // written as "-1" if never set.
            this.TempateID = -1;
            this.SecureKey = string.Empty;
        }

        /// <summary>
        /// TempateID
        /// </summary>
        public int TempateID { get; set; }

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

            // Closing the writer pushes out any buffered text, so the builder is only read after
            // both calls.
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
            myXmlTextWriter.WriteStartElement("EmailTemplateOutput");

            myXmlTextWriter.WriteStartElement("TempateID");
            myXmlTextWriter.WriteString(this.TempateID.ToString());
            myXmlTextWriter.WriteEndElement();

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
            // Clearing the resolver stops external resources named in the input from being fetched
            // during parsing.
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
            // Matches only a direct child of the root, and only the first one if it is repeated.
            // For example, "<x><TempateID>12</TempateID></x>" sets 12 and leaves SecureKey
            // unchanged.
            XmlNode tmpNode = node.SelectSingleNode("TempateID");
            if (tmpNode != null)
            {
                // Text that is not a valid Int32 throws here before SecureKey is read.
                this.TempateID = Convert.ToInt32(tmpNode.InnerText);
            }

            tmpNode = node.SelectSingleNode("SecureKey");
            if (tmpNode != null)
            {
                this.SecureKey = tmpNode.InnerText;
            }
        }
    }

    #endregion
}

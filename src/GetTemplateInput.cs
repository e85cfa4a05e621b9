/*
 * Carries an admin flag and a secure key through XML. The writer overload writes a
 * GetTemplateInput root with IsAdmin as "1" or "0" and then SecureKey. LoadSerialization reads
 * both children back under any root name. The string overload collects the writer overload's
 * output in a StringBuilder.
 */
using System;
using System.Linq;
using System.Text;
using System.Xml;

namespace CommonLibrary
{
    #region GetTemplateInput

    /// <summary>
    /// GetTemplateInput
    /// </summary>
    [Serializable]
    public class GetTemplateInput
    {
        /// <summary>
        /// Constructor
        /// </summary>
        public GetTemplateInput()
        {
            this.SecureKey = string.Empty;
            // False is also what results when a loaded IsAdmin element holds anything other than
            // "1".
            this.IsAdmin = false;
        }

        /// <summary>
        /// IsAdmin
        /// </summary>
        public bool IsAdmin { get; set; }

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

            // Flush and Close must come before ToString so buffered text reaches the builder.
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
            myXmlTextWriter.WriteStartElement("GetTemplateInput");

            myXmlTextWriter.WriteStartElement("IsAdmin");
            // The flag is stored as "1" or "0" rather than "True" or "False", and the loader below
            // expects that form.
            myXmlTextWriter.WriteString(this.IsAdmin ? "1" : "0");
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
            doc.XmlResolver = null;
            // Malformed XML throws here, before any property changes.
            doc.LoadXml(serialization);
            this.LoadSerialization(doc.DocumentElement);
        }

        /// <summary>
        /// LoadSerialization
        /// </summary>
        /// <param name="node">xmlNode</param>
        private void LoadSerialization(XmlNode node)
        {
            XmlNode tmpNode = node.SelectSingleNode("IsAdmin");
            if (tmpNode != null)
            {
                // Only the exact text "1" gives true. "true", " 1" or an empty element all give
                // false, and a missing element keeps the current value.
                this.IsAdmin = tmpNode.InnerText == "1";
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

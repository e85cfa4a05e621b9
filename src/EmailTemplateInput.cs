/*
 * Pairs a Template with a SecureKey string and converts both to and from an EmailTemplateInput XML
 * element. Writing lets Template.GetSerialization write the template and then adds a SecureKey
 * child. Loading reads SecureKey first, then passes a child named EmailTempate, when present, to
 * Template.LoadSerialization.
 */
using System;
using System.Text;
using System.Xml;

namespace CommonLibrary
{
    [Serializable]
    public class EmailTemplateInput
    {
        /// <summary>
        /// The template is created here so serialization can call into it straight away. Setting
        /// EmailTemplate to null would make GetSerialization throw.
        /// </summary>
        public EmailTemplateInput()
        {
            SecureKey = string.Empty;
            EmailTemplate = new Template();
        }
        public string SecureKey
        { get; set; }

        public Template EmailTemplate
        { get; set; }

        public string GetSerialization()
        {
            StringBuilder sb = new StringBuilder();
            XmlWriter myXmlTextWriter = XmlWriter.Create(sb, ObjectHelperClass.GetXMLSetting());
            GetSerialization(myXmlTextWriter);

            myXmlTextWriter.Flush();
            myXmlTextWriter.Close();
            return sb.ToString();
        }
        public void GetSerialization(XmlWriter myXmlTextWriter)
        {
            myXmlTextWriter.WriteStartElement("EmailTemplateInput");
            EmailTemplate.GetSerialization(myXmlTextWriter);

            myXmlTextWriter.WriteStartElement("SecureKey");
            myXmlTextWriter.WriteString(SecureKey);
            myXmlTextWriter.WriteEndElement();

            myXmlTextWriter.WriteEndElement();
        }
        public void LoadSerialization(string serialization)
        {
            XmlDocument Doc = new XmlDocument();
            Doc.LoadXml(serialization);
            LoadSerialization(Doc.DocumentElement);
        }
        private void LoadSerialization(XmlNode node)
        {
            XmlNode childNode;

            childNode = node.SelectSingleNode("SecureKey");
            if (childNode != null)
            {
                this.SecureKey = childNode.InnerText;
            }
            // The lookup uses this exact name. If no matching child exists, the existing Template
            // is left as it was.
            childNode = node.SelectSingleNode("EmailTempate");
            if (childNode != null)
            {
                this.EmailTemplate.LoadSerialization(childNode.OuterXml);
            }
        }
    }
}

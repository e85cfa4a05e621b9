/*
 * Carries a single template ID and converts it to and from XML. Writing produces an
 * EmailTemplateOutput element with a TempateID child, and loading reads that child from whatever
 * root element it is given.
 */
using System;
using System.Text;
using System.Xml;

namespace CommonLibrary
{
    [Serializable]
    public class EmailTemplateOuput
    {

        public EmailTemplateOuput()
        {
            // -1 stays in place whenever no TempateID element is loaded.
            TempateID = -1;
        }
        public int TempateID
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
            myXmlTextWriter.WriteStartElement("EmailTemplateOutput");
            myXmlTextWriter.WriteStartElement("TempateID");
            myXmlTextWriter.WriteString(TempateID.ToString());
            myXmlTextWriter.WriteEndElement();
            myXmlTextWriter.WriteEndElement();
        }
        public void LoadSerialization(string serialization)
        {
            XmlDocument Doc = new XmlDocument();
            Doc.LoadXml(serialization);
            LoadSerialization(Doc.DocumentElement);
        }
        /// <summary>
        /// The root element's name is not checked. Non-numeric text throws FormatException from
        /// Convert.ToInt32, and a missing element keeps the current ID.
        /// </summary>
        private void LoadSerialization(XmlNode node)
        {
            XmlNode childNode;
            childNode = node.SelectSingleNode("TempateID");
            if (childNode != null)
            {
                this.TempateID = Convert.ToInt32(childNode.InnerText);
            }
        }
    }
}

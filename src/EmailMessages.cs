/*
 * A list of EmailMessage objects that serializes to an EmailMessages element with one child
 * element per message. Loading turns every child of the root element, whatever its name, into a
 * new message appended to the list.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Xml;

namespace CommonLibrary
{
    [Serializable]
    public class EmailMessages : List<EmailMessage>
    {
        public EmailMessages()
        {

        }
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
            myXmlTextWriter.WriteStartElement("EmailMessages");

            foreach (EmailMessage message in this)
            {
                message.GetSerialization(myXmlTextWriter);
            }
            myXmlTextWriter.WriteEndElement();
        }
        /// <summary>
        /// Existing items are kept, so loading into a non-empty list adds to it. Each child is
        /// re-parsed from its OuterXml through EmailMessage.LoadSerialization.
        /// </summary>
        public void LoadSerialization(string sXML)
        {
            XmlDocument Doc = new XmlDocument();
            Doc.LoadXml(sXML);
            XmlNode Node = Doc.DocumentElement;

            foreach (XmlNode Child in Node.ChildNodes)
            {
                EmailMessage message = new EmailMessage();
                message.LoadSerialization(Child.OuterXml);
                this.Add(message);
            }
        }
    }
}

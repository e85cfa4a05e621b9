/*
 * Bundles an EmailMessage with a secure key for XML transport. When writing, the
 * SaveEmailMessageInputParam root is started, the message writes its own content into the same
 * writer, and SecureKey follows. When loading, the child named EmailMessage is handed to the
 * message's own string loader as a separate document, and SecureKey is read afterwards.
 */
using System;
using System.Linq;
using System.Text;
using System.Xml;

namespace CommonLibrary
{
    #region SaveEmailMessageInputParam

    /// <summary>
    /// SaveEmailMessageInputParam
    /// </summary>
    [Serializable]
    public class SaveEmailMessageInputParam
    {
        /// <summary>
        /// Constructor
        /// </summary>
        public SaveEmailMessageInputParam()
        {
            // The message exists from construction, so loading fills this instance and serializing
            // without setting a message still works.
            this.MailMessage = new EmailMessage();
            this.SecureKey = string.Empty;
        }

        /// <summary>
        /// MailMessage
        /// </summary>
        public EmailMessage MailMessage { get; set; }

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

            myXmlTextWriter.Flush();
            // The nested message's output is in the same buffer, so closing here completes both.
            myXmlTextWriter.Close();

            return strBuilder.ToString();
        }

        /// <summary>
        /// GetSerialization
        /// </summary>
        /// <param name="myXmlTextWriter">myXmlTextWriter</param>
        public void GetSerialization(XmlWriter myXmlTextWriter)
        {
            myXmlTextWriter.WriteStartElement("SaveEmailMessageInputParam");

            // The message writes its content inside the root before SecureKey. Loading expects
            // this content to sit in an element named EmailMessage.
            this.MailMessage.GetSerialization(myXmlTextWriter);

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
            doc.LoadXml(serialization);
            this.LoadSerialization(doc.DocumentElement);
        }

        /// <summary>
        /// LoadSerialization
        /// </summary>
        /// <param name="node">xmlNode</param>
        private void LoadSerialization(XmlNode node)
        {
            // Looks for a direct child named EmailMessage; if none is found, the message keeps its
            // current contents.
            XmlNode tmpNode = node.SelectSingleNode("EmailMessage");
            if (tmpNode != null)
            {
                // OuterXml passes the element with its own tags, so the message's loader parses it
                // as a standalone document whose root is EmailMessage.
                this.MailMessage.LoadSerialization(tmpNode.OuterXml);
            }

            // SecureKey is read after the message, so an exception thrown while loading the
            // message leaves the key unchanged.
            tmpNode = node.SelectSingleNode("SecureKey");
            if (tmpNode != null)
            {
                this.SecureKey = tmpNode.InnerText;
            }
        }
    }

    #endregion
}

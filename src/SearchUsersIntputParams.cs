/*
 * Holds a login email and password, a secure key and three search fields (email, first name, last
 * name) for a user search. It converts them to and from a SearchUsersIntputParams XML element,
 * with each value becoming the text of one child element. Loading reads the same six names back.
 * All properties start empty and are written unconditionally, so a freshly built object serializes
 * to six empty elements.
 */
using System;
using System.Text;
using System.Xml;

namespace CommonLibrary
{
    [Serializable]
    public class SearchUsersIntputParams
    {
        /// <summary>
        /// Empty strings rather than null, so WriteString in GetSerialization always has a value to
        /// write.
        /// </summary>
        public SearchUsersIntputParams()
        {
            SecureKey = string.Empty;
            LoginUserEmail = string.Empty;
            LoginUserPassword = string.Empty;
            SearchEmail = string.Empty;
            SearchFirstName = string.Empty;
            SearchLastName = string.Empty;
        }
        public string SecureKey
        {
            get;
            set;
        }
        public string LoginUserEmail
        {
            get;
            set;
        }
        public string LoginUserPassword
        {
            get;
            set;
        }
        public string SearchEmail
        {
            get;
            set;
        }
        public string SearchFirstName
        {
            get;
            set;
        }
        public string SearchLastName
        {
            get;
            set;
        }
        /// <summary>
        /// Builds the XML into a StringBuilder. Flush and Close must run before ToString so that no
        /// buffered output is lost.
        /// </summary>
        public string GetSerialization()
        {
            StringBuilder sb = new StringBuilder();
            XmlWriter myXmlTextWriter = XmlWriter.Create(sb, ObjectHelperClass.GetXMLSetting());
            GetSerialization(myXmlTextWriter);

            myXmlTextWriter.Flush();
            myXmlTextWriter.Close();
            return sb.ToString();
        }
        /// <summary>
        /// The write order is SearchEmail, SearchFirstName, SearchLastName, LoginUserPassword,
        /// LoginUserEmail, SecureKey. The reader looks elements up by name, so this order can
        /// change without breaking loading.
        /// </summary>
        public void GetSerialization(XmlWriter myXmlTextWriter)
        {
            myXmlTextWriter.WriteStartElement("SearchUsersIntputParams");

            myXmlTextWriter.WriteStartElement("SearchEmail");
            myXmlTextWriter.WriteString(this.SearchEmail);
            myXmlTextWriter.WriteEndElement();

            myXmlTextWriter.WriteStartElement("SearchFirstName");
            myXmlTextWriter.WriteString(this.SearchFirstName);
            myXmlTextWriter.WriteEndElement();

            myXmlTextWriter.WriteStartElement("SearchLastName");
            myXmlTextWriter.WriteString(this.SearchLastName);
            myXmlTextWriter.WriteEndElement();

            myXmlTextWriter.WriteStartElement("LoginUserPassword");
            myXmlTextWriter.WriteString(this.LoginUserPassword);
            myXmlTextWriter.WriteEndElement();

            myXmlTextWriter.WriteStartElement("LoginUserEmail");
            myXmlTextWriter.WriteString(this.LoginUserEmail);
            myXmlTextWriter.WriteEndElement();

            myXmlTextWriter.WriteStartElement("SecureKey");
            myXmlTextWriter.WriteString(this.SecureKey);
            myXmlTextWriter.WriteEndElement();

            myXmlTextWriter.WriteEndElement();
        }
        /// <summary>
        /// Accepts a full XML document string. Malformed XML throws XmlException from LoadXml
        /// before any property changes.
        /// </summary>
        public void LoadSerialization(string serialization)
        {
            XmlDocument Doc = new XmlDocument();
            Doc.LoadXml(serialization);
            LoadSerialization(Doc.DocumentElement);
        }
        /// <summary>
        /// Each element is optional. A missing one keeps the property's current value, and an
        /// element that is present but empty sets the property to an empty string.
        /// </summary>
        private void LoadSerialization(XmlNode node)
        {
            XmlNode childNode;
            childNode = node.SelectSingleNode("SearchEmail");
            if (childNode != null)
            {
                this.SearchEmail = childNode.InnerText;
            }
            childNode = node.SelectSingleNode("SearchFirstName");
            if (childNode != null)
            {
                this.SearchFirstName = childNode.InnerText;
            }
            childNode = node.SelectSingleNode("SearchLastName");
            if (childNode != null)
            {
                this.SearchLastName = childNode.InnerText;
            }
            childNode = node.SelectSingleNode("LoginUserEmail");
            if (childNode != null)
            {
                this.LoginUserEmail = childNode.InnerText;
            }
            childNode = node.SelectSingleNode("LoginUserPassword");
            if (childNode != null)
            {
                this.LoginUserPassword = childNode.InnerText;
            }
            childNode = node.SelectSingleNode("SecureKey");
            if (childNode != null)
            {
                this.SecureKey = childNode.InnerText;
            }
        }
    }
}

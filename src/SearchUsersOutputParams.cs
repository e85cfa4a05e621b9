/*
 * Wraps a UserList and converts it to and from a SearchUsersOutputParams XML element. The list's
 * contents are handled by UserList's own GetSerialization and LoadSerialization.
 */
using System;
using System.Text;
using System.Xml;

namespace CommonLibrary
{
    [Serializable]
    public class SearchUsersOutputParams
    {
        public SearchUsersOutputParams()
        {
            // Created here so GetSerialization can write the list straight away.
            UserList = new UserList();
        }

        public UserList UserList
        {
            get;
            set;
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
            myXmlTextWriter.WriteStartElement("SearchUsersOutputParams");

            this.UserList.GetSerialization(myXmlTextWriter);

            myXmlTextWriter.WriteEndElement();
        }
        public void LoadSerialization(string serialization)
        {
            XmlDocument Doc = new XmlDocument();
            Doc.LoadXml(serialization);
            LoadSerialization(Doc.DocumentElement);
        }
        /// <summary>
        /// Only a child named UserList is read. If it is missing, the list keeps what it already
        /// holds.
        /// </summary>
        private void LoadSerialization(XmlNode node)
        {
            XmlNode childNode;

            childNode = node.SelectSingleNode("UserList");
            if (childNode != null)
            {
                UserList.LoadSerialization(childNode.OuterXml);//---customer info
            }
        }
    }
}

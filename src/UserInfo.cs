/*
 * Models a user record and a list of users, written to and read from XML by hand.
 * UserInfo.GetSerialization(XmlWriter) writes a User element with UserID, FirstName, LastName and
 * Email children, and null strings are written as empty elements. The string overload runs that
 * method on a StringBuilder-backed writer built from ObjectHelperClass.GetXMLSetting(). UserList
 * wraps its items in a UserList root. On load it turns each child's OuterXml into a new UserInfo
 * and appends it, so names on both sides must match.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Xml;

namespace CommonLibrary
{
    /// <summary>
    /// A user record, written to XML under a "User" element.
    /// </summary>
    [Serializable]
    public class UserInfo
    {
        public UserInfo()
        {
            // A UserInfo loaded from XML that lacks one of the children keeps that child's default
            // from here.
            this.UserID = -1;
            this.FirstName = string.Empty;
            this.LastName = string.Empty;
            this.Email = string.Empty;
        }

        public int UserID { get; set; }
        public string FirstName { get; set; }
        public string LastName { get; set; }
        public string Email { get; set; }

        #region Serialization & Deserialization

        public string GetSerialization()
        {
            StringBuilder sb = new StringBuilder();
            XmlWriter myXmlTextWriter = XmlWriter.Create(sb, ObjectHelperClass.GetXMLSetting());
            GetSerialization(myXmlTextWriter);

            // The writer may buffer output, so it is flushed and closed before the builder's text
            // is returned.
            myXmlTextWriter.Flush();
            myXmlTextWriter.Close();
            return sb.ToString();
        }

        public void GetSerialization(XmlWriter myXmlTextWriter)
        {
            // The loader never checks this root name; it looks up only the child names written
            // below.
            myXmlTextWriter.WriteStartElement("User");

            myXmlTextWriter.WriteStartElement("UserID");
            myXmlTextWriter.WriteString(this.UserID.ToString());
            myXmlTextWriter.WriteEndElement();

            myXmlTextWriter.WriteStartElement("FirstName");
            // Null names and e-mail are written as empty elements, so they load back as empty
            // strings.
            myXmlTextWriter.WriteString(this.FirstName != null ? this.FirstName : string.Empty);
            myXmlTextWriter.WriteEndElement();

            myXmlTextWriter.WriteStartElement("LastName");
            myXmlTextWriter.WriteString(this.LastName != null ? this.LastName : string.Empty);
            myXmlTextWriter.WriteEndElement();

            myXmlTextWriter.WriteStartElement("Email");
            myXmlTextWriter.WriteString(this.Email != null ? this.Email : string.Empty);
            myXmlTextWriter.WriteEndElement();

            myXmlTextWriter.WriteEndElement();
        }

        public void LoadSerialization(string serialization)
        {
            // Malformed input makes LoadXml throw XmlException, which reaches the caller
            // unhandled.
            XmlDocument xmlDoc = new XmlDocument();
            xmlDoc.LoadXml(serialization);
            this.LoadSerialization(xmlDoc.DocumentElement);
        }

        private void LoadSerialization(XmlNode node)
        {
            // SelectSingleNode with a bare name finds a direct child only. Empty or non-numeric
            // UserID text makes Convert.ToInt32 throw FormatException.
            XmlNode subNode = node.SelectSingleNode("UserID");
            if (subNode != null)
            {
                this.UserID = Convert.ToInt32(subNode.InnerText);
            }

            subNode = node.SelectSingleNode("FirstName");
            if (subNode != null)
            {
                this.FirstName = subNode.InnerText;
            }

            subNode = node.SelectSingleNode("LastName");
            if (subNode != null)
            {
                this.LastName = subNode.InnerText;
            }

            subNode = node.SelectSingleNode("Email");
            if (subNode != null)
            {
                this.Email = subNode.InnerText;
            }
        }
        #endregion
    }

    /// <summary>
    /// Users written under a "UserList" root, one "User" child per item.
    /// </summary>
    [Serializable]
    public class UserList : List<UserInfo>
    {
        public UserList()
        {
        }

        #region Serialization & Deserialization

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
            myXmlTextWriter.WriteStartElement("UserList");
            foreach (UserInfo item in this)
            {
                item.GetSerialization(myXmlTextWriter);
            }
            myXmlTextWriter.WriteEndElement();
        }

        /// <summary>
        /// Users are added after any the list already holds.
        /// </summary>
        public void LoadSerialization(string sXML)
        {
            XmlDocument xd = new XmlDocument();
            xd.LoadXml(sXML);

            // Every child node yields one UserInfo in document order, and its element name is not
            // checked.
            foreach (XmlNode myDataEntryNode in xd.DocumentElement.ChildNodes)
            {
                UserInfo item = new UserInfo();
                // The child is parsed again as a document of its own, so it becomes the
                // DocumentElement the user loader reads.
                item.LoadSerialization(myDataEntryNode.OuterXml);
                this.Add(item);
            }
        }
        #endregion
    }
}

/*
 * Carries a user's key, email, password, app version, software type and user ID and round-trips
 * them as one WebVersionHelper element. Strings go out as element text with null written as empty,
 * the Software enum is written as its integer value, and loading parses the whole string and
 * copies over only the children that are present.
 */
using System;
using System.Text;
using System.Xml;

namespace CommonLibrary
{
    [Serializable]
    public class WebVersionHelper
    {
        public WebVersionHelper()
        {
            // Defaults are empty strings, the MyHomeSoftware type and a UserID of -1; loading
            // keeps these for any element the XML lacks.
            this.SecureKey = string.Empty;
            this.Email = string.Empty;
            this.Password = string.Empty;
            this.AppVersion = "1.0.0.0";
            this.Software = SoftwareTypes.MyHomeSoftware;
            this.UserID = -1;
        }

        /// <summary>
        /// Unlike the parameterless constructor, this one stores null strings as given;
        /// GetSerialization still writes them as empty text.
        /// </summary>
        public WebVersionHelper(string secureKey, string email, string password, string appVersion, SoftwareTypes software, int userID)
        {
            this.SecureKey = secureKey;
            this.Email = email;
            this.Password = password;
            this.AppVersion = appVersion;
            this.Software = software;
            this.UserID = userID;
        }

        public string SecureKey
        {
            get;
            set;
        }

        public string Email
        {
            get;
            set;
        }

        public string Password
        {
            get;
            set;
        }

        public string AppVersion
        {
            get;
            set;
        }

        public SoftwareTypes Software
        {
            get;
            set;
        }

        public int UserID { set; get; }

        #region Serialization & Deserialization

        public string GetSerialization()
        {
            StringBuilder sb = new StringBuilder();
            XmlWriter myXmlTextWriter = XmlWriter.Create(sb, ObjectHelperClass.GetXMLSetting());

            // Start the doc
            GetSerialization(myXmlTextWriter);

            myXmlTextWriter.Flush();
            myXmlTextWriter.Close();
            return sb.ToString();
        }

        /// <summary>
        /// Writes into a writer the caller owns and neither flushes nor closes it; the string
        /// overload does both.
        /// </summary>
        public void GetSerialization(XmlWriter myXmlTextWriter)
        {
            // Start the doc
            myXmlTextWriter.WriteStartElement("WebVersionHelper");

            myXmlTextWriter.WriteStartElement("SecureKey");
            myXmlTextWriter.WriteString(this.SecureKey != null ? this.SecureKey : string.Empty);
            myXmlTextWriter.WriteEndElement();

            myXmlTextWriter.WriteStartElement("Email");
            myXmlTextWriter.WriteString(this.Email != null ? this.Email : string.Empty);
            myXmlTextWriter.WriteEndElement();

            myXmlTextWriter.WriteStartElement("Password");
            myXmlTextWriter.WriteString(this.Password != null ? this.Password : string.Empty);
            myXmlTextWriter.WriteEndElement();

            myXmlTextWriter.WriteStartElement("AppVersion");
            myXmlTextWriter.WriteString(this.AppVersion != null ? this.AppVersion : string.Empty);
            myXmlTextWriter.WriteEndElement();

            myXmlTextWriter.WriteStartElement("Software");
            // The integer value, not the name, is stored, so the member order of SoftwareTypes
            // defines the meaning of stored data.
            myXmlTextWriter.WriteString(Convert.ToInt32(this.Software).ToString());
            myXmlTextWriter.WriteEndElement();

            myXmlTextWriter.WriteStartElement("UserID");
            myXmlTextWriter.WriteString(this.UserID.ToString());
            myXmlTextWriter.WriteEndElement();

            myXmlTextWriter.WriteEndElement();
        }

        public void LoadSerialization(string serialization)
        {
            XmlDocument xmlDoc = new XmlDocument();
            xmlDoc.LoadXml(serialization);
            this.LoadSerialization(xmlDoc.DocumentElement);
        }

        /// <summary>
        /// Private, so callers load from a string through the public overload.
        /// </summary>
        private void LoadSerialization(XmlNode node)
        {
            XmlNode subNode = node.SelectSingleNode("SecureKey");
            if (subNode != null)
            {
                this.SecureKey = subNode.InnerText;
            }

            subNode = node.SelectSingleNode("Email");
            if (subNode != null)
            {
                this.Email = subNode.InnerText;
            }

            subNode = node.SelectSingleNode("Password");
            if (subNode != null)
            {
                this.Password = subNode.InnerText;
            }

            subNode = node.SelectSingleNode("AppVersion");
            if (subNode != null)
            {
                this.AppVersion = subNode.InnerText;
            }

            subNode = node.SelectSingleNode("Software");
            if (subNode != null)
            {
                // Convert.ToInt32 throws on non-numeric text, and any integer casts to
                // SoftwareTypes, even one no member has.
                this.Software = (SoftwareTypes)Convert.ToInt32(subNode.InnerText);
            }

            subNode = node.SelectSingleNode("UserID");
            if (subNode != null)
            {
                // Empty or non-numeric text makes Convert.ToInt32 throw.
                this.UserID = Convert.ToInt32(subNode.InnerText);
            }

        }
        #endregion
    }
}

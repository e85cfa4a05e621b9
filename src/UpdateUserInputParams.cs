/*
 * Carries a UserInfo and a SoftwareTypes value for a user update and converts both to and from an
 * UpdateUserInputParams XML element. The user is written by UserInfo.GetSerialization and read
 * from a child named User. The software type is written as its enum name and parsed back with
 * Enum.Parse.
 */
using System;
using System.Text;
using System.Xml;

namespace CommonLibrary
{
    [Serializable]
    public class UpdateUserInputParams
    {
        public UpdateUserInputParams()
        {
            UserInfo = new UserInfo();
            this.SoftwareType = SoftwareTypes.MyHomeSoftware;
        }
        /// <summary>
        /// Only the user is set here, and the caller's UserInfo reference is stored as is.
        /// SoftwareType keeps default(SoftwareTypes), whereas the parameterless constructor sets
        /// MyHomeSoftware.
        /// </summary>
        public UpdateUserInputParams(UserInfo user)
        {
            this.UserInfo = user;
        }
        public UserInfo UserInfo
        {
            get;
            set;

        }
        public SoftwareTypes SoftwareType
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
            myXmlTextWriter.WriteStartElement("UpdateUserInputParams");

            UserInfo.GetSerialization(myXmlTextWriter);

            myXmlTextWriter.WriteStartElement("SoftwareType");
            myXmlTextWriter.WriteString(this.SoftwareType.ToString());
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
            childNode = node.SelectSingleNode("User");
            if (childNode != null)
            {
                UserInfo.LoadSerialization(childNode.OuterXml);//---customer info
            }
            childNode = node.SelectSingleNode("SoftwareType");
            if (childNode != null)
            {
                // Enum.Parse is case-sensitive here and also accepts numeric text. An unknown name
                // throws ArgumentException.
                this.SoftwareType = (SoftwareTypes)Enum.Parse(typeof(SoftwareTypes), childNode.InnerText);
            }
        }
    }
}

/*
 * Carries a date range and a UserInfo for a receipt search and converts them to and from a
 * SearchReceiptIntputParams XML element. Dates are written with
 * ObjectHelperClass.ConvertToUSALongDateTime and read back with
 * ObjectHelperClass.ConvertFromUSAToLocalTimeShortDatetime. The user is written by
 * UserInfo.GetSerialization and read from a child named User. Missing elements on load leave the
 * current values.
 */
using System;
using System.Text;
using System.Xml;

namespace CommonLibrary
{
    [Serializable]
    public class SearchReceiptIntputParams
    {
        /// <summary>
        /// If never set, the dates are serialized as DateTime.MinValue. UserInfo is created here so
        /// serialization has an object to call into.
        /// </summary>
        public SearchReceiptIntputParams()
        {
            StarDate = DateTime.MinValue;
            EndDate = DateTime.MinValue;
            UserInfo = new UserInfo();
        }
        /// <summary>
        /// Stores the caller's UserInfo reference, so later changes to that object are seen here. A
        /// null user makes GetSerialization throw.
        /// </summary>
        public SearchReceiptIntputParams(DateTime startDate, DateTime endDate, UserInfo users)
        {
            StarDate = startDate;
            EndDate = endDate;
            UserInfo = users;
        }
        public DateTime StarDate
        {
            get;
            set;
        }
        public DateTime EndDate
        {
            get;
            set;
        }
        public UserInfo UserInfo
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
        /// <summary>
        /// Writes StarDate, then EndDate, then the user element, all nested inside one parent
        /// element.
        /// </summary>
        public void GetSerialization(XmlWriter myXmlTextWriter)
        {
            myXmlTextWriter.WriteStartElement("SearchReceiptIntputParams");
            //----------------------------------
            // StarDate
            //----------------------------------
            myXmlTextWriter.WriteStartElement("StarDate");
            myXmlTextWriter.WriteString(ObjectHelperClass.ConvertToUSALongDateTime(StarDate));
            myXmlTextWriter.WriteEndElement();
            //-----------------------------------
            // End Date
            //-----------------------------------
            myXmlTextWriter.WriteStartElement("EndDate");
            myXmlTextWriter.WriteString(ObjectHelperClass.ConvertToUSALongDateTime(EndDate));
            myXmlTextWriter.WriteEndElement();
            //---------------------------
            // User
            //---------------------------
            UserInfo.GetSerialization(myXmlTextWriter);

            myXmlTextWriter.WriteEndElement();
        }
        public void LoadSerialization(string serialization)
        {
            XmlDocument Doc = new XmlDocument();
            Doc.LoadXml(serialization);
            LoadSerialization(Doc.DocumentElement);
        }
        /// <summary>
        /// Lookup is by name, so element order is irrelevant. The User child is re-parsed from its
        /// OuterXml into the existing UserInfo instead of a new one.
        /// </summary>
        private void LoadSerialization(XmlNode node)
        {
            XmlNode childNode;

            childNode = node.SelectSingleNode("StarDate");
            if (childNode != null)
            {
                StarDate = ObjectHelperClass.ConvertFromUSAToLocalTimeShortDatetime(childNode.InnerText);
            }
            childNode = node.SelectSingleNode("EndDate");
            if (childNode != null)
            {
                EndDate = ObjectHelperClass.ConvertFromUSAToLocalTimeShortDatetime(childNode.InnerText);
            }
            childNode = node.SelectSingleNode("User");
            if (childNode != null)
            {
                UserInfo.LoadSerialization(childNode.OuterXml);//---customer info
            }
        }
    }
}

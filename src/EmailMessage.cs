/*
 * Holds one stored email message (addresses, subject, body, date and a numeric ID) and converts it
 * to and from an XML element named EmailMessage. GetSerialization writes each field as a child
 * element in a fixed order. LoadSerialization reads them back by element name, so order does not
 * matter on load, and missing elements leave the current values untouched. Only IsSelected raises
 * PropertyChanged, which lets a bound list track selection without the message fields notifying.
 * Dates pass through ObjectHelperClass converters in both directions.
 */
using System;
using System.Text;
using System.Xml;

namespace CommonLibrary
{
    [Serializable]
    public class EmailMessage : System.ComponentModel.INotifyPropertyChanged
    {
        /// <summary>
        /// Backing field for IsSelected. It is not written to XML, so selection is lost on a round
        /// trip.
        /// </summary>
        private bool m_IsSelected = false;
        public EmailMessage()
        {
            // -1 marks a message with no ID assigned. Date is stamped with the local time at
            // construction, and a loaded message keeps that stamp unless a Date element is
            // present.
            ID = -1;
            To = string.Empty;
            Cc = string.Empty;
            Bcc = string.Empty;
            From = string.Empty;
            Message = string.Empty;
            Subject = string.Empty;
            Date = DateTime.Now;
        }
        public int ID
        { get; set; }

        public string To
        {
            get;
            set;
        }
        public string Cc
        {
            get;
            set;
        }
        public string Bcc
        {
            get;
            set;
        }
        private string m_Subject;
        /// <summary>
        /// Null or empty stored values read back as "NO SUBJECT". GetSerialization writes through
        /// this getter, so an empty subject is saved as that literal text and comes back non-empty
        /// after loading.
        /// </summary>
        public string Subject
        {
            get
            {
                if (!string.IsNullOrEmpty(m_Subject))
                {
                    return m_Subject;
                }
                else
                {
                    return "NO SUBJECT";
                }
            }
            set
            {
                m_Subject = value;
            }
        }
        public string Message
        { get; set; }
        public string From
        { get; set; }
        /// <summary>
        /// Joins every non-empty address list, including Cc and Bcc, after "To: ", with a comma
        /// after each. For example, To "a@x", Cc empty and Bcc "b@x" give "To: a@x,b@x,". If all
        /// three are empty the result is just "To: ".
        /// </summary>
        public string SentUser
        {
            get
            {
                string SelectedText = "To: ";
                if (!string.IsNullOrEmpty(To))
                {
                    SelectedText = SelectedText + To + ",";
                }
                if (!string.IsNullOrEmpty(Cc))
                {
                    SelectedText = SelectedText + Cc + ",";
                }
                if (!string.IsNullOrEmpty(Bcc))
                {
                    SelectedText = SelectedText + Bcc + ",";
                }
                return SelectedText;
            }
        }
        public bool IsSelected
        {
            get { return m_IsSelected; }
            set { m_IsSelected = value; onPropertyChanged("IsSelected"); }
        }
        public DateTime Date
        { get; set; }
        /// <summary>
        /// Builds the XML into a StringBuilder. The writer must be flushed and closed before
        /// sb.ToString(), or buffered output would be missing from the returned text.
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
        /// Writes one complete EmailMessage element into an already open writer, which lets
        /// EmailMessages place many messages under a single parent.
        /// </summary>
        public void GetSerialization(XmlWriter myXmlTextWriter)
        {
            myXmlTextWriter.WriteStartElement("EmailMessage");

            myXmlTextWriter.WriteStartElement("ID");
            myXmlTextWriter.WriteString(this.ID.ToString());
            myXmlTextWriter.WriteEndElement();

            myXmlTextWriter.WriteStartElement("From");
            myXmlTextWriter.WriteString(From);
            myXmlTextWriter.WriteEndElement();

            myXmlTextWriter.WriteStartElement("To");
            myXmlTextWriter.WriteString(To);
            myXmlTextWriter.WriteEndElement();

            myXmlTextWriter.WriteStartElement("Cc");
            myXmlTextWriter.WriteString(Cc);
            myXmlTextWriter.WriteEndElement();

            myXmlTextWriter.WriteStartElement("Bcc");
            myXmlTextWriter.WriteString(Bcc);
            myXmlTextWriter.WriteEndElement();

            myXmlTextWriter.WriteStartElement("Subject");
            myXmlTextWriter.WriteString(this.Subject);
            myXmlTextWriter.WriteEndElement();

            myXmlTextWriter.WriteStartElement("Message");
            myXmlTextWriter.WriteString(this.Message);
            myXmlTextWriter.WriteEndElement();

            myXmlTextWriter.WriteStartElement("Date");
            myXmlTextWriter.WriteString(ObjectHelperClass.ConvertToUSALongDateTime(this.Date));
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
        /// ID is converted with Convert.ToInt32, so non-numeric text throws FormatException and the
        /// fields after it are left unread.
        /// </summary>
        private void LoadSerialization(XmlNode node)
        {
            XmlNode childNode;

            childNode = node.SelectSingleNode("ID");
            if (childNode != null)
            {
                this.ID = Convert.ToInt32(childNode.InnerText);
            }
            childNode = node.SelectSingleNode("From");
            if (childNode != null)
            {
                this.From = childNode.InnerText;
            }
            childNode = node.SelectSingleNode("To");
            if (childNode != null)
            {
                this.To = childNode.InnerText;
            }
            childNode = node.SelectSingleNode("Cc");
            if (childNode != null)
            {
                this.Cc = childNode.InnerText;
            }
            childNode = node.SelectSingleNode("Bcc");
            if (childNode != null)
            {
                this.Bcc = childNode.InnerText;
            }
            childNode = node.SelectSingleNode("Subject");
            if (childNode != null)
            {
                this.Subject = childNode.InnerText;
            }
            childNode = node.SelectSingleNode("Message");
            if (childNode != null)
            {
                this.Message = childNode.InnerText;
            }
            childNode = node.SelectSingleNode("Date");
            if (childNode != null)
            {
                this.Date = ObjectHelperClass.ConvertFromUSAToLocalTimeLongDatetime(childNode.InnerText);
            }
        }
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Handlers are called synchronously on the thread that set the property.
        /// </summary>
        private void onPropertyChanged(String propertyName)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
    }
}

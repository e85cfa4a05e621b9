// Stand-in for the third-party WinForms calendar control (System.Windows.Forms.Calendar), which no
// registry serves. It holds only the members that CommonLibrary's MyCalendars calls.
using System;
using System.Globalization;
using System.Xml;

namespace System.Windows.Forms.Calendar
{
    /// <summary>
    /// Stand-in for the calendar control: items only keep a reference to it.
    /// </summary>
    public class Calendar
    {
        public Calendar()
        {
        }
    }

    /// <summary>
    /// Stand-in for one calendar entry.
    /// </summary>
    public class CalendarItem
    {
        public CalendarItem(Calendar calendar)
        {
            this.calendar = calendar;
            this.ID = Guid.NewGuid();
        }

        private readonly Calendar calendar;
        public Guid ID { get; set; }
        public string Subject { get; set; }
        public DateTime StartDate { get; set; }
        public DateTime EndDate { get; set; }
        public bool IsDelete { get; set; }

        /// <summary>
        /// Brings this item's values into target; the dates only when updateTime is true.
        /// </summary>
        public void CopyProperties(CalendarItem target, bool updateTime)
        {
            target.Subject = this.Subject;
            target.IsDelete = this.IsDelete;
            if (updateTime)
            {
                target.StartDate = this.StartDate;
                target.EndDate = this.EndDate;
            }
        }

        public void GetSerialization(XmlWriter oWriter)
        {
            oWriter.WriteStartElement("CalendarItem");
            oWriter.WriteElementString("ID", this.ID.ToString());
            oWriter.WriteElementString("Subject", this.Subject ?? string.Empty);
            oWriter.WriteElementString("StartDate", this.StartDate.ToString("s", CultureInfo.InvariantCulture));
            oWriter.WriteElementString("EndDate", this.EndDate.ToString("s", CultureInfo.InvariantCulture));
            oWriter.WriteElementString("IsDelete", this.IsDelete ? "1" : "0");
            oWriter.WriteEndElement();
        }

        public void LoadSerialization(string serialization)
        {
            XmlDocument document = new XmlDocument();
            document.LoadXml(serialization);
            XmlNode node = document.DocumentElement;

            XmlNode childNode = node.SelectSingleNode("ID");
            if (childNode != null)
            {
                this.ID = new Guid(childNode.InnerText);
            }
            childNode = node.SelectSingleNode("Subject");
            if (childNode != null)
            {
                this.Subject = childNode.InnerText;
            }
            childNode = node.SelectSingleNode("StartDate");
            if (childNode != null)
            {
                this.StartDate = DateTime.Parse(childNode.InnerText, CultureInfo.InvariantCulture);
            }
            childNode = node.SelectSingleNode("EndDate");
            if (childNode != null)
            {
                this.EndDate = DateTime.Parse(childNode.InnerText, CultureInfo.InvariantCulture);
            }
            childNode = node.SelectSingleNode("IsDelete");
            if (childNode != null)
            {
                this.IsDelete = childNode.InnerText == "1";
            }
        }
    }
}

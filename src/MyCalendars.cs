/*
 * Keeps calendar items in a list keyed by their ID, with lookup, add-or-update, change checks,
 * soft delete and XML round-tripping. The public Calendar field is used only as the owner of the
 * blank item GetCalendarItem hands back on a miss; items made during loading get a new Calendar of
 * their own.
 */
using System;
using System.Text;
using System.Xml;
using System.Collections.Generic;
using System.Windows.Forms.Calendar;
using System.Windows.Forms;

namespace CommonLibrary
{
    [Serializable]
    public class MyCalendars : System.Collections.Generic.List<CalendarItem>
    {
        public Calendar Calendar;
        public MyCalendars()
        {
        }

        public CalendarItem GetCalendarItem(Guid id)
        {
            // A fresh blank item is built on every call and returned when no ID matches, so
            // callers never get null.
            CalendarItem defaultItem = new CalendarItem(Calendar);
            foreach (CalendarItem item in this)
            {
                if (item.ID == id)
                {
                    return item;
                }
            }
            return defaultItem;
        }

        public void AddUpdateItem(CalendarItem item, bool UpdateTime)
        {
            // An unknown item is added only if its Subject is non-empty; an unknown item with an
            // empty Subject falls to update, which finds no match and does nothing.
            if (!IsItemExit(item) && !String.IsNullOrEmpty(item.Subject))
                this.Add(item);
            else
                this.update(item, UpdateTime);
        }

        public bool IsItemExit(CalendarItem item)
        {
            bool bIsExist = false;
            foreach (CalendarItem itm in this)
            {
                if (itm.ID == item.ID)
                {
                    bIsExist = true;
                    break;
                }
            }
            return bIsExist;
        }

        private void update(CalendarItem item, bool UpdateTime)
        {
            foreach (CalendarItem itm in this)
            {
                if (itm.ID == item.ID)
                {
                    // CopyProperties is called on the incoming item with each stored match as its
                    // argument; UpdateTime is passed through to it.
                    item.CopyProperties(itm, UpdateTime);
                }
            }
        }

        /// <summary>
        /// Returns true when no stored item has this ID, or when the stored start or end date
        /// differs.
        /// </summary>
        public bool IsDateTimeChange(CalendarItem item)
        {
            bool bIsChange = true;
            foreach (CalendarItem itm in this)
            {
                if (itm.ID == item.ID)
                {
                    // The stored side is cut to midnight while the incoming value keeps its time,
                    // so an incoming time other than midnight always counts as a change.
                    if (itm.StartDate.Date == item.StartDate)
                    {
                        if (itm.EndDate.Date == item.EndDate)
                        {
                            bIsChange = false;
                            break;
                        }
                    }
                }
            }
            return bIsChange;
        }

        public void SetDelete(CalendarItem item)
        {
            foreach (CalendarItem itm in this)
            {
                if (itm.ID == item.ID)
                {
                    // Marks the first match for deletion without removing it from the list.
                    itm.IsDelete = true;
                    break;
                }
            }
        }

        /// <summary>
        /// The root element is named BillList, the same name FinancialDataList writes.
        /// </summary>
        public string GetSerialization()
        {
            StringBuilder sb = new StringBuilder();
            XmlWriter myXmlTextWriter = System.Xml.XmlWriter.Create(sb, ObjectHelperClass.GetXMLSetting());

            // Start the doc
            myXmlTextWriter.WriteStartElement("BillList");

            // Write the data
            foreach (CalendarItem item in this)
            {
                item.GetSerialization(myXmlTextWriter);
            }

            // End the doc
            myXmlTextWriter.WriteEndElement();

            myXmlTextWriter.Flush();
            myXmlTextWriter.Close();
            return sb.ToString();
        }

        public void LoadSerialization(string sXML)
        {
            XmlDocument xd = new XmlDocument();
            xd.LoadXml(sXML);

            XmlNode myRootNode = xd.DocumentElement;
            foreach (XmlNode myDataEntryNode in myRootNode.ChildNodes)
            {
                CalendarItem item = new CalendarItem(new Calendar());
                item.LoadSerialization(myDataEntryNode.OuterXml);
                this.Add(item);
            }
        }
    }
}

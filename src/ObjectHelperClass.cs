/*
 * Supplies the XML writer settings every serializer here uses, builds a list of IDs to delete as
 * XML, and converts dates to and from month/day/year text.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Xml;
using System.Globalization;
using System.Windows.Forms;
using Microsoft.Win32;

namespace CommonLibrary
{
    public static class ObjectHelperClass
    {
        /// <summary>
        /// Indented output with no XML declaration, and automatic conformance so a writer can be
        /// handed a single element.
        /// </summary>
        public static XmlWriterSettings GetXMLSetting()
        {
            XmlWriterSettings result = new XmlWriterSettings();
            result.Indent = true;
            result.OmitXmlDeclaration = true;
            result.ConformanceLevel = ConformanceLevel.Auto;
            return result;
        }

        #region Serialization & Deserialization

        /// <summary>
        /// Writes one ID element per Guid in list order under a DeleteRecords root; an empty list
        /// gives an empty root.
        /// </summary>
        public static string BuildDeleteXML(List<Guid> deleteRecords)
        {
            StringBuilder sb = new StringBuilder();
            XmlWriter myXmlTextWriter = System.Xml.XmlWriter.Create(sb, ObjectHelperClass.GetXMLSetting());

            // Start the doc
            myXmlTextWriter.WriteStartElement("DeleteRecords");

            foreach (Guid id in deleteRecords)
            {
                myXmlTextWriter.WriteStartElement("ID");
                myXmlTextWriter.WriteString(id.ToString());
                myXmlTextWriter.WriteEndElement();
            }

            // End the doc
            myXmlTextWriter.WriteEndElement();

            myXmlTextWriter.Flush();
            myXmlTextWriter.Close();
            return sb.ToString();
        }

        #endregion

        public static string ConvertToUSAShortDateTime(DateTime dt)
        {
            // No zero padding and no time: month 3, day 7 becomes "3/7/" followed by the year.
            return dt.Month + "/" + dt.Day + "/" + dt.Year;
        }

        public static string ConvertToUSALongDateTime(DateTime dt)
        {
            // Hours are 24-hour and nothing is padded, so 14:05:09 is written as 14:5:9.
            return dt.Month + "/" + dt.Day + "/" + dt.Year + " " + dt.Hour + ":" + dt.Minute + ":" + dt.Second;

        }

        public static DateTime ConvertFromUSAToLocalTimeLongDatetime(string sdateTime)
        {
            IFormatProvider culture = new CultureInfo("en-US", true);
            // The en-US culture reads the month first, matching the Convert-to methods; the
            // rebuilt DateTime drops milliseconds and its Kind is Unspecified.
            DateTime newDateTime = DateTime.Parse(sdateTime, culture, System.Globalization.DateTimeStyles.AssumeLocal);
            return new DateTime(newDateTime.Year, newDateTime.Month, newDateTime.Day, newDateTime.Hour, newDateTime.Minute, newDateTime.Second);
        }

        public static DateTime ConvertFromUSAToLocalTimeShortDatetime(string sdateTime)
        {
            IFormatProvider culture = new CultureInfo("en-US", true);
            DateTime newDateTime = DateTime.Parse(sdateTime, culture, System.Globalization.DateTimeStyles.AssumeLocal);
            // Only year, month and day are kept, so any time in the text is dropped and the result
            // is midnight.
            return new DateTime(newDateTime.Year, newDateTime.Month, newDateTime.Day);
        }
    }
}

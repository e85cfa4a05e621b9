/*
 * Models one receipt transaction and a list of them, each convertible to and from XML by hand.
 * TransactionDetail.GetSerialization(XmlWriter) writes a TransactionDetail element with ID, Date,
 * Description and Amount children. The string overload runs that method on a StringBuilder-backed
 * writer built from ObjectHelperClass.GetXMLSetting(). The date goes through a paired
 * ObjectHelperClass write/read helper, and the amount goes through the invariant culture, so the
 * stored text does not depend on the machine's culture. TransactionDetailList writes a
 * TransactionList root holding one child per item. On load it re-parses each child's OuterXml into
 * a new TransactionDetail and appends it.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;
using System.Xml;

namespace CommonLibrary
{
    /// <summary>
    /// One receipt transaction, written to XML under a "TransactionDetail" element.
    /// </summary>
    [Serializable]
    public class TransactionDetail
    {
        public TransactionDetail()
        {
            this.ID = -1;
            // The date defaults to the current local time, so a transaction loaded without a Date
            // child keeps the time the object was created.
            this.Date = DateTime.Now;
            this.Description = string.Empty;
            this.Amount = 0;
        }

        public int ID { get; set; }
        public DateTime Date { get; set; }
        public string Description { get; set; }
        public decimal Amount { get; set; }

        #region Serialization & Deserialization

        public string GetSerialization()
        {
            StringBuilder sb = new StringBuilder();
            XmlWriter myXmlTextWriter = XmlWriter.Create(sb, ObjectHelperClass.GetXMLSetting());
            GetSerialization(myXmlTextWriter);

            // The writer is flushed and closed before sb is read, because it can buffer output
            // until then.
            myXmlTextWriter.Flush();
            myXmlTextWriter.Close();
            return sb.ToString();
        }

        public void GetSerialization(XmlWriter myXmlTextWriter)
        {
            // The invariant culture fixes '.' as the decimal separator for both writing and
            // parsing, whatever the machine's culture.
            IFormatProvider culture = CultureInfo.InvariantCulture;

            myXmlTextWriter.WriteStartElement("TransactionDetail");

            myXmlTextWriter.WriteStartElement("ID");
            myXmlTextWriter.WriteString(this.ID.ToString());
            myXmlTextWriter.WriteEndElement();

            myXmlTextWriter.WriteStartElement("Date");
            // Dates are written with ObjectHelperClass.ConvertToUSALongDateTime and read with
            // ObjectHelperClass.ConvertFromUSAToLocalTimeLongDatetime; changing one of the pair
            // without the other breaks reading.
            myXmlTextWriter.WriteString(ObjectHelperClass.ConvertToUSALongDateTime(this.Date));
            myXmlTextWriter.WriteEndElement();

            myXmlTextWriter.WriteStartElement("Description");
            myXmlTextWriter.WriteString(this.Description != null ? this.Description : string.Empty);
            myXmlTextWriter.WriteEndElement();

            myXmlTextWriter.WriteStartElement("Amount");
            // For example, 10.50m is written as "10.50", with no group separators. decimal.Parse
            // below gives back 10.50 with its scale intact.
            myXmlTextWriter.WriteString(this.Amount.ToString(culture));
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
        /// Each child is optional, and a missing one leaves its current value. Empty or non-numeric
        /// ID or Amount text throws FormatException.
        /// </summary>
        private void LoadSerialization(XmlNode node)
        {
            IFormatProvider culture = CultureInfo.InvariantCulture;

            XmlNode subNode = node.SelectSingleNode("ID");
            if (subNode != null)
            {
                this.ID = Convert.ToInt32(subNode.InnerText);
            }

            subNode = node.SelectSingleNode("Date");
            if (subNode != null)
            {
                // The date is read through the matching helper, not DateTime.Parse, so the text
                // format is whatever that helper pair agrees on.
                this.Date = ObjectHelperClass.ConvertFromUSAToLocalTimeLongDatetime(subNode.InnerText);
            }

            subNode = node.SelectSingleNode("Description");
            if (subNode != null)
            {
                this.Description = subNode.InnerText;
            }

            subNode = node.SelectSingleNode("Amount");
            if (subNode != null)
            {
                this.Amount = decimal.Parse(subNode.InnerText, culture);
            }
        }
        #endregion
    }

    /// <summary>
    /// Transactions written under a "TransactionList" root, one child per item.
    /// </summary>
    [Serializable]
    public class TransactionDetailList : List<TransactionDetail>
    {
        public TransactionDetailList()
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
            // The root's name is not checked on load; only its children are read.
            myXmlTextWriter.WriteStartElement("TransactionList");
            foreach (TransactionDetail item in this)
            {
                item.GetSerialization(myXmlTextWriter);
            }
            myXmlTextWriter.WriteEndElement();
        }

        /// <summary>
        /// Loaded items are appended after any the list already holds, and the list is not cleared
        /// first.
        /// </summary>
        public void LoadSerialization(string sXML)
        {
            XmlDocument xd = new XmlDocument();
            xd.LoadXml(sXML);

            // Every child node, whatever its name, becomes one TransactionDetail in document
            // order.
            foreach (XmlNode myDataEntryNode in xd.DocumentElement.ChildNodes)
            {
                TransactionDetail item = new TransactionDetail();
                // Re-parsing OuterXml makes the child the DocumentElement that the item loader
                // reads from.
                item.LoadSerialization(myDataEntryNode.OuterXml);
                this.Add(item);
            }
        }
        #endregion
    }
}

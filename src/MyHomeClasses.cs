/*
 * Models a new-home budget as a list of estimate lines, each with a unit count, a price per unit
 * and a stored Amount, and round-trips the lines through XML. The list writes a NewBudgetList root
 * and lets each line write its NewBudget element into the same writer; loading re-parses each
 * child's outer XML into a new line and appends it. Amount is not computed on read: UpdateAmount
 * sets it to Unit times UnitAmount for every line and GetTotalAmount sums the stored Amounts, so
 * UpdateAmount must run first for a total that reflects the current units.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Xml.Serialization;
using System.ComponentModel;
using System.Xml;
using System.Globalization;


namespace CommonLibrary
{
    #region NewHomeBudget List
    [Serializable]
    public class NewHomeBudgetEstimate
    {
        public NewHomeBudgetEstimate()
        {
            // Each line gets a new Guid; the XML ID replaces it on load when present.
            this.ID = Guid.NewGuid();
            this.Description = string.Empty;
            this.Amount = 0;
            this.Unit = 0;
            this.UnitAmount = 0;
        }

        public Guid ID
        {
            get;
            set;
        }

        public string Description
        {
            get;
            set;
        }

        public int Unit
        {
            get;
            set;
        }

        public decimal UnitAmount
        {
            get;
            set;
        }

        public decimal Amount
        {
            get;
            set;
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
            IFormatProvider culture = CultureInfo.InvariantCulture;

            // Start the doc
            myXmlTextWriter.WriteStartElement("NewBudget");
            myXmlTextWriter.WriteStartElement("ID");
            myXmlTextWriter.WriteString(this.ID.ToString());
            myXmlTextWriter.WriteEndElement();           

            myXmlTextWriter.WriteStartElement("Description");
            myXmlTextWriter.WriteString(this.Description != null ? this.Description : string.Empty);
            myXmlTextWriter.WriteEndElement();

            myXmlTextWriter.WriteStartElement("Unit");
            // Unit is written with default int formatting and read back by int.Parse, while the
            // decimals use the invariant culture on both sides.
            myXmlTextWriter.WriteString(this.Unit.ToString());
            myXmlTextWriter.WriteEndElement();

            myXmlTextWriter.WriteStartElement("UnitAmount");
            myXmlTextWriter.WriteString(this.UnitAmount.ToString(culture));
            myXmlTextWriter.WriteEndElement();

            myXmlTextWriter.WriteStartElement("Amount");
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
        /// Missing child elements leave the current values; text that does not parse throws.
        /// </summary>
        public void LoadSerialization(XmlNode node)
        {
            IFormatProvider culture = CultureInfo.InvariantCulture;

            XmlNode subNode = node.SelectSingleNode("ID");
            if (subNode != null)
            {
                this.ID = new Guid(subNode.InnerText);
            }
            subNode = node.SelectSingleNode("Description");
            if (subNode != null)
            {
                this.Description = subNode.InnerText;
            }

            subNode = node.SelectSingleNode("Unit");
            if (subNode != null)
            {
                this.Unit = int.Parse(subNode.InnerText);
            }

            subNode = node.SelectSingleNode("UnitAmount");
            if (subNode != null)
            {
                this.UnitAmount = decimal.Parse(subNode.InnerText, culture);
            }

            subNode = node.SelectSingleNode("Amount");
            if (subNode != null)
            {
                this.Amount = decimal.Parse(subNode.InnerText, culture);
            }
        }
        #endregion
    }

    [Serializable]
    public class NewHomeBudgetList : System.Collections.Generic.List<NewHomeBudgetEstimate>
    {
        public NewHomeBudgetList()
        {
        }

        #region Serialization & Deserialization 

        public string GetSerialization()
        {
            StringBuilder sb = new StringBuilder();
            XmlWriter myXmlTextWriter = System.Xml.XmlWriter.Create(sb, ObjectHelperClass.GetXMLSetting());

            // Start the doc
            myXmlTextWriter.WriteStartElement("NewBudgetList");

            // Write the data
            foreach (NewHomeBudgetEstimate item in this)
            {
                item.GetSerialization(myXmlTextWriter);
            }

            // End the doc
            myXmlTextWriter.WriteEndElement();

            myXmlTextWriter.Flush();
            myXmlTextWriter.Close();
            return sb.ToString();
        }

        /// <summary>
        /// Appends to any lines already present.
        /// </summary>
        public void LoadSerialization(string sXML)
        {
            XmlDocument xd = new XmlDocument();
            xd.LoadXml(sXML);

            XmlNode myRootNode = xd.DocumentElement;
            foreach (XmlNode myDataEntryNode in myRootNode.ChildNodes)
            {
                NewHomeBudgetEstimate item = new NewHomeBudgetEstimate();
                item.LoadSerialization(myDataEntryNode.OuterXml);
                this.Add(item);
            }
        }
        #endregion

        #region Set Methods

        /// <summary>
        /// Sums the stored Amount fields; with lines of 3 × 12.50 and 2 × 100 it returns 237.50
        /// only after UpdateAmount has set them to 37.50 and 200.
        /// </summary>
        public decimal GetTotalAmount()
        {
            decimal total = 0;
            foreach (NewHomeBudgetEstimate item in this)
            {      
                total += item.Amount;
            }
            return total;
        }

        public void UpdateAmount()
        {
            foreach (NewHomeBudgetEstimate item in this)
            {
                // The int Unit is converted to decimal for the product, so 3 and 12.50m give
                // 37.50m.
                item.Amount = item.Unit * item.UnitAmount;
            }
        }

        #endregion
    }
    #endregion
}

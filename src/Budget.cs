/*
 * Budget keeps one spending category's goal, spending and remaining amounts, round-trips them
 * through a flat XML element, and supports grid-style edit transactions. BeginEdit takes a shallow
 * snapshot, CancelEdit restores from it by reflection, and EndEdit drops it; the inTxn flag makes
 * a repeated BeginEdit keep the first snapshot. BudgetList is the BindingList a line reports to
 * through its internal Parent, and that report is held back while an edit is open. Writing and
 * reading use invariant-culture decimals and month/day/year dates from ObjectHelperClass, so the
 * date part of CreatedDate survives a round trip but the time of day does not.
 */
using System;
using System.Text;
using System.ComponentModel;
using System.Xml;
using System.Xml.Serialization;
using System.Globalization;
using System.Reflection;

namespace CommonLibrary
{
    #region Budget
    [Serializable]
    public class Budget : IEditableObject
    {
        #region IEditableObject
        /// <summary>
        /// Owning list, set through Parent; it stays null for a line that is not attached, which
        /// silences change reports.
        /// </summary>
        private BudgetList parent = null;
        /// <summary>
        /// The shallow copy holds its own Guid, dates, decimals and enum and shares the immutable
        /// Category string, so later property changes on this object leave the snapshot intact; a
        /// second call while inTxn is set keeps the first snapshot.
        /// </summary>
        void IEditableObject.BeginEdit()
        {
            if (!inTxn)
            {
                this.backupData = (Budget)this.MemberwiseClone();
                inTxn = true;
            }
        }

        /// <summary>
        /// Sets every public property, such as Goal and Category, back to its BeginEdit value.
        /// </summary>
        void IEditableObject.CancelEdit()
        {
            if (inTxn)
            {
                // entryData keeps the snapshot after the cancel, and the restore below reads from
                // it.
                this.entryData = this.backupData;
                foreach (PropertyInfo property in typeof(Budget).GetProperties())
                {
                    // GetProperties returns public properties only, so the internal Parent is
                    // skipped; any public property added later must have a public setter or
                    // SetValue throws here.
                    property.SetValue(this, property.GetValue(this.entryData, null), null);
                }
                inTxn = false;
            }
        }

        /// <summary>
        /// Commits by discarding the snapshot; the new Budget put in its place carries a fresh Guid
        /// and the current time but is not read before the next BeginEdit replaces it.
        /// </summary>
        void IEditableObject.EndEdit()
        {
            if (inTxn)
            {
                this.backupData = new Budget();
                inTxn = false;
            }
        }

        /// <summary>
        /// Internal, so list code in this assembly can wire it up while the reflection over public
        /// properties in CancelEdit leaves it alone.
        /// </summary>
        internal BudgetList Parent
        {
            get { return this.parent; }
            set { this.parent = value; }
        }

        /// <summary>
        /// While an edit is open or the line has no list, nothing is reported; otherwise the list
        /// refreshes this line's position for bound controls.
        /// </summary>
        void OnDataEntryClassChanged()
        {
            if (!this.inTxn && this.Parent != null)
            {
                this.Parent.DataEntryClassChanged(this);
            }
        }

        Budget entryData = null;
        Budget backupData = null;
        /// <summary>
        /// True between BeginEdit and EndEdit or CancelEdit; it guards all three, so out-of-order
        /// calls do nothing.
        /// </summary>
        bool inTxn = false;
        #endregion

        #region Constructor

        /// <summary>
        /// Each new line gets a fresh Guid; Spending and Remaining are left at zero.
        /// </summary>
        public Budget()
        {
            this.ID = System.Guid.NewGuid();
            this.Category = string.Empty;
            this.Goal = 0m;
            this.CreatedDate = DateTime.Now;
            this.EditOptions = EditOption.New;
        }

        public Budget(string category, decimal amount)
            : this()
        {
            this.Category = category;
            this.Goal = amount;
            this.CreatedDate = DateTime.Now;
            this.EditOptions = EditOption.New;
        }

        #endregion

        #region Properties

        public Guid ID
        {
            get;
            set;
        }

        public DateTime CreatedDate
        {
            get;
            set;
        }

        public string Category
        {
            get;
            set;
        }

        public decimal Goal
        {
            get;
            set;
        }

        public decimal Spending
        {
            get;
            set;
        }

        public decimal Remaining
        {
            get;
            set;
        }

        public EditOption EditOptions
        {
            get;
            set;
        }

        #endregion

        #region Serialization & Deserialization 

        /// <summary>
        /// Expects one root element whose children are named like the ones GetSerialization writes;
        /// a missing child leaves the current value, so a line built with the constructor keeps its
        /// freshly generated ID when the XML has none.
        /// </summary>
        public void LoadSerialization(string serialization)
        {
            XmlDocument xmlDoc = new XmlDocument();
            xmlDoc.LoadXml(serialization);
            this.LoadSerialization(xmlDoc.DocumentElement);
        }

        private void LoadSerialization(XmlNode node)
        {
            // Invariant culture matches the writer, so "12.50" parses the same under any user
            // locale.
            IFormatProvider culture = CultureInfo.InvariantCulture;

            XmlNode subNode = node.SelectSingleNode("ID");
            if (subNode != null)
            {
                this.ID = new Guid(subNode.InnerText);
            }

            subNode = node.SelectSingleNode("Category");
            if (subNode != null)
            {
                this.Category = subNode.InnerText;
            }

            subNode = node.SelectSingleNode("CreatedDate");
            if (subNode != null)
            {
                // The stored text is month/day/year, and the parse returns midnight of that day.
                this.CreatedDate = ObjectHelperClass.ConvertFromUSAToLocalTimeShortDatetime(subNode.InnerText);
            }

            subNode = node.SelectSingleNode("Goal");
            if (subNode != null)
            {
                this.Goal = decimal.Parse(subNode.InnerText, culture);
            }

            subNode = node.SelectSingleNode("Spending");
            if (subNode != null)
            {
                this.Spending = decimal.Parse(subNode.InnerText, culture);
            }

            subNode = node.SelectSingleNode("Remaining");
            if (subNode != null)
            {
                this.Remaining = decimal.Parse(subNode.InnerText, culture);
            }

            subNode = node.SelectSingleNode("EditOption");
            if (subNode != null)
            {
                // Parses the member name written by EditOptions.ToString; an unknown or
                // differently cased name throws.
                this.EditOptions = (EditOption)Enum.Parse(typeof(EditOption), subNode.InnerText);
            }
        }

        /// <summary>
        /// Closing the writer flushes everything into the builder; the settings omit the XML
        /// declaration and indent the output.
        /// </summary>
        public string GetSerialization()
        {
            StringBuilder sb = new StringBuilder();
            XmlWriter myXmlTextWriter = System.Xml.XmlWriter.Create(sb, ObjectHelperClass.GetXMLSetting());
            GetSerialization(myXmlTextWriter);
            myXmlTextWriter.Flush();
            myXmlTextWriter.Close();
            return sb.ToString();
        }

        /// <summary>
        /// Writes one BudgetDetails element with child elements; the reader finds them by name, so
        /// their order here does not matter to it.
        /// </summary>
        public void GetSerialization(XmlWriter oWriter)
        {
            IFormatProvider culture = CultureInfo.InvariantCulture;

            // Start the doc
            oWriter.WriteStartElement("BudgetDetails");
            oWriter.WriteStartElement("ID");
            oWriter.WriteString(this.ID.ToString());
            oWriter.WriteEndElement();

            oWriter.WriteStartElement("Category");
            // A null Category is written as empty text and reads back as an empty string, not
            // null.
            oWriter.WriteString(this.Category != null ? this.Category : string.Empty);
            oWriter.WriteEndElement();

            oWriter.WriteStartElement("CreatedDate");
            // Only month, day and year are written, so the time of day in CreatedDate is lost.
            oWriter.WriteString(ObjectHelperClass.ConvertToUSAShortDateTime(this.CreatedDate));
            oWriter.WriteEndElement();

            oWriter.WriteStartElement("Spending");
            oWriter.WriteString(this.Spending.ToString(culture));
            oWriter.WriteEndElement();

            oWriter.WriteStartElement("Goal");
            oWriter.WriteString(this.Goal.ToString(culture));
            oWriter.WriteEndElement();

            oWriter.WriteStartElement("Remaining");
            oWriter.WriteString(this.Remaining.ToString(culture));
            oWriter.WriteEndElement();

            oWriter.WriteStartElement("EditOption");
            oWriter.WriteString(this.EditOptions.ToString());
            oWriter.WriteEndElement();

            oWriter.WriteEndElement();
        }

        #endregion

    }

    #endregion

    #region BudgetList
    /// <summary>
    /// Budget lines for a bound grid. A line reports its changes here through Parent.
    /// </summary>
    [Serializable]
    public class BudgetList : BindingList<Budget>
    {
        /// <summary>
        /// ResetItem raises a ListChanged event for that index so a bound grid redraws the row.
        /// </summary>
        internal void DataEntryClassChanged(Budget budget)
        {
            this.ResetItem(this.IndexOf(budget));
        }
    }
    #endregion
}

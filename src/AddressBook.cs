/*
 * Holds one address book entry with its contact fields, and writes it to or reads it from an
 * AddressBook XML element with one child per field. The IEditableObject methods let a bound grid
 * take a snapshot of the entry on BeginEdit. CancelEdit copies every public property back from
 * that snapshot, and EndEdit drops it. The AddressBooks list owns entries through their Parent
 * link. OnDataEntryClassChanged asks that list to reset the entry's row, but only outside an edit,
 * so bound views redraw it. Writing and loading use the same element names, so one entry's output
 * can be loaded into another entry.
 */
using System;
using System.Text;
using System.Xml;
using System.Xml.XPath;
using System.Globalization;
using System.Windows;
using System.ComponentModel;
using System.Reflection;
namespace CommonLibrary
{
    /// <summary>
    /// An address book entry, serialized to and from an AddressBook XML element. Edits through
    /// IEditableObject keep a single-level snapshot of the public properties.
    /// </summary>
    [Serializable]
    public class AddressBook : IEditableObject
    {
        #region IEditableObject Members

        /// <summary>
        /// Owning list, set through Parent. It stays null for an entry that is not placed in an
        /// AddressBooks, and then change notifications are not sent anywhere.
        /// </summary>
        private AddressBooks parent;

        /// <summary>
        /// Receives the snapshot on CancelEdit just before its values are copied back onto this
        /// entry.
        /// </summary>
        private AddressBook entryData = null;

        /// <summary>
        /// Snapshot taken by BeginEdit. inTxn marks an open edit: repeated BeginEdit calls keep the
        /// first snapshot, and CancelEdit and EndEdit do nothing when no edit is open.
        /// </summary>
        private AddressBook backupData = null;
        private bool inTxn = false;

        void IEditableObject.BeginEdit()
        {
            if (!inTxn)
            {
                // MemberwiseClone makes a shallow copy. That is enough here because every property
                // is a string, Guid, DateTime, bool or enum, so later edits to this entry can't
                // change the snapshot's values.
                this.backupData = (AddressBook)this.MemberwiseClone();
                inTxn = true;
            }
        }

        void IEditableObject.CancelEdit()
        {
            if (inTxn)
            {
                this.entryData = this.backupData;
                // Restores by reflection over the public properties, so a property added to the
                // class is rolled back too without changing this loop. The internal Parent is not
                // public, so it is not touched. Example: Name was "Ann" at BeginEdit and "Bob"
                // now; after CancelEdit it reads "Ann" again.
                foreach (PropertyInfo property in typeof(AddressBook).GetProperties())
                {
                    property.SetValue(this, property.GetValue(this.entryData, null), null);
                }
                inTxn = false;
            }
        }

        void IEditableObject.EndEdit()
        {
            if (inTxn)
            {
                // Commits by dropping the snapshot: the current values stay, and the backup is
                // replaced by a fresh entry, which gets its own new ID and current timestamps from
                // the constructor.
                this.backupData = new AddressBook();
                inTxn = false;
            }
        }

        #endregion

        internal AddressBooks Parent
        {
            get
            {
                return parent;
            }
            set
            {
                parent = value;
            }
        }
        /// <summary>
        /// Asks the owning list to refresh this entry's row, but only when no edit is open and a
        /// parent is set; otherwise nothing is sent.
        /// </summary>
        private void OnDataEntryClassChanged()
        {
            if (!inTxn)
            {
                if (this.Parent != null)
                {
                    this.Parent.DataEntryClassChanged(this);
                }
            }
        }
        /// <summary>
        /// Constructor
        /// </summary>
        public AddressBook()
        {
            // Every new entry starts with a fresh Guid, the New edit state, both timestamps at the
            // local time of creation, and Check false. LoadSerialization overwrites only the
            // fields whose elements it finds.
            ID = System.Guid.NewGuid();
            EditOption = EditOption.New;
            CreateDate = DateTime.Now;
            UpdateDate = DateTime.Now;
            Check = false;
        }
        #region Properties

        public Guid ID { get; set; }
        public DateTime CreateDate { get; set; }
        public DateTime UpdateDate { get; set; }
        public string Name { get; set; }
        public string StreetAddress { get; set; }
        public string StreetAddress2 { get; set; }
        public string City { get; set; }
        public string State { get; set; }
        public string Zip { get; set; }
        public string Country { get; set; }
        public string HomePhone { get; set; }
        public string CellPhone { get; set; }
        public string WorkPhone { get; set; }
        public string FaxNumber { get; set; }
        public string Email { get; set; }
        public string AlternateEmail { get; set; }
        public string Note { get; set; }
        public EditOption EditOption { get; set; }
        public bool Check { get; set; }

        #endregion

        #region Serialization
        /// <summary>
        /// Writes the entry into a StringBuilder using the shared writer settings and returns the
        /// text. Flush and Close come before ToString so that all buffered output reaches the
        /// builder.
        /// </summary>
        public string GetSerialization()
        {
            StringBuilder sb = new StringBuilder();
            XmlWriter oWriter = XmlWriter.Create(sb, ObjectHelperClass.GetXMLSetting());
            GetSerialization(oWriter);
            oWriter.Flush();
            oWriter.Close();
            return sb.ToString();
        }
        /// <summary>
        /// Writes one AddressBook element with a child for each field in a fixed order. Null
        /// strings are written as empty elements, so a null field loads back as an empty string
        /// rather than null.
        /// </summary>
        public void GetSerialization(XmlWriter myXmlTextWriter)
        {
            #region Information

            myXmlTextWriter.WriteStartElement("AddressBook");

            myXmlTextWriter.WriteStartElement("ID", null);
            myXmlTextWriter.WriteString(ID.ToString());
            myXmlTextWriter.WriteEndElement();

            myXmlTextWriter.WriteStartElement("CreateDate", null);
            // Dates go through ObjectHelperClass so that LoadSerialization can read them back with
            // its matching conversion.
            myXmlTextWriter.WriteString(ObjectHelperClass.ConvertToUSALongDateTime(CreateDate));
            myXmlTextWriter.WriteEndElement();

            myXmlTextWriter.WriteStartElement("UpdateDate", null);
            myXmlTextWriter.WriteString(ObjectHelperClass.ConvertToUSALongDateTime(UpdateDate));
            myXmlTextWriter.WriteEndElement();

            myXmlTextWriter.WriteStartElement("Name", null);
            myXmlTextWriter.WriteString(Name == null ? string.Empty : Name);
            myXmlTextWriter.WriteEndElement();

            myXmlTextWriter.WriteStartElement("StreetAddress", null);
            myXmlTextWriter.WriteString(StreetAddress == null ? string.Empty : StreetAddress);
            myXmlTextWriter.WriteEndElement();

            myXmlTextWriter.WriteStartElement("StreetAddress2", null);
            myXmlTextWriter.WriteString(StreetAddress2 == null ? string.Empty : StreetAddress2);
            myXmlTextWriter.WriteEndElement();

            myXmlTextWriter.WriteStartElement("City", null);
            myXmlTextWriter.WriteString(City == null ? string.Empty : City);
            myXmlTextWriter.WriteEndElement();


            myXmlTextWriter.WriteStartElement("State", null);
            myXmlTextWriter.WriteString(State == null ? string.Empty : State);
            myXmlTextWriter.WriteEndElement();

            myXmlTextWriter.WriteStartElement("Zip", null);
            myXmlTextWriter.WriteString(Zip == null ? string.Empty : Zip);
            myXmlTextWriter.WriteEndElement();

            myXmlTextWriter.WriteStartElement("Country", null);
            myXmlTextWriter.WriteString(Country == null ? string.Empty : Country);
            myXmlTextWriter.WriteEndElement();

            myXmlTextWriter.WriteStartElement("HomePhone", null);
            myXmlTextWriter.WriteString(HomePhone == null ? string.Empty : HomePhone);
            myXmlTextWriter.WriteEndElement();

            myXmlTextWriter.WriteStartElement("CellPhone", null);
            myXmlTextWriter.WriteString(CellPhone == null ? string.Empty : CellPhone);
            myXmlTextWriter.WriteEndElement();

            myXmlTextWriter.WriteStartElement("WorkPhone", null);
            myXmlTextWriter.WriteString(WorkPhone == null ? string.Empty : WorkPhone);
            myXmlTextWriter.WriteEndElement();

            myXmlTextWriter.WriteStartElement("FaxNumber", null);
            myXmlTextWriter.WriteString(FaxNumber == null ? string.Empty : FaxNumber);
            myXmlTextWriter.WriteEndElement();

            myXmlTextWriter.WriteStartElement("Email", null);
            myXmlTextWriter.WriteString(Email == null ? string.Empty : Email);
            myXmlTextWriter.WriteEndElement();

            myXmlTextWriter.WriteStartElement("AlternateEmail", null);
            myXmlTextWriter.WriteString(AlternateEmail == null ? string.Empty : AlternateEmail);
            myXmlTextWriter.WriteEndElement();

            myXmlTextWriter.WriteStartElement("Note", null);
            myXmlTextWriter.WriteString(Note == null ? string.Empty : Note);
            myXmlTextWriter.WriteEndElement();

            myXmlTextWriter.WriteStartElement("Check", null);
            // Check is written as 0 or 1; LoadSerialization treats only the text 1 as true.
            myXmlTextWriter.WriteString(Convert.ToInt32(Check).ToString());
            myXmlTextWriter.WriteEndElement();

            myXmlTextWriter.WriteStartElement("EditOption", null);
            // EditOption is written as its integer value in digits rather than as a member name;
            // Enum.Parse on load accepts that numeric text.
            myXmlTextWriter.WriteString(((int)EditOption).ToString());
            myXmlTextWriter.WriteEndElement();

            myXmlTextWriter.WriteEndElement();
            #endregion
        }

        /// <summary>
        /// Parses a whole XML string and loads from its root element. That root must be the
        /// AddressBook element itself, since every child lookup is relative to it.
        /// </summary>
        public void LoadSerialization(string serialization)
        {
            XmlDocument document = new XmlDocument();
            document.LoadXml(serialization);
            LoadSerialization(document.DocumentElement);
        }
        /// <summary>
        /// Each field is looked up as a direct child of node. A missing element leaves that
        /// property unchanged, so a partial document keeps the constructor's or earlier values.
        /// </summary>
        public void LoadSerialization(XmlNode node)
        {
            #region ID
            XmlNode childNode = node.SelectSingleNode("ID");
            if (childNode != null)
            {
                // new Guid throws FormatException if the text is not a valid Guid, which stops the
                // load with the fields before it already set.
                ID = new Guid(childNode.InnerText);
            }
            #endregion

            #region CreateDate
            childNode = node.SelectSingleNode("CreateDate");
            if (childNode != null)
            {
                CreateDate = ObjectHelperClass.ConvertFromUSAToLocalTimeLongDatetime(childNode.InnerText);
            }
            #endregion
            #region UpdateDate
            childNode = node.SelectSingleNode("UpdateDate");
            if (childNode != null)
            {
                UpdateDate = ObjectHelperClass.ConvertFromUSAToLocalTimeLongDatetime(childNode.InnerText);
            }
            #endregion
            #region Name
            childNode = node.SelectSingleNode("Name");
            if (childNode != null)
            {
                Name = childNode.InnerText;
            }
            #endregion
            #region StreetAddress
            childNode = node.SelectSingleNode("StreetAddress");
            if (childNode != null)
            {
                StreetAddress = childNode.InnerText;
            }
            #endregion
            #region StreetAddress2
            childNode = node.SelectSingleNode("StreetAddress2");
            if (childNode != null)
            {
                StreetAddress2 = childNode.InnerText;
            }
            #endregion
            #region City
            childNode = node.SelectSingleNode("City");
            if (childNode != null)
            {
                City = childNode.InnerText;
            }
            #endregion
            #region State
            childNode = node.SelectSingleNode("State");
            if (childNode != null)
            {
                State = childNode.InnerText;
            }
            #endregion
            #region Zip
            childNode = node.SelectSingleNode("Zip");
            if (childNode != null)
            {
                Zip = childNode.InnerText;
            }
            #endregion
            #region Country
            childNode = node.SelectSingleNode("Country");
            if (childNode != null)
            {
                Country = childNode.InnerText;
            }
            #endregion
            #region HomePhone
            childNode = node.SelectSingleNode("HomePhone");
            if (childNode != null)
            {
                HomePhone = childNode.InnerText;
            }
            #endregion
            #region CellPhone
            childNode = node.SelectSingleNode("CellPhone");
            if (childNode != null)
            {
                CellPhone = childNode.InnerText;
            }
            #endregion
            #region WorkPhone
            childNode = node.SelectSingleNode("WorkPhone");
            if (childNode != null)
            {
                WorkPhone = childNode.InnerText;
            }
            #endregion
            #region FaxNumber
            childNode = node.SelectSingleNode("FaxNumber");
            if (childNode != null)
            {
                FaxNumber = childNode.InnerText;
            }
            #endregion
            #region Email
            childNode = node.SelectSingleNode("Email");
            if (childNode != null)
            {
                Email = childNode.InnerText;
            }
            #endregion
            #region AlternateEmail
            childNode = node.SelectSingleNode("AlternateEmail");
            if (childNode != null)
            {
                AlternateEmail = childNode.InnerText;
            }
            #endregion
            #region Note
            childNode = node.SelectSingleNode("Note");
            if (childNode != null)
            {
                Note = childNode.InnerText;
            }
            #endregion
            #region EditOption
            childNode = node.SelectSingleNode("EditOption");
            if (childNode != null)
            {
                // Enum.Parse accepts both a member name and numeric text, so this class's integer
                // output loads as well as a name; text that matches neither, such as an empty
                // element, throws ArgumentException.
                EditOption = (EditOption)Enum.Parse(
                    typeof(EditOption),
                    childNode.InnerText);
            }
            #endregion
            #region Check
            childNode = node.SelectSingleNode("Check");
            if (childNode != null)
            {
                // Any text other than exactly 1, including "true" or an empty element, loads as
                // false.
                Check = childNode.InnerText == "1";
            }
            #endregion
        }

        #endregion
    }

    /// <summary>
    /// Address book entries for a bound grid. An entry reports its changes here through Parent.
    /// </summary>
    [Serializable]
    public class AddressBooks : BindingList<AddressBook>
    {
        /// <summary>
        /// ResetItem raises a ListChanged ItemChanged event at the entry's index so that bound
        /// controls redraw that row. IndexOf finds the entry by reference, since AddressBook does
        /// not override Equals.
        /// </summary>
        internal void DataEntryClassChanged(AddressBook entry)
        {
            this.ResetItem(this.IndexOf(entry));
        }
    }
}

/*
 * Keeps a list of named categories, each with a Guid and an edit state, and writes it as a
 * CategoryList element of CategoryDetails children. Removal sets a flag instead of deleting:
 * entries marked Delete stay in the list and are written out, and the name checks in
 * AddNewCategory and SetDeleteFlag skip them. LoadSerialization on the list adds the parsed
 * entries to whatever the list already holds.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Xml;
using System.Xml.XPath;
using System.Globalization;
using System.Windows;

namespace CommonLibrary
{
    [Serializable]
    public class MyCategory
    {
        /// <summary>
        /// A new category gets a fresh Guid, an empty name and the New state.
        /// </summary>
        public MyCategory()
        {
            ID = System.Guid.NewGuid();
            Name = string.Empty;
            MyEditOption = EditOption.New;
        }
        public MyCategory(string name):this()
        {
            Name = name;
        }
        public Guid ID { get; set; }
        public string Name { get; set; }
        public EditOption MyEditOption { get; set; }
        public void LoadSerialization(string serialization)
        {
            XmlDocument document = new XmlDocument();
            document.LoadXml(serialization);
            LoadSerialization(document.DocumentElement);
        }
        /// <summary>
        /// Reads ID, Name and EditOption from direct children of node; a missing element keeps the
        /// current value.
        /// </summary>
        void LoadSerialization(XmlNode node)
        {
            #region ID
            XmlNode childNode = node.SelectSingleNode("ID");
            if (childNode != null)
            {
                ID = new Guid(childNode.InnerText);
            }
            #endregion
            #region Name
            childNode = node.SelectSingleNode("Name");
            if (childNode != null)
            {
                Name = childNode.InnerText;
            }
            #endregion
            #region EditOption
            childNode = node.SelectSingleNode("EditOption");
            if (childNode != null)
            {
                // EditOption is stored by member name, since GetSerialization uses ToString, and
                // Enum.Parse reads the name back; text that matches no member throws
                // ArgumentException.
                this.MyEditOption = (EditOption)Enum.Parse(
                    typeof(EditOption),
                    childNode.InnerText);
            }
            #endregion
        }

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
        /// Writes one CategoryDetails element with ID, Name (empty when null) and the EditOption
        /// member name.
        /// </summary>
        public void GetSerialization(XmlWriter oWriter)
        {
            oWriter.WriteStartElement("CategoryDetails");
            oWriter.WriteStartElement("ID", null);
            oWriter.WriteString(ID.ToString());
            oWriter.WriteEndElement();

            oWriter.WriteStartElement("Name", null);
            oWriter.WriteString(Name == null ? string.Empty : Name);
            oWriter.WriteEndElement();

            oWriter.WriteStartElement("EditOption", null);
            oWriter.WriteString(this.MyEditOption.ToString());
            oWriter.WriteEndElement();
            oWriter.WriteEndElement();
        }
    }
    [Serializable]
    public class MyCategoires : List<MyCategory>
    {
        public MyCategoires()
        {
        }
        /// <summary>
        /// Marks only the first name match not already flagged Delete, compared ignoring case.
        /// With no match the list is unchanged.
        /// </summary>
        public void SetDeleteFlag(string name)
        {
            foreach (MyCategory item in this)
            {
                if (item.Name.Equals(name, StringComparison.OrdinalIgnoreCase) && item.MyEditOption != EditOption.Delete)
                {
                    item.MyEditOption = EditOption.Delete;
                    break;
                }
            }
        }
        /// <summary>
        /// Returns false without adding when a category that is not flagged Delete has the same
        /// name, ignoring case; otherwise it adds a new entry and returns true. Example: with Food
        /// flagged Delete, AddNewCategory("food") adds a second entry with a new ID and returns
        /// true.
        /// </summary>
        public bool AddNewCategory(string name)
        {
            bool result = true;

            foreach (MyCategory item in this)
            {
                if (item.Name.Equals(name, StringComparison.OrdinalIgnoreCase) && item.MyEditOption != EditOption.Delete)
                {
                    result = false;
                    
                }
            }
            if (result == true)
            {
                MyCategory item = new MyCategory(name);
                this.Add(item);
            }
            return result;
        }
        /// <summary>
        /// Flags every entry Delete without removing any, so afterwards any name can be added again
        /// as a new entry.
        /// </summary>
        public void ResetAllRecordToDelete()
        {
            foreach (MyCategory item in this)
            {
                item.MyEditOption = EditOption.Delete;
            }
        }
        
        #region Serialization
        /// <summary>
        /// Every entry is written, Delete-flagged ones included, so the flags survive a round trip
        /// through LoadSerialization.
        /// </summary>
        public string GetSerialization()
        {
            StringBuilder sb = new StringBuilder();
            XmlWriter oWriter = XmlWriter.Create(sb, ObjectHelperClass.GetXMLSetting());
            oWriter.WriteStartElement("CategoryList");
            foreach (MyCategory item in this)
            {
                item.GetSerialization(oWriter);
            }
            oWriter.WriteEndElement();
            oWriter.Flush();
            oWriter.Close();
            return sb.ToString();
        }
        /// <summary>
        /// Existing entries are not cleared, so loading into a filled list appends to it. Each
        /// child of the root is parsed through its OuterXml, whatever the root's name.
        /// </summary>
        public void LoadSerialization(string sXML)
        {
            XmlDocument document = new XmlDocument();
            document.LoadXml(sXML);
            XmlNode rootNode = document.DocumentElement;
            MyCategory oCategory;
            foreach (XmlNode oNode in rootNode.ChildNodes)
            {
                oCategory = new MyCategory();
                oCategory.LoadSerialization(oNode.OuterXml);

                Add(oCategory);
            }
        }
        #endregion
    }
}

/*
 * Models an e-mail template and a list of templates, and converts both to and from XML by hand.
 * Template.GetSerialization(XmlWriter) writes an EmailTempate element with TempateID, Name and
 * Message children. The string overload runs that method on a writer over a StringBuilder, using
 * ObjectHelperClass.GetXMLSetting(). TempateList writes a TemplateList root and passes every item
 * to the same writer method. On load it feeds each child element's OuterXml back through
 * Template.LoadSerialization, so the element names used for writing and reading must stay in step.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Xml;

namespace CommonLibrary
{
    /// <summary>
    /// An e-mail template, written to XML under an "EmailTempate" element.
    /// </summary>
    [Serializable]
    public class Template
    {
        /// <summary>
        /// These defaults stay in place for any child element that is missing when the template is
        /// loaded.
        /// </summary>
        public Template()
        {
            this.TempateID = -1;
            this.Name = string.Empty;
            this.Message = string.Empty;
        }

        public int TempateID { get; set; }
        public string Name { get; set; }

        /// <summary>
        /// The template's HTML body.
        /// </summary>
        public string Message { get; set; }

        #region Serialization & Deserialization

        public string GetSerialization()
        {
            StringBuilder sb = new StringBuilder();
            XmlWriter myXmlTextWriter = XmlWriter.Create(sb, ObjectHelperClass.GetXMLSetting());
            GetSerialization(myXmlTextWriter);

            // The writer can hold output back until it is flushed and closed, so sb is read only
            // after both calls.
            myXmlTextWriter.Flush();
            myXmlTextWriter.Close();
            return sb.ToString();
        }

        public void GetSerialization(XmlWriter myXmlTextWriter)
        {
            // The root's name is never checked on load, but the child names must match the
            // SelectSingleNode lookups below, misspellings included.
            myXmlTextWriter.WriteStartElement("EmailTempate");

            myXmlTextWriter.WriteStartElement("TempateID");
            myXmlTextWriter.WriteString(this.TempateID.ToString());
            myXmlTextWriter.WriteEndElement();

            myXmlTextWriter.WriteStartElement("Name");
            // A null Name is written as an empty element, so it reads back as an empty string, not
            // null.
            myXmlTextWriter.WriteString(this.Name != null ? this.Name : string.Empty);
            myXmlTextWriter.WriteEndElement();

            myXmlTextWriter.WriteStartElement("Message");
            // WriteString escapes the HTML's markup characters such as < and &, and InnerText
            // restores them on load, so the body survives as text.
            myXmlTextWriter.WriteString(this.Message != null ? this.Message : string.Empty);
            myXmlTextWriter.WriteEndElement();

            myXmlTextWriter.WriteEndElement();
        }

        public void LoadSerialization(string serialization)
        {
            XmlDocument xmlDoc = new XmlDocument();
            // Malformed XML makes LoadXml throw XmlException; nothing here catches it.
            xmlDoc.LoadXml(serialization);
            this.LoadSerialization(xmlDoc.DocumentElement);
        }

        private void LoadSerialization(XmlNode node)
        {
            // A missing child leaves the current value. Empty or non-numeric text makes
            // Convert.ToInt32 throw FormatException.
            XmlNode subNode = node.SelectSingleNode("TempateID");
            if (subNode != null)
            {
                this.TempateID = Convert.ToInt32(subNode.InnerText);
            }

            subNode = node.SelectSingleNode("Name");
            if (subNode != null)
            {
                this.Name = subNode.InnerText;
            }

            subNode = node.SelectSingleNode("Message");
            if (subNode != null)
            {
                this.Message = subNode.InnerText;
            }
        }
        #endregion
    }

    /// <summary>
    /// Templates written under a "TemplateList" root, one "EmailTempate" child per item.
    /// </summary>
    [Serializable]
    public class TempateList : List<Template>
    {
        public TempateList()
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
            myXmlTextWriter.WriteStartElement("TemplateList");
            foreach (Template item in this)
            {
                item.GetSerialization(myXmlTextWriter);
            }
            myXmlTextWriter.WriteEndElement();
        }

        /// <summary>
        /// Loaded items are appended, so anything already in the list stays ahead of them.
        /// </summary>
        public void LoadSerialization(string sXML)
        {
            XmlDocument xd = new XmlDocument();
            xd.LoadXml(sXML);

            // Each child node becomes one Template in document order, whatever its element name.
            foreach (XmlNode myDataEntryNode in xd.DocumentElement.ChildNodes)
            {
                Template item = new Template();
                // Each child is parsed again on its own, so its element becomes the
                // DocumentElement that the Template loader reads.
                item.LoadSerialization(myDataEntryNode.OuterXml);
                this.Add(item);
            }
        }
        #endregion
    }
}

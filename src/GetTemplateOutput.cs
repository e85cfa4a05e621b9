/*
 * Wraps a TempateList and serializes it inside a GetTemplateOut element. Loading looks for a
 * TemplateList child of the root and hands its XML to the list's own LoadSerialization.
 */
using System;
using System.Text;
using System.Xml;

namespace CommonLibrary
{
    [Serializable]
    public class GetTemplateOutput
    {
        public GetTemplateOutput()
        {
            // Created up front so serializing or loading never meets a null list, unless a caller
            // replaces it.
            Tempates = new TempateList();
        }

        public TempateList Tempates
        { get; set; }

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
            myXmlTextWriter.WriteStartElement("GetTemplateOut");
            Tempates.GetSerialization(myXmlTextWriter);
            myXmlTextWriter.WriteEndElement();
        }
        public void LoadSerialization(string serialization)
        {
            XmlDocument Doc = new XmlDocument();
            Doc.LoadXml(serialization);
            LoadSerialization(Doc.DocumentElement);
        }
        private void LoadSerialization(XmlNode node)
        {
            XmlNode childNode;
            // Only a child named TemplateList is read. Without one, the list keeps its current
            // contents.
            childNode = node.SelectSingleNode("TemplateList");
            if (childNode != null)
            {
                this.Tempates.LoadSerialization(childNode.OuterXml);
            }
        }
    }

}

/*
 * Wraps a TransactionDetailList and converts it to and from XML. Writing puts the list's element
 * inside a SearchReceipOutputParams element. Loading looks for a TransactionList child and passes
 * its XML to the list's own loader.
 */
using System;
using System.Text;
using System.Xml;

namespace CommonLibrary
{
    [Serializable]
    public class SearchReceiptOutputParams
    {
        public SearchReceiptOutputParams()
        {
            Transactions = new TransactionDetailList();
        }
        /// <summary>
        /// Keeps the caller's list instance rather than a copy.
        /// </summary>
        public SearchReceiptOutputParams(TransactionDetailList oList)
        {
            Transactions = oList;
        }
        public TransactionDetailList Transactions
        {
            get;
            set;
        }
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
            myXmlTextWriter.WriteStartElement("SearchReceipOutputParams");

            Transactions.GetSerialization(myXmlTextWriter);

            myXmlTextWriter.WriteEndElement();
        }
        public void LoadSerialization(string serialization)
        {
            XmlDocument Doc = new XmlDocument();
            Doc.LoadXml(serialization);
            LoadSerialization(Doc.DocumentElement);
        }
        /// <summary>
        /// The root name is not checked. Without a TransactionList child, the current Transactions
        /// are left unchanged.
        /// </summary>
        private void LoadSerialization(XmlNode node)
        {
            XmlNode childNode;

            childNode = node.SelectSingleNode("TransactionList");
            if (childNode != null)
            {
                Transactions.LoadSerialization(childNode.OuterXml);//---customer info
            }

        }
    }
}

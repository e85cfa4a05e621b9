/*
 * Holds the list and value types for bills, loan amortization rows and extra payments, with XML
 * round-tripping for the lists and payments. FinancialDataList and AdditionalPayments write a root
 * element and let each item write its own child element into the same writer, and on load they
 * re-parse each child's outer XML into a new item and append it. AdditionalPayment uses invariant
 * decimals and month/day/year dates from ObjectHelperClass, so only the date part of a payment
 * date survives. AdditionalPayments.UpdateAmount keeps the list keyed by payment date and free of
 * zero amounts; FinancialAmortizationDataList only sums the interest column.
 */
using System;
using System.Text;
using System.Xml;
using System.Collections.Generic;
using System.Globalization;

namespace CommonLibrary
{
    [Serializable]
    public class FinancialDataList : System.Collections.Generic.List<FinancialData>
    {
        public FinancialDataList()
        {
        }

        #region Serialization & Deserialization 

        /// <summary>
        /// The root holds one child per bill in list order; an empty list yields an empty BillList
        /// element.
        /// </summary>
        public string GetSerialization()
        {
            StringBuilder sb = new StringBuilder();
            XmlWriter myXmlTextWriter = System.Xml.XmlWriter.Create(sb, ObjectHelperClass.GetXMLSetting());

            // Start the doc
            myXmlTextWriter.WriteStartElement("BillList");

            // Write the data
            foreach (FinancialData item in this)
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
        /// Appends to whatever the list already holds rather than replacing it; each child element
        /// must be something FinancialData can parse from its own XML text.
        /// </summary>
        public void LoadSerialization(string sXML)
        {
            XmlDocument xd = new XmlDocument();
            xd.LoadXml(sXML);

            XmlNode myRootNode = xd.DocumentElement;
            foreach (XmlNode myDataEntryNode in myRootNode.ChildNodes)
            {
                FinancialData item = new FinancialData();
                item.LoadSerialization(myDataEntryNode.OuterXml);
                this.Add(item);
            }
        }
        #endregion
    }

    public class FinancialAmortizationData
    {
        /// <summary>
        /// Amount is not assigned here and so starts at its default of zero, like the other
        /// amounts.
        /// </summary>
        public FinancialAmortizationData()
        {
            this.Term = 0;
            this.DueDate = DateTime.Now;
            this.Principal = 0;
            this.Interest = 0;
            this.Payment = 0;
            this.AdditionalPayment = 0;
            this.Balance = 0;
        }

        public FinancialAmortizationData(int term, DateTime dueDate, decimal amount, decimal principal, decimal interest, decimal payment, decimal additionalPayment, decimal balance)
        {
            this.Term = term;
            this.DueDate = dueDate;
            this.Amount = amount;
            this.Principal = principal;
            this.Interest = interest;
            this.Payment = payment;
            this.AdditionalPayment = additionalPayment;
            this.Balance = balance;
        }

        public int Term
        {
            get;
            set;
        }

        public DateTime DueDate
        {
            get;
            set;
        }

        public decimal Amount
        {
            get;
            set;
        }

        public decimal Principal
        {
            get;
            set;
        }

        public decimal Interest
        {
            get;
            set;
        }

        public decimal Payment
        {
            get;
            set;
        }

        public decimal AdditionalPayment
        {
            get;
            set;
        }

        public decimal Balance
        {
            get;
            set;
        }
    }

    public class FinancialAmortizationDataList : System.Collections.Generic.List<FinancialAmortizationData>
    {
        public FinancialAmortizationDataList()
        {
        }

        /// <summary>
        /// Adds Interest over every row; an empty schedule gives 0.
        /// </summary>
        public decimal GetTotalInterest()
        {
            decimal interest = 0;
            foreach (FinancialAmortizationData finData in this)
            {
                interest += finData.Interest;
            }
            return interest;
        }
    }

    public class AdditionalPayment
    {
        public AdditionalPayment()
        {
            // Every payment gets a fresh Guid, including one created just before loading, whose ID
            // is then replaced if the XML carries one.
            this.ID = Guid.NewGuid();
            this.PaymentDate = DateTime.Now;
            this.Amount = 0;
        }

        public AdditionalPayment(DateTime paymentDate, decimal amount)
            : this()
        {
            this.PaymentDate = paymentDate;
            this.Amount = amount;
        }
        
        public Guid ID
        {
            get;
            set;
        }

        public DateTime PaymentDate
        {
            get;
            set;
        }

        public decimal Amount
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
            IFormatProvider culture = CultureInfo.InvariantCulture;

            // Start the doc
            myXmlTextWriter.WriteStartElement("AdditionalPayment");
            myXmlTextWriter.WriteStartElement("ID");
            myXmlTextWriter.WriteString(this.ID.ToString());
            myXmlTextWriter.WriteEndElement();

            myXmlTextWriter.WriteStartElement("PaymentDate");
            // Only month, day and year are written, so a payment loaded back has a midnight time.
            myXmlTextWriter.WriteString(ObjectHelperClass.ConvertToUSAShortDateTime(this.PaymentDate));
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
        /// Children missing from the node leave the current values; a non-numeric Amount makes
        /// decimal.Parse throw.
        /// </summary>
        public void LoadSerialization(XmlNode node)
        {
            IFormatProvider culture = CultureInfo.InvariantCulture;

            XmlNode subNode = node.SelectSingleNode("ID");
            if (subNode != null)
            {
                this.ID = new Guid(subNode.InnerText);
            }

            subNode = node.SelectSingleNode("PaymentDate");
            if (subNode != null)
            {
                this.PaymentDate = ObjectHelperClass.ConvertFromUSAToLocalTimeShortDatetime(subNode.InnerText);
            }

            subNode = node.SelectSingleNode("Amount");
            if (subNode != null)
            {
                this.Amount = decimal.Parse(subNode.InnerText, culture);
            }
        }
    }

    public class AdditionalPayments : System.Collections.Generic.List<AdditionalPayment>
    {
        public AdditionalPayments()
        {
        }

        /// <summary>
        /// Only the first item whose PaymentDate equals the given value exactly, time of day
        /// included, gets the new amount.
        /// </summary>
        public void UpdateAmount(DateTime paymentDate, decimal amount)
        {
            // go and try get the payment date and update the amount
            bool bHasMatchedDate = false;
            foreach (AdditionalPayment item in this)
            {
                // Equals compares the full DateTime, so a payment loaded at midnight does not
                // match the same day with a time part.
                if (item.PaymentDate.Equals(paymentDate))
                {
                    item.Amount = amount;
                    bHasMatchedDate = true;
                    break;
                }
            }

            // A zero for a date not in the list adds nothing. Example: list {D: 50};
            // UpdateAmount(D, 0) sets 0 and the cleanup below removes D, while UpdateAmount(E, 20)
            // appends E.
            if (amount != 0 && !bHasMatchedDate)
            {
                // Append it to the list
                AdditionalPayment addPayment = new AdditionalPayment(paymentDate, amount);
                this.Add(addPayment);
            }

            // remove the zeros amount
            for (int i = 0; i < this.Count; i++)
            {
                // After RemoveAt the next item shifts into index i, so i is stepped back to check
                // it too; this removes every zero, not only the one just set.
                if (this[i].Amount == 0)
                {
                    this.RemoveAt(i);
                    i--;
                }
            }
        }

        #region Serialization & Deserialization 

        /// <summary>
        /// Writes an AdditionalPayments root with one AdditionalPayment child per item, the shape
        /// LoadSerialization reads.
        /// </summary>
        public string GetSerialization()
        {
            StringBuilder sb = new StringBuilder();
            XmlWriter myXmlTextWriter = System.Xml.XmlWriter.Create(sb, ObjectHelperClass.GetXMLSetting());

            // Start the doc
            myXmlTextWriter.WriteStartElement("AdditionalPayments");

            // Write the data
            foreach (AdditionalPayment item in this)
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
        /// Appends to the current items, so loading twice duplicates them.
        /// </summary>
        public void LoadSerialization(string sXML)
        {
            XmlDocument xd = new XmlDocument();
            xd.LoadXml(sXML);

            XmlNode myRootNode = xd.DocumentElement;
            foreach (XmlNode myDataEntryNode in myRootNode.ChildNodes)
            {
                AdditionalPayment item = new AdditionalPayment();
                item.LoadSerialization(myDataEntryNode.OuterXml);
                this.Add(item);
            }
        }
        #endregion
    }
}

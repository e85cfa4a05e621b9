using System;
using System.Text;

namespace CommonLibrary
{
    /// <summary>
    /// Represents the FinancialData data.
    /// </summary>
    [Serializable]

    public class FinancialData
    {
        /// <summary>
        /// Gate used by CalculateMonthlyPayment: false on a new instance, so the first successful
        /// payment calculation keeps any additional payments, and every later one clears them and
        /// resets ApplyAll. It is copied by Clone but not written to or read from XML, so a loaded
        /// instance keeps whatever value it already had.
        /// </summary>
        private bool ClearAdditionalInformation;

        /// <summary>
        /// Initializes a new instance of the <see cref="FinancialData"/> class.
        /// </summary>
        public FinancialData()
        {
            // Only the date part of the current local time is kept, so schedules built from a new
            // instance start at midnight of today and each due date is computed from there.
            Date = DateTime.Now.Date;
            InterestRate = 0;
            TermInYear = 0;
            Term = 0;
            LoanAmount = 0;
            ID = Guid.NewGuid();
            PurchasePrice = 0;
            Downpayment = 0;
            MonthlyPayment = 0;
            // Monthly compounding is the default period count; CalculateRate,
            // UpdateAmortizationTableDate and UpdateTermComobox all read this value, so a new
            // instance behaves as a 12-period-per-year loan until UpdateTerm or
            // UpdateCalculateTerm changes it.
            CalculateTerm = 12;
            // The collections are created here so the other methods can Clear and Add without null
            // checks; PropertyTax, HomeInsurance and OtherDeducations are not assigned and keep
            // the decimal default of 0.
            AmortizationTable = new FinancialAmortizationDataList();
            ApplyAll = false;
            EditOption = EditOption.DoNotSave;
            AdditonalPaymentList = new AdditionalPayments();

            SaleTax = 0;
            ApplyRebate = ApplyRebate.ApplyAfterSaleTax;
            Rebate = 0;

            // Starting false lets the first CalculateMonthlyPayment call keep additional payments
            // that were set before it, for example by Clone or by the caller.
            ClearAdditionalInformation = false;

            DownPaymentOptions = DownPaymentOption.Amount;

            MonthlyIncomeList = new NewHomeBudgetList();
            MonthlyExpenseList = new NewHomeBudgetList();

            InterestRate2 = 0;

            AnnuityCalculateType = AnnuityOption.AnnuityEnd;
            
            FindingValueType = FindingVulueOption.Unknow;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="FinancialData"/> class.
        /// </summary>
        /// <param name="date">The date.</param>
        /// <param name="loanAmount">The loan amount.</param>
        /// <param name="interestRate">The interest rate.</param>
        /// <param name="termInYear">The term in year.</param>
        /// <param name="term">The term.</param>
        public FinancialData(DateTime date, decimal loanAmount, decimal interestRate, decimal termInYear, int term)
            : this()
        {
            // The chained parameterless constructor has already created the lists and defaults;
            // these assignments only overwrite five of them. Term and TermInYear are stored as
            // given and are not checked against each other or against CalculateTerm, which stays
            // 12.
            Date = date;
            LoanAmount = loanAmount;
            InterestRate = interestRate;
            TermInYear = termInYear;
            Term = term;
        }

        /// <summary>
        /// Clones this instance.
        /// </summary>
        /// <returns></returns>
        public FinancialData Clone()
        {
            // Starting from a fresh instance means AmortizationTable is the empty table the
            // constructor made; the schedule is not copied, so a clone needs
            // CalculateAmortizationTable or a similar method before its table has rows.
            FinancialData copyData = new FinancialData();

            copyData.Date = Date;            
            copyData.InterestRate = InterestRate;
            copyData.TermInYear = TermInYear;
            copyData.Term = Term;
            copyData.LoanAmount = LoanAmount;
            // The copy gets its own identity instead of sharing the source ID, so both can be
            // stored side by side.
            copyData.ID = Guid.NewGuid();
            copyData.PurchasePrice = PurchasePrice;
            copyData.Downpayment = Downpayment;
            copyData.MonthlyPayment = MonthlyPayment;
            copyData.CalculateTerm = CalculateTerm;           
            copyData.ApplyAll = ApplyAll;           
            copyData.EditOption = EditOption;

            copyData.SaleTax = SaleTax;
            copyData.ApplyRebate = ApplyRebate;
            copyData.Rebate = Rebate;
            // Copying the private gate keeps the clone's next CalculateMonthlyPayment behaving
            // like the source's would: it clears additional payments only if the source had
            // already calculated once.
            copyData.ClearAdditionalInformation = ClearAdditionalInformation;

            copyData.DownPaymentOptions = DownPaymentOptions;

            copyData.InterestRate2= InterestRate2;

            copyData.PropertyTax = PropertyTax;
            copyData.HomeInsurance = HomeInsurance;
            copyData.OtherDeducations = OtherDeducations;
            copyData.FindingValueType = FindingValueType;
            copyData.AnnuityCalculateType = AnnuityCalculateType;

            // Each additional payment is rebuilt as a new object with a new ID, so editing an
            // amount or date in the clone does not change the source list. Only Amount and
            // PaymentDate are carried over.
            foreach (AdditionalPayment data in AdditonalPaymentList)
            {
                AdditionalPayment additionalPayment = new AdditionalPayment();

                additionalPayment.ID = Guid.NewGuid();

                additionalPayment.Amount = data.Amount;
                additionalPayment.PaymentDate = data.PaymentDate;

                copyData.AdditonalPaymentList.Add(additionalPayment);
            }

            // Expense and income entries are deep-copied the same way, field by field, each with a
            // fresh ID; the two loops differ only in which list they read and fill.
            foreach (NewHomeBudgetEstimate data in MonthlyExpenseList)
            {
                NewHomeBudgetEstimate newHomeBudgetEstimate = new NewHomeBudgetEstimate();

                newHomeBudgetEstimate.ID = Guid.NewGuid();

                newHomeBudgetEstimate.Amount = data.Amount;
                newHomeBudgetEstimate.Description = data.Description;
                newHomeBudgetEstimate.Unit = data.Unit;
                newHomeBudgetEstimate.UnitAmount = data.UnitAmount;
                copyData.MonthlyExpenseList.Add(newHomeBudgetEstimate);
            }

            foreach (NewHomeBudgetEstimate data in MonthlyIncomeList)
            {
                NewHomeBudgetEstimate newHomeBudgetEstimate = new NewHomeBudgetEstimate();

                newHomeBudgetEstimate.ID = Guid.NewGuid();

                newHomeBudgetEstimate.Amount = data.Amount;
                newHomeBudgetEstimate.Description = data.Description;
                newHomeBudgetEstimate.Unit = data.Unit;
                newHomeBudgetEstimate.UnitAmount = data.UnitAmount;
                copyData.MonthlyIncomeList.Add(newHomeBudgetEstimate);
            }

            return copyData;
        }

        /// <summary>
        /// Gets the serialization.
        /// </summary>
        /// <returns></returns>
        public string GetSerialization()
        {
            // Writes into an in-memory StringBuilder using the settings from
            // ObjectHelperClass.GetXMLSetting, then delegates the element writing to the XmlWriter
            // overload.
            System.Text.StringBuilder sb = new System.Text.StringBuilder();
            System.Xml.XmlWriter xmlWriter = System.Xml.XmlWriter.Create(sb, ObjectHelperClass.GetXMLSetting());

            this.GetSerialization(xmlWriter);
            // Flush and Close must run before reading the builder, or buffered output may not yet
            // be in sb.
            xmlWriter.Flush();
            xmlWriter.Close();

            return sb.ToString();
        }

        /// <summary>
        /// Gets the serialization.
        /// </summary>
        /// <param name="myXmlTextWriter">My XML text writer.</param>
        public void GetSerialization(System.Xml.XmlWriter myXmlTextWriter)
        {
            // Decimals are written with the invariant culture so that LoadSerialization, which
            // parses with the same culture, reads them back regardless of the machine's regional
            // settings; for example 1234.5 is always written with a dot.
            IFormatProvider culture = System.Globalization.CultureInfo.InvariantCulture;

            // All values go inside one FinancialData element, one child element per field.
            // LoadSerialization finds children by these names, so a renamed element here must be
            // renamed there too.
            myXmlTextWriter.WriteStartElement("FinancialData");

            myXmlTextWriter.WriteStartElement("ID");
            myXmlTextWriter.WriteString(this.ID.ToString());
            myXmlTextWriter.WriteEndElement();

            myXmlTextWriter.WriteStartElement("EditOption");
            // Enum fields are written as their numeric value; Enum.Parse in LoadSerialization
            // accepts the numeric string and turns it back into the member.
            myXmlTextWriter.WriteString(((Int32)this.EditOption).ToString());
            myXmlTextWriter.WriteEndElement();

            myXmlTextWriter.WriteStartElement("PurchasePrice");
            myXmlTextWriter.WriteString(this.PurchasePrice.ToString(culture));
            myXmlTextWriter.WriteEndElement();

            myXmlTextWriter.WriteStartElement("Downpayment");
            myXmlTextWriter.WriteString(this.Downpayment.ToString(culture));
            myXmlTextWriter.WriteEndElement();

            myXmlTextWriter.WriteStartElement("LoanAmount");
            myXmlTextWriter.WriteString(this.LoanAmount.ToString(culture));
            myXmlTextWriter.WriteEndElement();

            myXmlTextWriter.WriteStartElement("Date");
            // The date goes through an ObjectHelperClass helper rather than the culture object,
            // and LoadSerialization uses the matching helper
            // ConvertFromUSAToLocalTimeShortDatetime, so the two must stay each other's inverse.
            myXmlTextWriter.WriteString(ObjectHelperClass.ConvertToUSAShortDateTime(Date));
            myXmlTextWriter.WriteEndElement();

            myXmlTextWriter.WriteStartElement("InterestRate");
            myXmlTextWriter.WriteString(this.InterestRate.ToString(culture));
            myXmlTextWriter.WriteEndElement();

            myXmlTextWriter.WriteStartElement("InterestRate2");
            myXmlTextWriter.WriteString(this.InterestRate2.ToString(culture));
            myXmlTextWriter.WriteEndElement();

            myXmlTextWriter.WriteStartElement("TermInYear");
            myXmlTextWriter.WriteString(this.TermInYear.ToString(culture));
            myXmlTextWriter.WriteEndElement();

            myXmlTextWriter.WriteStartElement("Term");
            myXmlTextWriter.WriteString(this.Term.ToString(culture));
            myXmlTextWriter.WriteEndElement();

            myXmlTextWriter.WriteStartElement("ApplyAll");
            // Convert.ToInt16 turns the flag into 1 or 0; LoadSerialization treats only the exact
            // text "1" as true.
            myXmlTextWriter.WriteString(Convert.ToInt16(this.ApplyAll).ToString());
            myXmlTextWriter.WriteEndElement();

            myXmlTextWriter.WriteStartElement("CalculateTerm");
            // CalculateTerm is an int written without a culture argument and read back with
            // Int32.Parse, also without one.
            myXmlTextWriter.WriteString(CalculateTerm.ToString());
            myXmlTextWriter.WriteEndElement();

            myXmlTextWriter.WriteStartElement("MonthlyPayment");
            myXmlTextWriter.WriteString(this.MonthlyPayment.ToString(culture));
            myXmlTextWriter.WriteEndElement();

            myXmlTextWriter.WriteStartElement("SaleTax");
            myXmlTextWriter.WriteString(this.SaleTax.ToString(culture));
            myXmlTextWriter.WriteEndElement();

            myXmlTextWriter.WriteStartElement("ApplyRebate");
            // ApplyRebate is written through a 16-bit cast while the other enums use a 32-bit
            // cast; either way the text is the member's number.
            myXmlTextWriter.WriteString(((Int16)this.ApplyRebate).ToString());
            myXmlTextWriter.WriteEndElement();

            myXmlTextWriter.WriteStartElement("Rebate");
            myXmlTextWriter.WriteString(this.Rebate.ToString(culture));
            myXmlTextWriter.WriteEndElement();

            myXmlTextWriter.WriteStartElement("DownPaymentOptions");
            myXmlTextWriter.WriteString(((Int32)DownPaymentOptions).ToString());
            myXmlTextWriter.WriteEndElement();

            myXmlTextWriter.WriteStartElement("PropertyTax");
            myXmlTextWriter.WriteString(this.PropertyTax.ToString(culture));
            myXmlTextWriter.WriteEndElement();

            myXmlTextWriter.WriteStartElement("HomeInsurance");
            myXmlTextWriter.WriteString(this.HomeInsurance.ToString(culture));
            myXmlTextWriter.WriteEndElement();

            myXmlTextWriter.WriteStartElement("OtherDeducations");
            myXmlTextWriter.WriteString(this.OtherDeducations.ToString(culture));
            myXmlTextWriter.WriteEndElement();

            myXmlTextWriter.WriteStartElement("FindingValueType");
            myXmlTextWriter.WriteString(((Int32)this.FindingValueType).ToString());
            myXmlTextWriter.WriteEndElement();

            myXmlTextWriter.WriteStartElement("AnnuityCalculateType");
            myXmlTextWriter.WriteString(((Int32)this.AnnuityCalculateType).ToString());
            myXmlTextWriter.WriteEndElement();
                      
            // Closes the FinancialData element. AdditonalPaymentList, MonthlyIncomeList,
            // MonthlyExpenseList and AmortizationTable are not written.
            myXmlTextWriter.WriteEndElement();
        }

        /// <summary>
        /// Loads the serialization.
        /// </summary>
        /// <param name="serialization">The serialization.</param>
        public void LoadSerialization(string serialization)
        {
            System.Xml.XmlDocument doc = new System.Xml.XmlDocument();
            // LoadXml throws on malformed text before any field is changed; parse errors inside
            // the node overload can instead leave the fields read so far already updated.
            doc.LoadXml(serialization);
            this.LoadSerialization(doc.DocumentElement);
        }

        /// <summary>
        /// Loads the serialization.
        /// </summary>
        /// <param name="node">The node.</param>
        public void LoadSerialization(System.Xml.XmlNode node)
        {
            // Each field is looked up by element name and only overwritten when the element is
            // present, so older or partial XML leaves the missing fields at their current values.
            // A present but malformed value throws from Guid, Decimal.Parse, Int32.Parse or
            // Enum.Parse, and fields assigned before it stay changed.
            IFormatProvider culture = System.Globalization.CultureInfo.InvariantCulture;

            System.Xml.XmlNode element;

            element = node.SelectSingleNode("ID");
            if (element != null)
                this.ID = new Guid(element.InnerText);

            element = node.SelectSingleNode("EditOption");
            if (element != null)
                this.EditOption = (EditOption)Enum.Parse(typeof(EditOption), element.InnerText);

            element = node.SelectSingleNode("Date");
            if (element != null)
                Date = ObjectHelperClass.ConvertFromUSAToLocalTimeShortDatetime(element.InnerText);

            element = node.SelectSingleNode("PurchasePrice");
            if (element != null)
                this.PurchasePrice = System.Decimal.Parse(element.InnerText, culture);

            element = node.SelectSingleNode("Downpayment");
            if (element != null)
                this.Downpayment = System.Decimal.Parse(element.InnerText, culture);

            element = node.SelectSingleNode("LoanAmount");
            if (element != null)
                this.LoanAmount = System.Decimal.Parse(element.InnerText, culture);

            element = node.SelectSingleNode("InterestRate");
            if (element != null)
                this.InterestRate = System.Decimal.Parse(element.InnerText, culture);

            element = node.SelectSingleNode("InterestRate2");
            if (element != null)
                this.InterestRate2 = System.Decimal.Parse(element.InnerText, culture);

            element = node.SelectSingleNode("TermInYear");
            if (element != null)
                this.TermInYear = System.Decimal.Parse(element.InnerText, culture);

            element = node.SelectSingleNode("Term");
            if (element != null)
                this.Term = System.Decimal.Parse(element.InnerText, culture);

            element = node.SelectSingleNode("ApplyAll");
            // Any text other than exactly "1", including "true", loads as false.
            if (element != null)
                this.ApplyAll = element.InnerText == "1";

            element = node.SelectSingleNode("CalculateTerm");
            if (element != null)
                this.CalculateTerm = Int32.Parse(element.InnerText);

            element = node.SelectSingleNode("MonthlyPayment");
            if (element != null)
                this.MonthlyPayment = Decimal.Parse(element.InnerText, culture);

            element = node.SelectSingleNode("SaleTax");
            if (element != null)
                this.SaleTax = Decimal.Parse(element.InnerText, culture);

            element = node.SelectSingleNode("ApplyRebate");
            if (element != null)
                this.ApplyRebate = (ApplyRebate)Enum.Parse(typeof(ApplyRebate), element.InnerText);

            element = node.SelectSingleNode("Rebate");
            if (element != null)
                this.Rebate = Decimal.Parse(element.InnerText, culture);

            element = node.SelectSingleNode("DownPaymentOptions");
            if (element != null)
                this.DownPaymentOptions = (DownPaymentOption)Enum.Parse(typeof(DownPaymentOption), element.InnerText);

            element = node.SelectSingleNode("PropertyTax");
            if (element != null)
                this.PropertyTax = Decimal.Parse(element.InnerText, culture);

            element = node.SelectSingleNode("HomeInsurance");
            if (element != null)
                this.HomeInsurance = Decimal.Parse(element.InnerText, culture);

            element = node.SelectSingleNode("OtherDeducations");
            if (element != null)
                this.OtherDeducations = Decimal.Parse(element.InnerText, culture);

            element = node.SelectSingleNode("FindingValueType");
            if (element != null)
                this.FindingValueType = (FindingVulueOption)Enum.Parse(typeof(FindingVulueOption), element.InnerText);

            element = node.SelectSingleNode("AnnuityCalculateType");
            if (element != null)
                this.AnnuityCalculateType = (AnnuityOption)Enum.Parse(typeof(AnnuityOption), element.InnerText);
        }

        /// <summary>
        /// Gets or sets the edit option.
        /// </summary>
        /// <value>The edit option.</value>
        public EditOption EditOption
        {
            // Stored and serialized as a number; nothing in this class branches on it.
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the ID in FinancialData.
        /// </summary>
        /// <value>The ID.</value>
        public Guid ID
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the purchase price.
        /// </summary>
        /// <value>The purchase price.</value>
        public decimal PurchasePrice
        {
            // Input to UpdateLoanAmount, which adds SaleTax to it and subtracts Rebate and the
            // down payment; it is also the base when Downpayment is a percentage.
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the down payment.
        /// </summary>
        /// <value>The down payment.</value>
        public decimal Downpayment
        {
            // Meaning depends on context: in UpdateLoanAmount it is an amount, or a percent of
            // PurchasePrice when DownPaymentOptions is not Amount; in CalculateValue and
            // CalculateFinancialCalculatorTable it is the per-period payment passed to the VB
            // financial functions.
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the Loan amount.
        /// </summary>
        /// <value>The Loan amount.</value>
        public decimal LoanAmount
        {
            // Principal used by the payment and schedule methods; UpdateLoanAmount overwrites it,
            // and CalculateValue uses it as the present value and overwrites it when solving for
            // that.
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the date.
        /// </summary>
        /// <value>The date.</value>
        public DateTime Date
        {
            // Start date of the schedules; every method that builds rows advances it by one period
            // before the first row, so row 1 is due one period after this date.
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the interest rate.
        /// </summary>
        /// <value>The interest rate.</value>
        public decimal InterestRate
        {
            // A percentage, for example 6 for 6 percent a year; the loan and CD methods divide it
            // by 100 and by CalculateTerm, while CalculateValue and
            // CalculateFinancialCalculatorTable treat InterestRate / 100 as the rate for one
            // period.
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the interest rate2.
        /// </summary>
        /// <value>The interest rate2.</value>
        public decimal InterestRate2
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the term in year.
        /// </summary>
        /// <value>The term in year.</value>
        public decimal TermInYear
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the term.
        /// </summary>
        /// <value>The term.</value>
        public decimal Term
        {
            // Number of periods, held as a decimal because CalculateValue can store a fractional
            // period count from NPer. The loan loops run for i <= Term, so 12.5 yields 12 rows.
            get;
            set;
        }

        /// <summary>
        /// Gets or sets a value indicating whether [apply all].
        /// </summary>
        /// <value><c>true</c> if [apply all]; otherwise, <c>false</c>.</value>
        public bool ApplyAll
        {
            // When true, UpdateAdditionalPayment puts the same extra amount on every row of the
            // table instead of one row.
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the calculate term.
        /// </summary>
        /// <value>The calculate term.</value>
        public int CalculateTerm
        {
            // Periods per year: 1, 2, 4, 12, 26 or 52 are the values the branching methods
            // recognise.
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the monthly payment.
        /// </summary>
        /// <value>The monthly payment.</value>
        public decimal MonthlyPayment
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the amortization table.
        /// </summary>
        /// <value>The amortization table.</value>
        public FinancialAmortizationDataList AmortizationTable
        {
            // Rows are rebuilt by CalculateAmortizationTable, CDCalculator and
            // CalculateFinancialCalculatorTable, each of which clears the table first;
            // UpdateAdditionalPayment and ReCalculatorAmortizationTable only edit existing rows.
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the additon payment list.
        /// </summary>
        /// <value>The additon payment list.</value>
        public AdditionalPayments AdditonalPaymentList
        {
            // Extra payments kept between calculations; UpdateEachAdditionalPayment replays them
            // onto a freshly built table, and CalculateMonthlyPayment may clear them.
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the sale tax.
        /// </summary>
        /// <value>The sale tax.</value>
        public decimal SaleTax
        {
            // A percentage; UpdateLoanAmount multiplies by SaleTax / 100.
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the apply rebate.
        /// </summary>
        /// <value>The apply rebate.</value>
        public ApplyRebate ApplyRebate
        {
            get;
            set;
        }
        /// <summary>
        /// Gets or sets the rebate.
        /// </summary>
        /// <value>The rebate.</value>
        public decimal Rebate
        {
            // In the loan section it is an amount subtracted from the price; in CalculateValue it
            // is the future value passed to and written back from the VB financial functions.
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the down payment options.
        /// </summary>
        /// <value>The down payment options.</value>
        public DownPaymentOption DownPaymentOptions
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the property tax.
        /// </summary>
        /// <value>The property tax.</value>
        public decimal PropertyTax
        {
            // Treated as a yearly amount by GetTotalMonthlyEstimate, which divides it by 12; the
            // same holds for HomeInsurance and OtherDeducations.
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the home insurance.
        /// </summary>
        /// <value>The home insurance.</value>
        public decimal HomeInsurance
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the other deducations.
        /// </summary>
        /// <value>The other deducations.</value>
        public decimal OtherDeducations
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the monthly income list.
        /// </summary>
        /// <value>The monthly income list.</value>
        public NewHomeBudgetList MonthlyIncomeList
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the monthly expense list.
        /// </summary>
        /// <value>The monthly expense list.</value>
        public NewHomeBudgetList MonthlyExpenseList
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the type of the finding value.
        /// </summary>
        /// <value>The type of the finding value.</value>
        public FindingVulueOption FindingValueType
        {
            // Selects which of PV, Pmt, FV, Rate or NPer CalculateValue solves for; a value
            // matching none of its branches makes it return 0 and change nothing.
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the type of the Annuity calculate.
        /// </summary>
        /// <value>The type of the Annuity calculate.</value>
        public AnnuityOption AnnuityCalculateType
        {
            get;
            set;
        }

        /// <summary>
        /// Gets the total monthly estimate.
        /// </summary>
        /// <returns></returns>
        public decimal GetTotalMonthlyEstimate()
        {
            // Adds one twelfth of each yearly cost to the payment. Example: payment 1000,
            // PropertyTax 2400, HomeInsurance 1200 and OtherDeducations 0 give 1000 + 200 + 100 =
            // 1300. The divisor is 12 whatever CalculateTerm is.
            return MonthlyPayment + (PropertyTax / 12) + (HomeInsurance / 12) + (OtherDeducations / 12);
        }
        
        #region "Loan"
        /// <summary>
        /// Updates the term in year.
        /// </summary>
        /// <param name="options">The options.</param>
        public void UpdateTermInYear(CalculatorCompoundOption options)
        {
            // The result is fractional, for example 30 monthly periods give 2.5 years. An
            // unlisted option leaves TermInYear unchanged.
            if (options == CalculatorCompoundOption.Weekly)
            {
                // Decimal division keeps the fraction, for example 78 weekly periods give 1.5
                // years. CalculateTerm is not changed by this method, unlike UpdateTerm.
                this.TermInYear = this.Term / 52;
            }
            else if (options == CalculatorCompoundOption.BiWeekly)
            {
                this.TermInYear = this.Term / 26;
            }
            else if (options == CalculatorCompoundOption.Monthly)
            {
                this.TermInYear = this.Term / 12;
            }
            else if (options == CalculatorCompoundOption.Quarterly)
            {
                this.TermInYear = this.Term / 4;
            }
            else if (options == CalculatorCompoundOption.SemiAnnually)
            {
                this.TermInYear = this.Term / 2;
            }
            else if (options == CalculatorCompoundOption.Annually)
            {
                this.TermInYear = this.Term / 1;
            }
        }

        /// <summary>
        /// Updates the term.
        /// </summary>
        /// <param name="options">The options.</param>
        public void UpdateTerm(CalculatorCompoundOption options)
        {
            // Converts years to a whole number of periods. Convert.ToInt32 on a decimal rounds to
            // the nearest integer with ties to even, so 0.875 years monthly gives 10.5 and becomes
            // 10, while 2.5 years weekly gives exactly 130.
            decimal termInYear = this.TermInYear;

            if (options == CalculatorCompoundOption.Weekly)
            {
                this.Term = Convert.ToInt32(termInYear * 52);
            }
            else if (options == CalculatorCompoundOption.BiWeekly)
            {
                this.Term = Convert.ToInt32(termInYear * 26);
            }
            else if (options == CalculatorCompoundOption.Monthly)
            {
                this.Term = Convert.ToInt32(termInYear * 12);
            }
            else if (options == CalculatorCompoundOption.Quarterly)
            {
                this.Term = Convert.ToInt32(termInYear * 4);
            }
            else if (options == CalculatorCompoundOption.SemiAnnually)
            {
                this.Term = Convert.ToInt32(termInYear * 2);
            }
            else if (options == CalculatorCompoundOption.Annually)
            {
                this.Term = Convert.ToInt32(termInYear * 1);
            }

            // Keeps CalculateTerm in step with the period count just chosen, so the rate per
            // period and due-date step used later match Term. An unlisted option changes neither
            // Term nor CalculateTerm.
            UpdateCalculateTerm(options);
        }

        /// <summary>
        /// Updates the calculate term.
        /// </summary>
        /// <param name="options">The options.</param>
        public void UpdateCalculateTerm(CalculatorCompoundOption options)
        {
            if (options == CalculatorCompoundOption.Weekly)
            {
                this.CalculateTerm = 52;
            }
            else if (options == CalculatorCompoundOption.BiWeekly)
            {
                this.CalculateTerm = 26;
            }
            else if (options == CalculatorCompoundOption.Monthly)
            {
                this.CalculateTerm = 12;
            }
            else if (options == CalculatorCompoundOption.Quarterly)
            {
                this.CalculateTerm = 4;
            }
            else if (options == CalculatorCompoundOption.SemiAnnually)
            {
                this.CalculateTerm = 2;
            }
            else if (options == CalculatorCompoundOption.Annually)
            {
                this.CalculateTerm = 1;
            }
        }

        /// <summary>
        /// Updates the term comobox.
        /// </summary>
        /// <returns></returns>
        public int UpdateTermComobox()
        {
            // Maps periods per year to a list index in the order weekly, bi-weekly, monthly,
            // quarterly, semi-annually, annually (0 to 5). Any other CalculateTerm falls back to
            // index 2, the monthly position.
            if (this.CalculateTerm == 52)
            {
                return 0;
            }
            else if (this.CalculateTerm == 26)
            {
                return 1;
            }
            else if (this.CalculateTerm == 12)
            {
                return 2;
            }
            else if (this.CalculateTerm == 4)
            {
                return 3;
            }
            else if (this.CalculateTerm == 2)
            {
                return 4;
            }
            else if (this.CalculateTerm == 1)
            {
                return 5;
            }

            return 2;
        }

        /// <summary>
        /// Updates the loan amount.
        /// </summary>
        public void UpdateLoanAmount()
        {
            // Two switches select the formula: whether the rebate is taken off before tax is
            // added, and whether Downpayment is an amount or a percent of PurchasePrice.
            decimal totalDowPayment;
            decimal currentLoanAmount;
            decimal totalLoanAmount;

            if (this.ApplyRebate == CommonLibrary.ApplyRebate.ApplyBeforeSaleTax)
            {
                if (DownPaymentOptions == DownPaymentOption.Amount)
                {
                    // Rebate before tax: tax is charged on the reduced price. Example: price
                    // 20000, rebate 1000, tax 5 gives 19000 + 950 = 19950, less a 2000 down
                    // payment leaves 17950.
                    currentLoanAmount = (this.PurchasePrice - this.Rebate);

                    totalLoanAmount = (currentLoanAmount * (this.SaleTax / 100)) + currentLoanAmount;

                    totalLoanAmount = totalLoanAmount - this.Downpayment;

                    this.LoanAmount = totalLoanAmount;

                }
                else
                {
                    // Percent form: the down payment is a share of the pre-tax, pre-rebate
                    // PurchasePrice, so Downpayment 10 on a 20000 price removes 2000.
                    totalDowPayment = (PurchasePrice * (Downpayment / 100));

                    currentLoanAmount = (this.PurchasePrice - this.Rebate);

                    totalLoanAmount = (currentLoanAmount * (this.SaleTax / 100)) + currentLoanAmount;

                    totalLoanAmount = totalLoanAmount - totalDowPayment;

                    this.LoanAmount = totalLoanAmount;

                }
            }
            else
            {
                if (DownPaymentOptions == DownPaymentOption.Amount)
                {
                    // Rebate after tax: tax is charged on the full price and the rebate is
                    // subtracted afterwards. With the same numbers, 20000 + 1000 - 1000 - 2000
                    // leaves 18000.
                    totalLoanAmount = (this.PurchasePrice * (this.SaleTax / 100)) + this.PurchasePrice - this.Rebate - this.Downpayment;

                    this.LoanAmount = totalLoanAmount;
                }
                else
                {
                    totalDowPayment = PurchasePrice * (Downpayment / 100);

                    totalLoanAmount = (this.PurchasePrice * (this.SaleTax / 100)) + this.PurchasePrice - this.Rebate - totalDowPayment;

                    this.LoanAmount = totalLoanAmount;
                }
            }
        }

        /// <summary>
        /// Calculates the monthly payment.
        /// </summary>
        public bool CalculateMonthlyPayment()
        {
            bool result = true;

            // A zero or negative Term sets the payment to 0 and still returns true; only an
            // exception inside the try returns false, leaving MonthlyPayment at its previous
            // value.
            if (Term > 0)
            {
                try
                {
                    double dFV = 0;
                    // Rate per period is the yearly percent divided by 100 and by CalculateTerm; a
                    // CalculateTerm of 0 throws here, which the catch turns into a false result.
                    double dInterestRate = Convert.ToDouble(InterestRate / 100 / CalculateTerm);
                    double dTerm = Convert.ToDouble(Term);
                    // The loan is passed as a negative present value so Pmt returns a positive
                    // payment. Example: 12000 at 12 percent with CalculateTerm 12 and Term 12 uses
                    // rate 0.01 and gives about 1066.19 per period, due at the end of each period.
                    double dLoanAmount = Convert.ToDouble(LoanAmount) * -1;
                    MonthlyPayment = Convert.ToDecimal(Microsoft.VisualBasic.Financial.Pmt(dInterestRate, dTerm, dLoanAmount, dFV, Microsoft.VisualBasic.DueDate.EndOfPeriod));

                    // Extra payments survive the first successful calculation on an instance and
                    // are cleared on every later one, since the flag is set to true right after
                    // this check.
                    if (ClearAdditionalInformation)
                    {
                        ApplyAll = false;
                        AdditonalPaymentList.Clear();
                    }
                    
                    ClearAdditionalInformation = true;
                }
                catch
                {
                    result = false;
                }
            }
            else
            {
                MonthlyPayment = 0;
            }

            return result;
        }

        /// <summary>
        /// Calculates the amortization table.
        /// </summary>
        public void CalculateAmortizationTable()
        {
            decimal openingBalance = LoanAmount;
            decimal interest = 0;
            decimal additionalPayment = 0;
            decimal closingBalance = 0;
            decimal principal = 0;
            DateTime date = Date;
            // Rate per period comes from CalculateRate, which returns 0 for an unrecognised
            // CalculateTerm.
            decimal rate = CalculateRate();

            // The previous rows are dropped, so any extra payments stored on them are gone;
            // UpdateEachAdditionalPayment can reapply those kept in AdditonalPaymentList.
            AmortizationTable.Clear();

            for (int i = 1; i <= Term; i++)
            {
                // additionalPayment stays 0 in this method; extra payments are applied by
                // ReCalculatorAmortizationTable.
                interest = openingBalance * rate;

                // The fixed payment is split: interest on the opening balance first, the rest to
                // principal. Example: 12000 at a 0.01 rate and a 1066.19 payment gives 120
                // interest, 946.19 principal and a 11053.81 closing balance.
                principal = MonthlyPayment - interest;

                closingBalance = openingBalance - principal - additionalPayment;

                // Each row's date is one period after the previous one, starting one period after
                // Date.
                date = UpdateAmortizationTableDate(date);

                FinancialAmortizationData data = new FinancialAmortizationData(i, date, openingBalance, principal, interest, MonthlyPayment, additionalPayment, closingBalance);

                AmortizationTable.Add(data);

                // Values are not rounded, and the payment comes from a double, so the last closing
                // balance can differ slightly from zero.
                openingBalance = closingBalance;
            }
        }

        /// <summary>
        /// Updates the amortization table date.
        /// </summary>
        /// <param name="dt">The dt.</param>
        /// <returns></returns>
        private DateTime UpdateAmortizationTableDate(DateTime dt)
        {
            // The step is chosen from CalculateTerm: a year, six months, three months, one month,
            // 14 days or 7 days. An unrecognised value returns the date unchanged, so every row
            // would share the start date.
            DateTime date = dt;

            if (this.CalculateTerm == 1)
            {
                date = date.AddYears(1);
            }
            else if (this.CalculateTerm == 2)
            {
                date = date.AddMonths(6);
            }
            else if (this.CalculateTerm == 4)
            {
                date = date.AddMonths(3);
            }
            else if (this.CalculateTerm == 12)
            {
                date = date.AddMonths(1);
            }
            else if (this.CalculateTerm == 26)
            {
                date = date.AddDays(14);
            }
            else if (this.CalculateTerm == 52)
            {
                date = date.AddDays(7);
            }

            return date;
        }

        /// <summary>
        /// Gets the total interest paid.
        /// </summary>
        /// <returns></returns>
        public decimal GetTotalInterestPaid()
        {
            // Sums interest over the current rows, skipping zero and negative values, so it
            // reflects the last table built or recalculated.
            decimal result = 0;

            foreach (FinancialAmortizationData data in AmortizationTable)
            {
                if (data.Interest > 0)
                    result = result + data.Interest;
            }

            return result;
        }

        /// <summary>
        /// Gets the total amount paid.
        /// </summary>
        /// <returns></returns>
        public decimal GetTotalAmountPaid()
        {
            // Adds the interest total to the original principal; additional payments are not added
            // separately.
            return LoanAmount + GetTotalInterestPaid();
        }

        /// <summary>
        /// Updates the additional payment.
        /// </summary>
        /// <param name="dAdditionalPayment">The d additional payment.</param>
        /// <param name="dtPayment">The dt payment.</param>
        /// <param name="bAddAdditonalPayment">if set to <c>true</c> [b add additonal payment].</param>
        public void UpdateAdditionalPayment(decimal dAdditionalPayment, DateTime dtPayment, bool bAddAdditonalPayment, bool userResetCurrecy)
        {
            // term is the 1-based number of the row being visited, so AmortizationTable[term] is
            // the next row. Each extra payment lands on one row: a date before the first due date
            // goes to row 1, a date equal to a due date goes to that row, and a date between two
            // due dates goes to the later one.
            int term = 0;
            bool replaceAmount = true;

            foreach (FinancialAmortizationData data in AmortizationTable)
            {
                term = term + 1;

                // The list is cleared and refilled on every row, so after the loop it holds a
                // single entry dated to the last row's due date, while every row carries the
                // amount.
                if (ApplyAll)
                {
                    data.AdditionalPayment = dAdditionalPayment;
                    AdditonalPaymentList.Clear();
                    AdditionalPayment additionalPayment = new AdditionalPayment(data.DueDate, dAdditionalPayment);
                    AdditonalPaymentList.Add(additionalPayment);
                }
                else
                {
                    // Only row 1 can reach this branch with effect: for later rows, an earlier
                    // row's greater-than branch has already handled dates before this due date and
                    // left the loop.
                    if (dtPayment.Date.CompareTo(data.DueDate.Date) < 0)
                    {
                        if (term == 1)
                        {
                            if (data.AdditionalPayment > 0)
                            {
                                // When the row already has a positive extra payment, the user is
                                // asked before replacing it unless userResetCurrecy is true;
                                // answering No leaves the row as it was.
                                replaceAmount = userResetCurrecy ? true : AlertAdditionaPaymentMessage();

                                if (replaceAmount)
                                {
                                    data.AdditionalPayment = dAdditionalPayment;

                                    // The list entry is keyed by the row's due date, not by the
                                    // date passed in, so a payment entered between two dates is
                                    // stored under the later due date.
                                    if (bAddAdditonalPayment)
                                        AdditonalPaymentList.UpdateAmount(data.DueDate, data.AdditionalPayment);
                                }
                            }
                            else
                            {
                                data.AdditionalPayment = dAdditionalPayment;

                                if (bAddAdditonalPayment)
                                    AdditonalPaymentList.UpdateAmount(data.DueDate, dAdditionalPayment);
                            }

                            break;
                        }
                    }
                    else if (dtPayment.Date.CompareTo(data.DueDate.Date) == 0)
                    {
                        if (data.AdditionalPayment > 0)
                        {
                            replaceAmount = userResetCurrecy ? true : AlertAdditionaPaymentMessage();

                            if (replaceAmount)
                            {
                                data.AdditionalPayment = dAdditionalPayment;

                                if (bAddAdditonalPayment)
                                    AdditonalPaymentList.UpdateAmount(data.DueDate, data.AdditionalPayment);
                            }
                        }
                        else
                        {
                            data.AdditionalPayment = dAdditionalPayment;

                            if (bAddAdditonalPayment)
                                AdditonalPaymentList.UpdateAmount(data.DueDate, dAdditionalPayment);
                        }

                        break;
                    }
                    else if (dtPayment.Date.CompareTo(data.DueDate.Date) > 0)
                    {
                        // Handles a date after this row's due date but before the next row's; a
                        // date after the last due date matches no row and changes nothing before
                        // the recalculation.
                        if (term < AmortizationTable.Count && dtPayment.Date.CompareTo(AmortizationTable[term].DueDate.Date) < 0)
                        {
                            if (AmortizationTable[term].AdditionalPayment > 0)
                            {

                                replaceAmount = userResetCurrecy ? true : AlertAdditionaPaymentMessage();

                                if (replaceAmount)
                                {
                                    AmortizationTable[term].AdditionalPayment = dAdditionalPayment;

                                    if (bAddAdditonalPayment)
                                        AdditonalPaymentList.UpdateAmount(AmortizationTable[term].DueDate, dAdditionalPayment);
                                }
                            }
                            else
                            {
                                AmortizationTable[term].AdditionalPayment = dAdditionalPayment;

                                if (bAddAdditonalPayment)
                                    AdditonalPaymentList.UpdateAmount(AmortizationTable[term].DueDate, dAdditionalPayment);
                            }

                            break;
                        }
                    }
                }
            }

            // Runs whether or not a row changed, and rebuilds every row's figures from LoanAmount
            // with the extra payments now on the rows.
            ReCalculatorAmortizationTable();
        }

        /// <summary>
        /// Updates the each additional payment.
        /// </summary>
        /// <param name="userResetCurrency">if set to <c>true</c> existing payments are replaced without asking.</param>
        public void UpdateEachAdditionalPayment(bool userResetCurrency)
        {
            // Replays the stored payments onto the current table, usually just after
            // CalculateAmortizationTable. Passing false for the add flag keeps UpdateAmount from
            // editing the list this loop is reading; each call also recalculates the whole table,
            // once per stored payment.
            for (int i = 0; i < AdditonalPaymentList.Count; i++)
            {
                this.UpdateAdditionalPayment(AdditonalPaymentList[i].Amount, AdditonalPaymentList[i].PaymentDate, false, userResetCurrency);
            }
        }

        /// <summary>
        /// Calculates the rate.
        /// </summary>
        /// <returns></returns>
        private decimal CalculateRate()
        {
            // Yearly percent converted to a fraction and split over the periods in a year, for
            // example 6 with CalculateTerm 12 gives 0.005. Any other CalculateTerm returns 0.
            decimal result = 0;

            if (this.CalculateTerm == 1)
            {
                result = InterestRate / 100;
            }
            else if (this.CalculateTerm == 2)
            {
                result = InterestRate / 100 / 2;
            }
            else if (this.CalculateTerm == 4)
            {
                result = InterestRate / 100 / 4;
            }
            else if (this.CalculateTerm == 12)
            {
                result = InterestRate / 100 / 12;
            }
            else if (this.CalculateTerm == 26)
            {
                result = InterestRate / 100 / 26;
            }
            else if (this.CalculateTerm == 52)
            {
                result = InterestRate / 100 / 52;
            }

            return result;
        }

        /// <summary>
        /// Recalculators the amortization table.
        /// </summary>
        public void ReCalculatorAmortizationTable()
        {
            // Walks the existing rows in order, carrying the closing balance of one row into the
            // opening Amount of the next; DueDate, Term and any AdditionalPayment set on each row
            // are kept as inputs.
            decimal Balance = this.LoanAmount;
            decimal rate = this.CalculateRate();

            foreach (FinancialAmortizationData data in AmortizationTable)
            {
                data.Amount = Balance;

                // A row opening below the regular payment is the last one: it pays the remaining
                // amount plus its interest, drops its extra payment and closes at 0, so every
                // later row opens at 0.
                if (data.Amount < MonthlyPayment)
                {
                    data.Principal = data.Amount;

                    data.Interest = data.Amount * rate;

                    data.Payment = data.Principal + data.Interest;

                    data.AdditionalPayment = 0;
                    data.Balance = 0;
                    Balance = 0;
                }
                else
                {
                    data.Payment = MonthlyPayment;

                    data.Interest = rate * data.Amount;

                    data.Principal = data.Payment - data.Interest;

                    // Caps the extra payment so the balance never goes below zero. The new value
                    // equals Amount - Principal, which makes Balance exactly 0. Example: Amount
                    // 1500, payment 1066.19, interest 15, extra 1000 gives a cap of 448.81 and a
                    // balance of 0.
                    if (data.Amount - data.Payment < data.AdditionalPayment)
                    {
                        data.AdditionalPayment = data.Amount - data.Payment + data.Interest;
                    }

                    data.Balance = data.Amount - data.Principal - data.AdditionalPayment;

                    Balance = data.Balance;
                }

                // Interest is negative only when the opening amount is negative; such a row is
                // blanked to zeros.
                if (data.Interest < 0)
                {
                    data.Amount = 0;
                    data.Interest = 0;
                    data.Payment = 0;
                    data.Principal = 0;
                    data.AdditionalPayment = 0;
                    data.Balance = 0;
                }
            }
        }

        /// <summary>
        /// Gets the year remainning.
        /// </summary>
        /// <returns></returns>
        public string GetYearRemainning()
        {
            decimal remainingTerms = 0;
            decimal month = 0;
            decimal year = 0;
            string strMonth = "month";
            string strYear = "year";

            // remainingTerms becomes the number of the last row still carrying a positive opening
            // amount. The scan stops at the first paid-off row.
            foreach (FinancialAmortizationData data in AmortizationTable)
            {
                if (data.Amount > 0)
                {
                    remainingTerms = data.Term;
                }
                else
                {
                    break;
                }
            }

            // Splits the period count into whole years and leftover months. Examples: monthly 30
            // gives 2 and 6; semi-annual 5 gives 2 and (5 - 4) * 6 = 6; bi-weekly 30 gives 1 and
            // (30 - 26) / 2 = 2, which can be fractional, such as 0.5 for 27.
            if (this.CalculateTerm == 1)
            {
                year = Math.Floor(remainingTerms / 1);

                month = remainingTerms - (year * 1);
            }
            else if (this.CalculateTerm == 2)
            {
                year = Math.Floor(remainingTerms / 2);

                month = (remainingTerms - (year * 2)) * 6;
            }
            else if (this.CalculateTerm == 4)
            {
                year = Math.Floor(remainingTerms / 4);

                month = (remainingTerms - (year * 4)) * 3;
            }
            else if (this.CalculateTerm == 12)
            {
                year = Math.Floor(remainingTerms / 12);

                month = remainingTerms - (year * 12);
            }
            else if (this.CalculateTerm == 26)
            {
                year = Math.Floor(remainingTerms / 26);

                month = (remainingTerms - (year * 26)) / 2;
            }

            // Plural forms are used only above 1, so 0 or 1 keep the singular words, for example
            // "0 year and 6 months". The numbers are formatted with the current culture.
            if (year > 1)
            {
                strYear = "years";
            }

            if (month > 1)
            {
                strMonth = "months";
            }

            return year + " " + strYear + " and " + month + " " + strMonth;
        }

        /// <summary>
        /// Alerts the additiona payment message.
        /// </summary>
        /// <returns></returns>
        private bool AlertAdditionaPaymentMessage()
        {
            // The message text is chosen from CalculateTerm; the dialog is modal and blocks until
            // answered. Only the Yes button returns true.
            System.Windows.Forms.DialogResult answer;
            string strMessage = string.Empty;

            if (this.CalculateTerm == 1)
            {
                strMessage = "A payment has been made for this year, are you sure, you want to change the amount?";
            }
            else if (this.CalculateTerm == 2)
            {
                strMessage = "A payment has been made for this semi-annual, are you sure, you want to change the amount?";
            }
            else if (this.CalculateTerm == 4)
            {
                strMessage = "A payment has been made for this quarter, are you sure, you want to change the amount?";
            }
            else if (this.CalculateTerm == 12)
            {
                strMessage = "A payment has been made for this month, are you sure, you want to change the amount?";
            }
            else if (this.CalculateTerm == 26)
            {
                strMessage = "A payment has been made for this bi-Week, are you sure, you want to change the amount?";
            }

            answer = System.Windows.Forms.MessageBox.Show(strMessage, "Additional Amount", System.Windows.Forms.MessageBoxButtons.YesNo, System.Windows.Forms.MessageBoxIcon.Question);

            if (answer == System.Windows.Forms.DialogResult.Yes)
            {
                return true;
            }
            else
            {
                return false;
            }
        }
        #endregion

        #region "CD Calculator"

        /// <summary>
        /// CDs the calculator.
        /// </summary>
        public void CDCalculator()
        {
            // Builds a growth table with no payments: each period adds interest on the running
            // balance. Example: 1000 at 12 percent with CalculateTerm 12 gives rate 0.01, then
            // balances 1010 and 1020.10 for the first two rows.
            try
            {
                this.AmortizationTable.Clear();
                decimal interest = 0;
                decimal balance = 0;
                decimal loanAmount = LoanAmount;
                DateTime dt = Date;
                // Unlike CalculateRate, this divides by CalculateTerm directly, so 0 throws and is
                // reported by the catch below.
                decimal rate = InterestRate / CalculateTerm / 100;

                for (int i = 1; i <= Term; i++)
                {
                    interest = loanAmount * rate;
                    balance = loanAmount + interest;

                    dt = UpdateAmortizationTableDate(dt);
                    FinancialAmortizationData data = new FinancialAmortizationData();
                    data.DueDate = dt;
                    data.Amount = loanAmount;
                    data.Interest = interest;
                    data.Balance = balance;
                    data.Term = i;
                    this.AmortizationTable.Add(data);
                    loanAmount = balance;
                }
            }
            catch
            {
                // Any exception, such as a decimal overflow after many periods, shows this message
                // and leaves the table holding the rows added before the failure.
                System.Windows.Forms.MessageBox.Show("The value was too large to calcuate, please change your amount or the interest rate.", "Amount", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
            }
        }

        #endregion

        #region "Financial Calculator"
        /// <summary>
        /// Calculates the finding value.
        /// </summary>
        public decimal CalculateFindingValue()
        {
            decimal Value = 0;

            // AnnuityEnd means payments fall at the end of each period; any other value is treated
            // as payments at the beginning.
            if (this.AnnuityCalculateType == AnnuityOption.AnnuityEnd)
            {
                Value = CalculateValue(Microsoft.VisualBasic.DueDate.EndOfPeriod);
            }
            else
            {
                Value = CalculateValue(Microsoft.VisualBasic.DueDate.BegOfPeriod);

            }

            return Value;
        }

        private decimal CalculateValue(Microsoft.VisualBasic.DueDate Period)
        {
            decimal Value = 0;

            // Maps the fields to the VB time-value-of-money arguments: InterestRate / 100 is the
            // rate for one period, Term the period count, Downpayment the payment, Rebate the
            // future value and LoanAmount the present value. Amounts paid out and received must
            // have opposite signs for the solvers to find an answer.
            double dRate = Convert.ToDouble(InterestRate / 100);

            double dNPer = Convert.ToDouble(Term);
            double dPmt = Convert.ToDouble(Downpayment);
            double dFV = Convert.ToDouble(Rebate);
            double dPV = Convert.ToDouble(LoanAmount);

            //
            // Present Value
            //
            if (FindingValueType == FindingVulueOption.FindingPresentValue)
            {
                // The solved present value is written back into LoanAmount, and the other branches
                // likewise write their answer into the field they solve for. The PV and FV
                // branches have no catch, so their exceptions reach the caller.
                Value = Convert.ToDecimal(Microsoft.VisualBasic.Financial.PV(dRate, dNPer, dPmt, dFV, Period));

                this.LoanAmount = Value;
            }

            //
            // Payment
            // If PV and FV are zero. dPmt is not allowable zero.
            //
            if (FindingValueType == FindingVulueOption.FindingPaymentValue)
            {

                try
                {
                    Value = Convert.ToDecimal(Microsoft.VisualBasic.Financial.Pmt(dRate, dNPer, dPV, dFV, Period));

                    this.Downpayment = Value;
                }
                catch
                {
                    System.Windows.Forms.MessageBox.Show(DisplayMessage.YouAreMissingSomeData, "Error", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
                }
            }

            // FV
            if (FindingValueType == FindingVulueOption.FindingFutureValue)
            {
                // Example: rate 5, Term 10, Downpayment 0 and LoanAmount -1000 give a future value
                // of about 1628.89, stored in Rebate.
                Value = Convert.ToDecimal(Microsoft.VisualBasic.Financial.FV(dRate, dNPer, dPmt, dPV, Period));

                this.Rebate = Value;
            }

            //
            // Rate
            //
            if (FindingValueType == FindingVulueOption.FindingRate)
            {
                try
                {

                    // Rate starts its iterative search from a guess of 0.1 and returns a fraction
                    // per period; multiplying by 100 stores it as a percent, the same form as the
                    // other rate inputs.
                    Value = Convert.ToDecimal(Microsoft.VisualBasic.Financial.Rate(dNPer, dPmt, dPV, dFV, Period, 0.1) * 100);

                    this.InterestRate = Value;
                }
                catch
                {
                    // A failed search is explained by checking the inputs in order: a positive
                    // future value first, then a positive payment, otherwise a general message.
                    // InterestRate keeps its old value.
                    if (dFV > 0)
                    {
                        System.Windows.Forms.MessageBox.Show("You have entered an incorrect number(Change Future Value As Negative).", "Error 5", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
                    }
                    else if (dPmt > 0)
                    {
                        System.Windows.Forms.MessageBox.Show("You have entered an incorrect number, if your payment is not negative, change to an negative number.", "Error 5", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
                    }
                    else
                    {
                        System.Windows.Forms.MessageBox.Show("You have entered an incorrect data.", "Error 5", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
                    }
                }
            }

            //
            // NPER
            //
            if (FindingValueType == FindingVulueOption.FindingNumber)
            {
                try
                {
                    // The period count can be fractional and is stored in Term as is;
                    // CalculateFinancialCalculatorTable then adds a separate row for the fraction.
                    Value = Convert.ToDecimal(Microsoft.VisualBasic.Financial.NPer(dRate, dPmt, dPV, dFV, Period));

                    this.Term = Value;
                }
                catch
                {
                    if (dFV > 0)
                    {
                        System.Windows.Forms.MessageBox.Show("You have entered an incorrect number(Change Future Value As Negative).", "Error 5", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
                    }
                    else
                    {
                        System.Windows.Forms.MessageBox.Show("You have entered an incorrect number.", "Error 5", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
                    }
                }
            }

            return Value;
        }

        /// <summary>
        /// Calculates the financial calculator table.
        /// </summary>
        public void CalculateFinancialCalculatorTable()
        {
            int term = 1;
            decimal interest = 0;
            decimal balance = LoanAmount;
            // Whole rows come from the absolute value of Term, rounded down: 3.5 and -3.5 both
            // give 3 rows.
            double rowCount = Math.Floor(Convert.ToDouble(Term));

            if (rowCount < 0)
            {
                rowCount = Math.Floor(Convert.ToDouble(Term) * -1);
            }

            DateTime dt = Date;
            this.AmortizationTable.Clear();

            for (int i = 1; i <= rowCount; i++)
            {
                dt = this.UpdateAmortizationTableDate(dt);

                // Interest for each row is the running balance times InterestRate / 100 per
                // period; in the beginning-of-period mode, row 1 earns none.
                if ((this.AnnuityCalculateType == AnnuityOption.AnnuityBGN && i != 1) || this.AnnuityCalculateType == AnnuityOption.AnnuityEnd)
                {
                    interest = balance * InterestRate / 100;
                }
                else
                {
                    interest = 0;
                }

                FinancialAmortizationData data = new FinancialAmortizationData();
                data.Term = i;
                data.DueDate = dt;
                // Principal here is the period's payment plus its interest, and the balance grows
                // by that amount. Example: LoanAmount 1000, rate 10, Downpayment 0, end mode: row
                // 1 has interest 100 and balance 1100, row 2 has 110 and 1210. Interest is stored
                // with its sign flipped.
                data.Principal = Downpayment + interest;
                data.Interest = interest * (-1);
                data.Balance = balance + data.Principal;

                this.AmortizationTable.Add(data);

                balance = data.Balance;

                term = i;
            }

            // A positive Term with a fraction gets one more row for the part period; it reuses the
            // last row's term number and due date. For a Term below 1, such as 0.5, no whole rows
            // exist and this row gets term 1 and the start Date.
            if (Term > 0)
            {
                if (Term % 1 != 0)
                {
                    // Simplifies to Rebate + balance, the gap between the target future value
                    // (Rebate) and the running balance. Example: balance 1150 and Rebate -1200
                    // give -50.
                    interest = ((Rebate * -1) - balance) * -1;

                    FinancialAmortizationData data = new FinancialAmortizationData();
                    data.Principal = Downpayment + (interest * -1);
                    data.Interest = interest;
                    data.Balance = balance + (data.Principal * -1);
                    data.Term = term;
                    data.DueDate = dt;

                    this.AmortizationTable.Add(data);
                }
            }
        }
        #endregion
    }
}

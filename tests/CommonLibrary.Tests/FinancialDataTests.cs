/*
 * Exercises FinancialData's loan, certificate-of-deposit and annuity calculators, its
 * extra-payment list, record serialization and budget lists, by asserting figures that can be
 * checked by hand. The loan tests build state in one call order: set the amounts, UpdateTerm to
 * turn years into periods, CalculateMonthlyPayment, then CalculateAmortizationTable. Extra-payment
 * tests start from the Loan helper's finished twelve-row schedule. They change it through
 * UpdateAdditionalPayment or the AdditonalPaymentList and check both the table rows and the stored
 * list entries. Round trips and property comparisons go through the Same helper.
 */
using System;
using System.Linq;
using Xunit;

namespace CommonLibrary.Tests
{
    public class FinancialDataTests
    {
        /// <summary>
        /// Fixed start date, so every due date asserted below is exact; the first due date falls
        /// one month after it.
        /// </summary>
        static readonly DateTime Start = new DateTime(2026, 1, 15);

        /// <summary>10000 at 6% over 12 monthly payments, due from 15 Feb 2026.</summary>
        static FinancialData Loan()
        {
            // Uses the same call order as LoanPaymentScheduleAndTotals, so the helper's table is
            // the 0.5%-per-month schedule that test checks row by row.
            var loan = new FinancialData { Date = Start, LoanAmount = 10000, InterestRate = 6, TermInYear = 1 };
            loan.UpdateTerm(CalculatorCompoundOption.Monthly);
            loan.CalculateMonthlyPayment();
            loan.CalculateAmortizationTable();
            return loan;
        }

        /// <summary>
        /// The expected loans fit a 5% tax applied either after or before the 1000 rebate: after
        /// gives 20000 × 1.05 − 1000 − 2000 = 18000, and before gives (20000 − 1000) × 1.05 − 2000
        /// = 17950. The Percent rows expect the same results because 10% of the 20000 price is the
        /// same 2000 as the Amount rows.
        /// </summary>
        [Theory]
        [InlineData(ApplyRebate.ApplyAfterSaleTax, DownPaymentOption.Amount, 2000, 18000)]
        [InlineData(ApplyRebate.ApplyAfterSaleTax, DownPaymentOption.Percent, 10, 18000)]
        [InlineData(ApplyRebate.ApplyBeforeSaleTax, DownPaymentOption.Amount, 2000, 17950)]
        [InlineData(ApplyRebate.ApplyBeforeSaleTax, DownPaymentOption.Percent, 10, 17950)]
        public void LoanAmountFollowsRebateAndDownPaymentModes(ApplyRebate rebateMode, DownPaymentOption downPaymentMode, int downpayment, int expected)
        {
            var loan = new FinancialData { PurchasePrice = 20000, Rebate = 1000, SaleTax = 5, Downpayment = downpayment, ApplyRebate = rebateMode, DownPaymentOptions = downPaymentMode };
            loan.UpdateLoanAmount();
            Assert.Equal(expected, loan.LoanAmount);
        }

        [Fact]
        public void LoanPaymentScheduleAndTotals()
        {
            // A price of 10500 less a 500 down payment with no tax gives the 10000 loan asserted
            // below.
            var loan = new FinancialData { Date = Start, PurchasePrice = 10500, Downpayment = 500, SaleTax = 0, InterestRate = 6, TermInYear = 1 };
            loan.UpdateLoanAmount();
            loan.UpdateTerm(CalculatorCompoundOption.Monthly);
            Assert.True(loan.CalculateMonthlyPayment());
            loan.CalculateAmortizationTable();

            Assert.Equal(10000, loan.LoanAmount);
            // 6% a year over 12 periods is 0.5% a month, and the level payment that clears 10000
            // in 12 such months rounds to 860.66.
            Assert.Equal(860.66m, Math.Round(loan.MonthlyPayment, 2));
            Assert.Equal(12, loan.AmortizationTable.Count);
            var first = loan.AmortizationTable[0];
            Assert.Equal(new DateTime(2026, 2, 15), first.DueDate);
            Assert.Equal(10000, first.Amount);
            // First month's interest is 10000 × 0.005 = 50.
            Assert.Equal(50, first.Interest);
            // The balance falls by the principal share of the payment: 10000 − (860.66 − 50) =
            // 9189.34.
            Assert.Equal(9189.34m, Math.Round(first.Balance, 2));
            // The twelfth due date lands a full year after Start because the first one is a month
            // after it.
            Assert.Equal(new DateTime(2027, 1, 15), loan.AmortizationTable[11].DueDate);
            Assert.Equal(0m, Math.Round(loan.AmortizationTable[11].Balance, 2));
            // Twelve payments less the 10000 principal; 327.97 comes from the unrounded payment,
            // since 12 × 860.66 would give only 327.92.
            Assert.Equal(327.97m, Math.Round(loan.GetTotalInterestPaid(), 2));
            Assert.Equal(10327.97m, Math.Round(loan.GetTotalAmountPaid(), 2));
            // Twelve monthly rows read as exactly one year, and the expected text keeps the
            // singular "month" for zero.
            Assert.Equal("1 year and 0 month", loan.GetYearRemainning());
        }

        [Fact]
        public void TermConversionsFollowTheCompoundingOption()
        {
            var loan = new FinancialData { TermInYear = 2.5m };
            var options = new[] { CalculatorCompoundOption.Weekly, CalculatorCompoundOption.BiWeekly, CalculatorCompoundOption.Monthly, CalculatorCompoundOption.Quarterly, CalculatorCompoundOption.SemiAnnually, CalculatorCompoundOption.Annually };
            var periods = new[] { 52, 26, 12, 4, 2, 1 };
            for (int i = 0; i < options.Length; i++)
            {
                // For each frequency, Term should be 2.5 years times the periods per year: 130,
                // 65, 30, 10, 5 and then 2 for the annual case.
                loan.UpdateTerm(options[i]);
                Assert.Equal(periods[i], loan.CalculateTerm);
                // Convert.ToInt32 rounds a midpoint to the even neighbour, so 2.5 × 1 is expected
                // as 2, not 3.
                Assert.Equal(Convert.ToInt32(2.5m * periods[i]), loan.Term);
                // The returned index is expected to be the option's position in the options array,
                // from 0 for weekly to 5 for annually.
                Assert.Equal(i, loan.UpdateTermComobox());
                // Clearing TermInYear first proves UpdateTermInYear rebuilds the years from Term
                // alone; in the annual case Term 2 gives back 2 years, not the original 2.5.
                loan.TermInYear = 0;
                loan.UpdateTermInYear(options[i]);
                Assert.Equal(loan.Term / periods[i], loan.TermInYear);
            }
            // A period count that matches none of the listed options is expected to fall back to
            // index 2, the monthly position.
            loan.CalculateTerm = 7;
            Assert.Equal(2, loan.UpdateTermComobox());
        }

        /// <summary>
        /// Each case gives the periods per year and the number of paying rows. 30 monthly rows and
        /// 5 semiannual rows are both two and a half years. 31 biweekly rows are one year of 26
        /// plus 5 rows read as half a month each, giving 2.5 months. 60 weekly rows are expected to
        /// give zero years and zero months.
        /// </summary>
        [Theory]
        [InlineData(12, 30, "2 years and 6 months")]
        [InlineData(2, 5, "2 years and 6 months")]
        [InlineData(26, 31, "1 year and 2.5 months")]
        [InlineData(52, 60, "0 year and 0 month")]
        public void YearsRemainingSplitTheRowsByFrequency(int calculateTerm, int rows, string expected)
        {
            var loan = new FinancialData { CalculateTerm = calculateTerm };
            for (int i = 1; i <= rows; i++)
            {
                loan.AmortizationTable.Add(new FinancialAmortizationData { Term = i, Amount = 100 });
            }
            // The zero-amount row followed by one more paying row shows that counting stops at the
            // first row with no amount; counting the later row would add a month to the monthly
            // case.
            loan.AmortizationTable.Add(new FinancialAmortizationData { Term = rows + 1, Amount = 0 });
            loan.AmortizationTable.Add(new FinancialAmortizationData { Term = rows + 2, Amount = 100 });
            Assert.Equal(expected, loan.GetYearRemainning());
        }

        [Fact]
        public void PaymentIsZeroWithoutTermAndASecondCalculationClearsExtraPayments()
        {
            // No Term is set, so the stale MonthlyPayment of 5 is expected to reset to 0 while the
            // method still reports true.
            var loan = new FinancialData { LoanAmount = 1000, InterestRate = 6, MonthlyPayment = 5 };
            Assert.True(loan.CalculateMonthlyPayment());
            Assert.Equal(0, loan.MonthlyPayment);

            // With a term set, this first calculation is expected to keep both ApplyAll and the
            // one stored extra payment.
            loan.Term = 12;
            loan.ApplyAll = true;
            loan.AdditonalPaymentList.UpdateAmount(Start, 50);
            Assert.True(loan.CalculateMonthlyPayment());
            Assert.True(loan.ApplyAll);
            Assert.Single(loan.AdditonalPaymentList);
            // The clone's very first calculation already empties its extra-payment list, unlike
            // the original's first calculation with a term.
            var copy = loan.Clone();
            Assert.True(copy.CalculateMonthlyPayment());
            Assert.Empty(copy.AdditonalPaymentList);

            // One more calculation on the original is expected to clear ApplyAll and every stored
            // extra payment.
            Assert.True(loan.CalculateMonthlyPayment());
            Assert.False(loan.ApplyAll);
            Assert.Empty(loan.AdditonalPaymentList);
        }

        [Fact]
        public void ExtraPaymentsGoToTheDueDateOnOrAfterTheirDate()
        {
            var loan = Loan();
            // Each date maps to the first due date on or after it. Two weeks before the first due
            // date goes to row 0, exactly the third due date to row 2, and a day between the
            // fourth and fifth to row 4. A date after the last due date is dropped.
            loan.UpdateAdditionalPayment(100, new DateTime(2026, 2, 1), true, false);
            loan.UpdateAdditionalPayment(200, new DateTime(2026, 4, 15), true, false);
            loan.UpdateAdditionalPayment(150, new DateTime(2026, 5, 20), true, false);
            loan.UpdateAdditionalPayment(999, new DateTime(2027, 2, 1), true, false);

            var extras = loan.AmortizationTable.Select(row => row.AdditionalPayment).ToArray();
            Assert.Equal(new decimal[] { 100, 0, 200, 0, 150, 0, 0, 0, 0, 0, 0, 0 }, extras);
            // The list stores each payment under the due date it was moved to, not the date passed
            // in, and the out-of-range 999 is absent.
            Assert.Equal(new[] { new DateTime(2026, 2, 15), new DateTime(2026, 4, 15), new DateTime(2026, 6, 15) },
                loan.AdditonalPaymentList.Select(p => p.PaymentDate).ToArray());
            // The extra comes straight off principal in the same row: 10000 less the regular
            // principal share (payment less the 50 interest) less the 100 extra.
            Assert.Equal(10000 - (loan.MonthlyPayment - 50) - 100, loan.AmortizationTable[0].Balance);
            // Each row's opening Amount is the previous row's closing Balance, so an extra in one
            // row lowers every later row.
            Assert.Equal(loan.AmortizationTable[0].Balance, loan.AmortizationTable[1].Amount);

            // With the last argument true, the new amount is expected to replace a row's existing
            // extra rather than add to it. Row 2 shows 300, not 500, and a date before the first
            // due date turns row 0's 100 into 400.
            loan.UpdateAdditionalPayment(300, new DateTime(2026, 4, 15), true, true);
            loan.UpdateAdditionalPayment(400, new DateTime(2026, 1, 20), true, true);
            Assert.Equal(300, loan.AmortizationTable[2].AdditionalPayment);
            Assert.Equal(400, loan.AmortizationTable[0].AdditionalPayment);
            // List order follows the due dates, not the order of the calls.
            Assert.Equal(new decimal[] { 400, 300, 150 }, loan.AdditonalPaymentList.Select(p => p.Amount).ToArray());

            // With ApplyAll set, one call is expected to put the same 50 on the rows from the
            // first onward and to collapse the list into a single entry dated at the last due
            // date.
            loan.ApplyAll = true;
            loan.UpdateAdditionalPayment(50, new DateTime(2026, 9, 1), true, false);
            Assert.All(loan.AmortizationTable.Take(10), row => Assert.Equal(50, row.AdditionalPayment));
            Assert.Equal(new DateTime(2027, 1, 15), Assert.Single(loan.AdditonalPaymentList).PaymentDate);
        }

        [Fact]
        public void ALargeExtraPaymentEndsTheLoanEarly()
        {
            var loan = Loan();
            // 5000 extra in the first month: the regular first payment leaves 9189.34, the extra
            // cuts it to 4189.34, and the regular payments then retire that by the sixth row.
            loan.UpdateAdditionalPayment(5000, new DateTime(2026, 2, 15), false, false);

            var last = loan.AmortizationTable[5];
            Assert.Equal(805.19m, Math.Round(last.Amount, 2));
            // The closing row pays only what is left plus one month's 0.5% interest, less than the
            // regular payment.
            Assert.Equal(Math.Round(last.Amount * 1.005m, 2), Math.Round(last.Payment, 2));
            Assert.Equal(0, last.Balance);
            // Rows after payoff are expected to be entirely zero.
            Assert.All(loan.AmortizationTable.Skip(6), row => Assert.Equal(0, row.Amount + row.Payment + row.Balance));
            // Six paying rows read as six months.
            Assert.Equal("0 year and 6 months", loan.GetYearRemainning());

            // An extra larger than the balance is expected to be capped at the 9189.34 left after
            // the first regular payment, so the loan closes in row 0 and one month is counted.
            loan.UpdateAdditionalPayment(20000, new DateTime(2026, 2, 15), false, true);
            Assert.Equal(9189.34m, Math.Round(loan.AmortizationTable[0].AdditionalPayment, 2));
            Assert.Equal(0, loan.AmortizationTable[0].Balance);
            Assert.Equal("0 year and 1 month", loan.GetYearRemainning());
        }

        [Fact]
        public void StoredExtraPaymentsAreReappliedAndTheirListRoundTrips()
        {
            var loan = Loan();
            loan.AdditonalPaymentList.UpdateAmount(new DateTime(2026, 3, 15), 250);
            loan.AdditonalPaymentList.UpdateAmount(new DateTime(2026, 8, 1), 75);
            // UpdateAmount on a date already in the list replaces that entry's amount, so 300
            // overwrites 250 and the count stays 2.
            loan.AdditonalPaymentList.UpdateAmount(new DateTime(2026, 3, 15), 300);
            Assert.Equal(2, loan.AdditonalPaymentList.Count);

            // Reapplying the stored list puts each amount on the first due date on or after its
            // date. The exact second due date is row 1, and two weeks before the seventh due date
            // is row 6.
            loan.UpdateEachAdditionalPayment(false);
            Assert.Equal(300, loan.AmortizationTable[1].AdditionalPayment);
            Assert.Equal(75, loan.AmortizationTable[6].AdditionalPayment);
            // Reapplying neither adds nor drops list entries.
            Assert.Equal(2, loan.AdditonalPaymentList.Count);

            var loaded = new AdditionalPayments();
            // Serializing the list and loading it into a fresh one must restore each entry's plain
            // properties.
            loaded.LoadSerialization(loan.AdditonalPaymentList.GetSerialization());
            Same.Properties(loan.AdditonalPaymentList[0], loaded[0]);
            Same.Properties(loan.AdditonalPaymentList[1], loaded[1]);

            // A zero amount is expected to remove a matching entry, and a zero for a date not in
            // the list adds nothing, so only the 75 remains.
            loan.AdditonalPaymentList.UpdateAmount(new DateTime(2026, 3, 15), 0);
            loan.AdditonalPaymentList.UpdateAmount(new DateTime(2026, 9, 1), 0);
            Assert.Equal(75, Assert.Single(loan.AdditonalPaymentList).Amount);
        }

        [Fact]
        public void CertificateOfDepositCompoundsEachPeriod()
        {
            // 12% a year over 12 compounding periods per year is 1% per period, and Term asks for
            // three periods.
            var cd = new FinancialData { Date = Start, LoanAmount = 1000, InterestRate = 12, Term = 3, CalculateTerm = 12 };
            cd.CDCalculator();

            Assert.Equal(3, cd.AmortizationTable.Count);
            // Each balance is the previous one times 1.01, unrounded: 1000 → 1010 → 1020.10 →
            // 1030.301.
            Assert.Equal(new decimal[] { 1010, 1020.10m, 1030.301m }, cd.AmortizationTable.Select(row => row.Balance).ToArray());
            // Second period's interest is 1% of 1010.
            Assert.Equal(10.10m, cd.AmortizationTable[1].Interest);
            // Third period falls due three months after Start.
            Assert.Equal(new DateTime(2026, 4, 15), cd.AmortizationTable[2].DueDate);
        }

        [Theory]
        [InlineData(AnnuityOption.AnnuityEnd, 772.17, -129.50, 1257.79)]
        [InlineData(AnnuityOption.AnnuityBGN, 810.78, -123.34, 1320.68)]
        public void CalculatorFindsEachValue(AnnuityOption mode, double presentValue, double payment, double futureValue)
        {
            // Here the fields serve as time-value inputs: LoanAmount holds the present value,
            // Rebate the future value and Downpayment the payment per period, at 5% per period
            // over 10 periods. A negative payment against a positive present value follows the
            // usual cash-flow sign convention.
            var calc = new FinancialData { AnnuityCalculateType = mode, InterestRate = 5, Term = 10, Downpayment = -100 };

            calc.FindingValueType = FindingVulueOption.FindingPresentValue;
            // Present value of 100 a period: 100 × (1 − 1.05^−10) / 0.05 = 772.17 at period end,
            // and paying at the beginning multiplies by 1.05 to give 810.78. The result is also
            // written back to LoanAmount.
            Assert.Equal((decimal)presentValue, Math.Round(calc.CalculateFindingValue(), 2));
            Assert.Equal((decimal)presentValue, Math.Round(calc.LoanAmount, 2));

            calc.FindingValueType = FindingVulueOption.FindingFutureValue;
            // Zeroing LoanAmount leaves only the payments: 100 × (1.05^10 − 1) / 0.05 = 1257.79,
            // or 1320.68 at the beginning, and it is stored in Rebate.
            calc.LoanAmount = 0;
            Assert.Equal((decimal)futureValue, Math.Round(calc.CalculateFindingValue(), 2));
            Assert.Equal((decimal)futureValue, Math.Round(calc.Rebate, 2));

            calc.FindingValueType = FindingVulueOption.FindingPaymentValue;
            // The payment that retires 1000 with no future value is 1000 × 0.05 / (1 − 1.05^−10) =
            // 129.50, negative by the sign convention; beginning-of-period payments divide that by
            // 1.05.
            calc.LoanAmount = 1000;
            calc.Rebate = 0;
            Assert.Equal((decimal)payment, Math.Round(calc.CalculateFindingValue(), 2));
            Assert.Equal((decimal)payment, Math.Round(calc.Downpayment, 2));

            // The rate and count steps depend on the payment the previous step stored in
            // Downpayment. Solving back from 1000, that payment and zero future value must return
            // the original 5% and 10 periods, so reordering these blocks breaks them.
            calc.FindingValueType = FindingVulueOption.FindingRate;
            calc.InterestRate = 0;
            Assert.Equal(5m, Math.Round(calc.CalculateFindingValue(), 6));
            Assert.Equal(5m, Math.Round(calc.InterestRate, 6));

            calc.FindingValueType = FindingVulueOption.FindingNumber;
            calc.Term = 0;
            Assert.Equal(10m, Math.Round(calc.CalculateFindingValue(), 6));
            Assert.Equal(10m, Math.Round(calc.Term, 6));

            // An unknown finding type is expected to give 0.
            calc.FindingValueType = FindingVulueOption.Unknow;
            Assert.Equal(0, calc.CalculateFindingValue());
        }

        [Theory]
        [InlineData(AnnuityOption.AnnuityEnd, 2.5, new double[] { 1150, 1307.5, 1115 })]
        [InlineData(AnnuityOption.AnnuityBGN, 2.5, new double[] { 1100, 1255, 1010 })]
        [InlineData(AnnuityOption.AnnuityEnd, -2.5, new double[] { 1150, 1307.5 })]
        public void CalculatorTableAddsAClosingRowForAPositiveFraction(AnnuityOption mode, double term, double[] balances)
        {
            // With 1000 at 5% and Downpayment added each period, end-of-period rows grow 1000 ×
            // 1.05 + 100 = 1150, then 1150 × 1.05 + 100 = 1307.5. At the beginning the second row
            // is 1100 × 1.05 + 100 = 1255.
            var calc = new FinancialData { Date = Start, AnnuityCalculateType = mode, LoanAmount = 1000, InterestRate = 5, Downpayment = 100, Rebate = -1400, Term = (decimal)term };
            calc.CalculateFinancialCalculatorTable();

            // A positive fractional term of 2.5 is expected to add a third, closing row after the
            // two whole periods; −2.5 gets only the two whole rows.
            Assert.Equal(balances.Select(b => (decimal)b).ToArray(), calc.AmortizationTable.Select(row => row.Balance).ToArray());
            var last = calc.AmortizationTable.Last();
            // In every case the last row carries period 2 and the second due date, including the
            // closing row.
            Assert.Equal(2, last.Term);
            Assert.Equal(new DateTime(2026, 3, 15), last.DueDate);
        }

        [Fact]
        public void LoanRecordsRoundTripAndCloneCopiesWithNewIDs()
        {
            // Many plain properties get non-default values, so a field that serialization or Clone
            // skipped would show up in the comparisons.
            var loan = new FinancialData(Start, 18000, 4.5m, 5, 60)
            {
                EditOption = EditOption.New, PurchasePrice = 21000, Downpayment = 10, MonthlyPayment = 335.57m, CalculateTerm = 12,
                ApplyAll = true, SaleTax = 7.25m, ApplyRebate = ApplyRebate.ApplyBeforeSaleTax, Rebate = 500,
                DownPaymentOptions = DownPaymentOption.Percent, PropertyTax = 2400, HomeInsurance = 1200, OtherDeducations = 60,
                InterestRate2 = 3.1m, FindingValueType = FindingVulueOption.FindingRate, AnnuityCalculateType = AnnuityOption.AnnuityBGN
            };
            var second = new FinancialData(Start.AddDays(3), 5000, 3, 2, 24);
            var list = new FinancialDataList { loan, second };

            var loaded = new FinancialDataList();
            // A list round trip is expected to restore both records in their original order.
            loaded.LoadSerialization(list.GetSerialization());
            Assert.Equal(2, loaded.Count);
            Same.Properties(loan, loaded[0]);
            Same.Properties(second, loaded[1]);

            // Filling each sub-list first shows what Clone copies: the amortization table comes
            // back empty, while extra payments, expenses and incomes are copied with fresh IDs.
            loan.AdditonalPaymentList.Add(new AdditionalPayment(Start, 40));
            loan.MonthlyExpenseList.Add(new NewHomeBudgetEstimate { Description = "Water", Unit = 1, UnitAmount = 30, Amount = 30 });
            loan.MonthlyIncomeList.Add(new NewHomeBudgetEstimate { Description = "Rent", Unit = 2, UnitAmount = 500, Amount = 1000 });
            loan.AmortizationTable.Add(new FinancialAmortizationData());

            var copy = loan.Clone();
            Assert.NotEqual(loan.ID, copy.ID);
            Assert.Equal(loan.LoanAmount, copy.LoanAmount);
            Assert.Equal(loan.DownPaymentOptions, copy.DownPaymentOptions);
            Assert.Empty(copy.AmortizationTable);
            Assert.Equal(40, copy.AdditonalPaymentList[0].Amount);
            Assert.NotEqual(loan.AdditonalPaymentList[0].ID, copy.AdditonalPaymentList[0].ID);
            Assert.Equal("Water", copy.MonthlyExpenseList[0].Description);
            Assert.Equal(1000, copy.MonthlyIncomeList[0].Amount);
            Assert.NotEqual(loan.MonthlyIncomeList[0].ID, copy.MonthlyIncomeList[0].ID);
            // With the ID copied back, the clone should match the original on every plain
            // property.
            copy.ID = loan.ID;
            Same.Properties(loan, copy);
        }

        [Fact]
        public void NewHomeBudgetTotalsAndMonthlyEstimate()
        {
            var budget = new NewHomeBudgetList
            {
                new NewHomeBudgetEstimate { Description = "Paint", Unit = 3, UnitAmount = 250.50m, Amount = 1 },
                new NewHomeBudgetEstimate { Description = "Rug", Unit = 1, UnitAmount = 99.99m }
            };
            // Before UpdateAmount the total only sums the stored Amount values: 1 from the first
            // item and nothing from the second.
            Assert.Equal(1, budget.GetTotalAmount());
            // UpdateAmount sets each Amount to Unit × UnitAmount: 3 × 250.50 = 751.50 plus 99.99,
            // for a total of 851.49.
            budget.UpdateAmount();
            Assert.Equal(751.50m, budget[0].Amount);
            Assert.Equal(851.49m, budget.GetTotalAmount());

            var loaded = new NewHomeBudgetList();
            loaded.LoadSerialization(budget.GetSerialization());
            Same.Properties(budget[0], loaded[0]);
            Same.Properties(budget[1], loaded[1]);

            var home = new FinancialData { MonthlyPayment = 1000, PropertyTax = 2400, HomeInsurance = 1200, OtherDeducations = 120 };
            // The yearly tax, insurance and other deductions are spread over 12 months: 1000 +
            // 2400/12 + 1200/12 + 120/12 = 1310.
            Assert.Equal(1310, home.GetTotalMonthlyEstimate());
        }
    }
}

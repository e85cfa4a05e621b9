/*
 * Runs the library the way a client program would. It fills a FinancialData car loan and has it
 * compute the loan amount, term, payment and amortization table. It then prints a summary with the
 * first six table rows. Finally it writes an AddressBook entry to an XML string and reads that
 * string back into a new object.
 */
using System;
using CommonLibrary;

namespace Example
{
    /// <summary>
    /// Uses the library as a calling program would: a car loan and one address book entry.
    /// </summary>
    class Program
    {
        static void Main()
        {
            // The loan's inputs: price, down payment, sales tax, interest rate and term in years.
            FinancialData loan = new FinancialData();
            loan.Date = new DateTime(2026, 1, 1);
            loan.PurchasePrice = 25000;
            loan.Downpayment = 3000;
            loan.SaleTax = 6;
            loan.InterestRate = 5.5m;
            loan.TermInYear = 5;

            // All results are read only after these four calls have run in this order.
            loan.UpdateLoanAmount();
            loan.UpdateTerm(CalculatorCompoundOption.Monthly);
            loan.CalculateMonthlyPayment();
            loan.CalculateAmortizationTable();

            Console.WriteLine("Loan amount: {0:N2}", loan.LoanAmount);
            Console.WriteLine("Payment:     {0:N2} x {1}", loan.MonthlyPayment, loan.Term);
            Console.WriteLine("Term  Due date    Interest  Principal    Balance");
            // Prints only the first six rows, so the table must hold at least six entries or the
            // indexer fails.
            for (int i = 0; i < 6; i++)
            {
                FinancialAmortizationData row = loan.AmortizationTable[i];
                // Each row prints the term in width 4, the due date as year-month-day, and amounts
                // in widths 9 and 10 with two decimals and group separators.
                Console.WriteLine("{0,4}  {1:yyyy-MM-dd} {2,9:N2} {3,10:N2} {4,10:N2}", row.Term, row.DueDate, row.Interest, row.Principal, row.Balance);
            }
            Console.WriteLine("Total interest: {0:N2}", loan.GetTotalInterestPaid());
            Console.WriteLine("Time remaining: {0}", loan.GetYearRemainning());

            AddressBook entry = new AddressBook();
            entry.Name = "Dana Smith";
            entry.City = "Portland";
            entry.Email = "dana@example.com";
            string xml = entry.GetSerialization();

            // A new AddressBook loaded from the XML string shows whether Name and City survived
            // the round trip.
            AddressBook loaded = new AddressBook();
            loaded.LoadSerialization(xml);
            Console.WriteLine("Address book entry loaded back: {0}, {1}", loaded.Name, loaded.City);
        }
    }
}

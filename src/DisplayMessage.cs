/*
 * Collects the user-facing validation and prompt texts for deposit, withdrawal, purchase, payment
 * and row-selection checks in one static class, so screens share the same wording. The fields are
 * static but not readonly, so assigning one anywhere changes the text every later reader sees.
 */
namespace CommonLibrary
{
    public static class DisplayMessage
    {
        public static string PleaseChooseEitherDepositOrWithdrawalOptions = "Please choose either deposit or withdrawal options.";
        public static string PleaseChooseEitherPurchaseOrPaymentOptions = "Please choose either purchase or payment options.";
        public static string ThereIsAnExistingErrorOnEitherPurchaseOrPaymentDetailsPleaseCorrectBeforeContinues = "There is an existing error on either purchase or payment details, please correct before continues.";
        public static string YouHaveEnteredANegativeNumberForPurchasePleaseCorrectBeforeContinues = "You have entered a negative number for purchase, please correct before continues.";
        public static string YouHaveEnteredAPostiveNumberForPaymentPleaseCorrectBeforeContinues = "You have entered a positive number for payment, please correct before continues.";
        /// <summary>
        /// This text and the next tell the user that an amount of the wrong sign was counted toward
        /// the opposite total, so they fit only where the caller has actually done that.
        /// </summary>
        public static string YouHaveEnteredNegativePurchase = "You have entered a negative number for puchase. This amount is consider as payment and it has been added to the total payment. Please correct before continues.";
        public static string YouHaveEnteredPostiveForPayment = "You have entered a positive number for payment. This amount is consider as purchase and it has been added to the total purchase. Please correct before continues.";
        public static string SelectedARowToMovePayment = "Please select a row to move to payment.";
        public static string SelectedARowToMovePurchase = "Please select a row to move to purchase.";
        public static string AccountTypeOrAmountCannotBeBlank = "Account type or amount cannot be blank.";
        public static string YouhaveEnteredAnInvalidAmount = "You have entered an invalid amount.";
        public static string YouAreMissingSomeData = "You are missing some data.";
    }
}

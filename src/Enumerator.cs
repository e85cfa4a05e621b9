/*
 * Declares the shared enumerations used across the library, plus an internal Enumerator class with
 * nothing but an empty constructor.
 */
namespace CommonLibrary
{
    internal class Enumerator
    {
        public Enumerator()
        {
        }
    }

    /// <summary>
    /// Budget writes this by member name and parses it back by name, so renaming a member makes
    /// stored text fail to load.
    /// </summary>
    public enum EditOption
    {
        New,
        Delete,
        DoNotSave
    }

    public enum ApplicationMessageType
    {
        MessageOfDay
    }

    /// <summary>
    /// WebVersionHelper stores this as its integer value, so member order decides what stored
    /// numbers mean.
    /// </summary>
    public enum SoftwareTypes
    {
        MyHomeSoftware
    }

    public enum ApplyRebate
    {
        ApplyAfterSaleTax,
        ApplyBeforeSaleTax
    }

    public enum DownPaymentOption
    {
        Amount,
        Percent
    }

    public enum AnnuityOption
    {
        AnnuityEnd,
        AnnuityBGN
    }

    public enum FindingVulueOption
    {
        Unknow,
        FindingPresentValue,
        FindingPaymentValue,
        FindingFutureValue,
        FindingRate,
        FindingNumber
    }

    public enum CalculatorCompoundOption
    {
        Weekly,
        BiWeekly,
        Monthly,
        Quarterly,
        SemiAnnually,
        Annually
    }
}

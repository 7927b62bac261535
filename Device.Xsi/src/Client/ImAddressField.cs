/*
 * Declares four named values, implicitly numbered 0 through 3 in order.
 */
namespace Device.Xsi.Client
{
    // ReSharper disable InconsistentNaming
    public enum ImAddressField
    {
        /// <summary>
        /// Being 0, this is the default of an unassigned ImAddressField.
        /// </summary>
        EmailAddress,
        YahooId,
        ImpId,
        UserId
    }
}

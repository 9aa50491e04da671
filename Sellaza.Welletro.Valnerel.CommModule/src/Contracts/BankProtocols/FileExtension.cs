/*
 * File formats; DTAUS0 and PAIN001 are aliases sharing the values of DTA and P001.
 */
namespace Sellaza.Welletro.Valnerel.CommModule.Contracts.BankProtocols
{
    public enum FileExtension
    {
        DTA,
        EZAG,
        MT10X,
        DD,
        P001,
        P008,
        FREE,
        XML,
        PDF,

        DTAUS0 = DTA,
        PAIN001 = P001
    }
}

using Sellaza.Welletro.DocumentHandler.Interfaces;

namespace Sellaza.Welletro.DocumentHandler.DirectDebits
{
    /// <summary>
    /// Identifikation der Lastschriftdaten auf Sammelauftrag- bzw. Transaktionsebene
    /// </summary>
    public interface IDirectDebitInfo: IIdentifier
    {
        /// <summary>
        /// Batch-level identifier for direct debit data.
        /// </summary>
        string BatchId();

        /// <summary>
        /// Id for the given target type; oldId lets the caller pass an existing id.
        /// </summary>
        string LsvId(LsvType targetType = LsvType.LSV, string oldId = null);
    }

    public enum LsvType
    {
        LSV,
        CHDD,
        CHTA
    }
}

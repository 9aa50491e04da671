namespace Sellaza.Welletro.Common.Constants
{
    /// <summary>
    /// Action types of an EBICS customer protocol (HAC), as given in OrgnlPmtInfId.
    /// </summary>
    public enum HacActionType
    {
        FILE_UPLOAD,
        FILE_DOWNLOAD,
        ES_UPLOAD,
        ES_DOWNLOAD,
        ES_VERIFICATION,
        VEU_FORWARDING,
        VEU_DOWNLOAD,
        VEU_SIGNATURE,
        VEU_VERIFICATION,
        VEU_VERIFICATION_END,
        VEU_CANCELLATION,
        ADDITIONAL,
        ORDER_HAC_FINAL_POS,
        ORDER_HAC_FINAL_NEG
    }
}

namespace Sellaza.Welletro.Valnerel.CommModule.Jobs.Sobaco.Login
{
    /// <summary>
    /// The next-URL codes SobacoBaseService.GetServerAnswer sets: 1 MOBILENEXTTOKEN, 2 CONTRACT,
    /// 3 ENTERAPPLICATION (logged in), 4 LOGINNEXTCODE.
    /// </summary>
    public enum NextUrlCode
    {
        NUC_NEXT_CODE = 1,
        NUC_CONTRACT_SELECTION = 2,
        NUC_SUCCESS = 3,
        NUC_NUMBER_NEXT_CODE = 4
    }

    /// <summary>
    /// Result code of a dialog the user cancelled, as the other jobs report it.
    /// </summary>
    public enum UsrCodes
    {
        Cancelled = 99
    }
}

namespace Sellaza.Welletro.Valnerel.EntityContracts
{
    // The entities store these by name (string columns), so only the names matter.

    public enum ExecState
    {
        /// <summary>
        /// Renaming a member orphans stored values, because the name, not the number, is persisted.
        /// </summary>
        New = 0,
        ToRun,
        Triggered,
        Delegated,
        Processing,
        Running,
        Detect,
        Waiting,
        WaitingForUser,
        WaitForMetaXChange,
        Finishing,
        Done,
        Success,
        Failed,
        Error,
        Closed
    }

    public enum ItemExecState
    {
        Create = 0,
        Waiting,
        Running,
        Manual,
        Done,
        Cancelled,
        Failed,
        Error
    }

    public enum InitState
    {
        Ok = 0,
        Failed,
        Unknown,
        NotApplicable,
        Partial,
        ManualInit,
        ErrorInit
    }

    public enum ContractType
    {
        InterSystem = 0,
        Ebics,
        /// <summary>
        /// The explicit values leave 2 and 7 unassigned. Removing them would shift every later
        /// number, for example Finnova from 9.
        /// </summary>
        BriritorOfx = 3,
        EFinance,
        DirectNet,
        Sbs5,
        MiroTroBanking = 8,
        Finnova,
        CyberIbis,
        Sobaco,
        EvvizaNet,
        DataLink,
        Onba,
        Alsaria,
        Alvier,
        YellowBill,
        Paynet,
        Avaloq,
        Mbsip,
        TORLEVEX,
        QuickLink
    }

    public enum AuthenticationMode
    {
        SoftCert = 0,
        MTan,
        Matrix,
        HwTokenConnected,
        HwTokenNotConnected,
        KeyFileNonPersistent,
        KeyFilePersistent,
        UseridPassword,
        Ebics,
        EMatrix,
        PhotoTan,
        EbicsCert,
        MobileApp
    }
}

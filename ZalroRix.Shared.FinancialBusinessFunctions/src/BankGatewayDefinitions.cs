namespace ZalroRix.Shared.FinancialBusinessFunctions
{
    /// <summary>
    /// OK is 0 and failures are negative, but UNINITIALIZED (100) and UnknownResult (14) are
    /// positive. A sign test alone does not separate success from failure.
    /// </summary>
    public enum BankGatewayResponse
    {
        UNINITIALIZED = 100,
        OK = 0,
        Failed = -1,
        UserCanceled = -2,
        LoginFailed = -3,
        NoData = -5,
        BadData = -8,
        SystemNotAvailable = -9,
        InvalidResponse = -10,
        DuplicateData = -12,
        UnknownInterface = -13,
        UnknownResult = 14,
        // An upload the bank took, after which the address file has to be downloaded:
        AddressFileDownloadRequired = 15,
        // The names the callers use, by the result each one means.
        Success = OK, ResponseOkay = OK, AllOk = OK, Ok = OK, RequestSuccessful = OK,
        Nodata = NoData, NODATA = NoData, NoDataPresent = NoData, NoFilesOnServer = NoData,
        CancelledByUser = UserCanceled, GuiCancel = UserCanceled, RequestCancelled = UserCanceled, Canceled = UserCanceled,
        DOWNLOAD_ERROR = Failed, Running = UNINITIALIZED, NotDefined = UNINITIALIZED,
        // The e-document center (PCEDocCenter): the file was already fetched; a result to report as a warning only.
        TransferFailedFileExists = DuplicateData,
        Warning = 16,
        // ExportAccountTransactions imports no response of a session the engine closed; nothing sets it yet.
        SessionClosed = 17,
    }

    /// <summary>
    /// Values are grouped by hundreds: 1–3 session, 1xx downloads, 2xx uploads, and higher blocks
    /// for other operations.
    /// </summary>
    public enum WorkCommand
    {
        Login = 1,
        Logout = 2,
        IsSessionActive = 3,
        MT940Download = 101,
        ESRDownload = 102,
        IPIDownload = 103,
        LSVDownload = 104,
        EDocsOverviewDownload = 105,
        EDocsDownload = 106,
        LSVFeedbackDownload = 107,
        DTAUpload = 201,
        LSVUpload = 202,
        GoOnline = 300,
        EBillDownload = 400,
        EDIActivation = 501,
        EDIDeActivation = 502,
        AuthentCredentialsImport = 601,
        AuthentCredentialsDeletion = 602,
        IsAuthentCredentialsImported = 603,
        DTAProtocolDownload = 700,
        MT940Import = 800,
        // The names the account download wizard (PCAccounts) uses, by the command each one means (account information
        // comes with the statement download; the XA statements of SNSF files are converted as statements):
        IBankDownloadMT940 = MT940Download, DownloadAccountInfo = MT940Download, DownloadQuestXA = MT940Download,
        ImportMT940 = MT940Import, IBankDownloadESR = ESRDownload, IBankDownloadEDocuments = EDocsDownload,
        DTA700LsvProtocol = DTAProtocolDownload, UpEBillDownloadEBill = EBillDownload, UpLsvFile = LSVUpload,
        IBankDownloadLsvFeedback = LSVFeedbackDownload, DTA702LsvFeedback = LSVFeedbackDownload,
        // The names the payments component (PCPayments) uses:
        DtaProtocol = DTAProtocolDownload, ValnerelLsvDebit = LSVUpload, LsvFeedbackDownloadStatus = LSVFeedbackDownload,
        GetEBill = EBillDownload, EBillReceive = EBillDownload,
        // The names the e-document center (PCEDocCenter) uses (the statement of a PostFinance e-document download is
        // converted as statements; an imported camt.054 is imported as a statement file is):
        GetAllEDocuments = EDocsDownload, ConvertCamt52ToStage3 = MT940Download, CAMT054_IMPORT = MT940Import,
        // The names the helper programs use: the ESR download (SellazaWfBesr; its ISR import is converted as an ESR download),
        // the pain.008 upload (SellazaWfBesr) and the account statement download (ExportAccountTransactions):
        Ctazv = ESRDownload, ValnerelLsv008 = LSVUpload, AccountTransactionDownload = MT940Download,
    }
}

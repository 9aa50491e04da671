using Sellaza.Welletro.Common.DataContracts;

namespace Sellaza.Welletro.Valnerel.DataContracts
{
    #region protocols
    /// <summary>
    /// Overall execution state of a session run. The values are implicit after New, so inserting a
    /// member renumbers every later one.
    /// </summary>
    public enum ExecStateDTO
    {
        New = 0,
        RunAttended, // remote attened calls remote commands interactively
        RunUnattended,
        WaitInput,
        Done,
        Failed,
        /// <summary>
        /// The session is successfully completed and the session status is set for waiting.
        /// A call of the method ContinueSession continues the session processing with the session command.
        /// </summary>
        SessionIdle,
        /// <summary>
        /// A call of the method ContinueSession continues the session processing with the session command.
        /// The execution state of the session is ContinueSession
        /// </summary>
        ContinueSession,
        /// <summary>
        /// A call of the method EndSession finishes the session successfully with order number and execution chain
        /// The execution state of the session is EndSession
        /// </summary>
        EndSession,
        // Other spellings used for the members above
        Running = RunAttended,
        RUNNING = RunAttended,
        AttendedRun = RunAttended,
        INPUT = RunAttended,
        Required = RunAttended,
        RequiredSigning = RunAttended,
        NeedActivation = RunAttended,
        NeedsUserInteraction = RunAttended,
        SignVerificationRequired = RunAttended,
        UserInputRequired = RunAttended,
        W_UserInput = RunAttended,
        WaitForTANApproval = RunAttended,
        Waiting = RunAttended,
        WAITING_FOR_CUST_ASNWER = RunAttended,
        InProgress = RunAttended,
        Orange = RunAttended,
        eDialogIdle = RunAttended,
        Active = RunAttended,
        InProcess = RunAttended,
        IN_PROGRESS = RunAttended,
        DialogInputReceived = RunAttended,
        UnattendedRun = RunUnattended,
        Continue = RunUnattended,
        Succeeded = RunUnattended,
        Aborted = Failed,
        Aborted4NotOk = Failed,
        Aborted4RetryLogin = Failed,
        ExceptionOccurred = Failed,
        ExecutionFailed = Failed,
        Failure = Failed,
        Canceled = Failed,
        Cancelled = Failed,
        SessionCancelled = Failed,
        Finished = Done,
        Success = Done,
        NotStarted = New,
        Detect = ContinueSession,
        Closed = EndSession,
        WaitForMetaXChange = WaitInput
    }

    /// <summary>
    /// Result of a setup step; Partial sits last, at 4.
    /// </summary>
    public enum InitStateDTO
    {
        Ok = 0,
        Failed,
        Unknown,
        NotApplicable,
        Partial,
        // Other spellings used for the members above
        Created = Unknown,
        Created_EP = NotApplicable,
        None = Ok,
        NONE = Ok,
        Error = Failed,
        ErrorInit = Failed,
        DONE = Failed,
        Processing = Partial,
        INTERRUPTED = Partial
    }

    /// <summary>
    /// Per-item outcome. The Done variants are distinct values, so a test for success must list
    /// each one it accepts.
    /// </summary>
    public enum ItemExecStateDTO
    {
        New = 0,
        Running,
        Done,
        DoneNoData,
        DoneWithWarning,
        DoneNoAck,
        Failed,
        // Meanings that none of the members above has
        ExecutionFailed,
        // Other spellings used for the members above
        Active = Running,
        eRunning = Running,
        Executing = Running,
        InProgress = Running,
        Open = Running,
        PENDING = Running,
        Processing = Running,
        RUNNING = Running,
        State_In_Progress = Running,
        Succeeded = Done,
        Unknown = DoneNoData,
        Skipped = DoneNoData,
        Waiting = DoneNoAck,
        AbortDone = Failed,
        Error = Failed,
        ExceptionOccurred = Failed
    }

    /// <summary>
    /// Protocol versions numbered 0 to 3 in declaration order; persisted numbers depend on that
    /// order.
    /// </summary>
    public enum EbicsVersionDTO
    {
        H003 = 0,
        H004,
        Two5 = H004,
        H004F,
        H005
    }
    public enum CryptoVersionDTO
    {
        E002 = 0
    }
    public enum SignatureVersionDTO
    {
        A004 = 0,
        A005,
        A006
    }
    public enum AuthenticationVersionDTO
    {
        X002 = 0
    }
    /// <summary>
    /// Setup steps in sequence, followed by the failure states for each sending or receiving step.
    /// </summary>
    public enum EbicsInitStateDTO
    {
        Start = 0,
        KeyGenerated = Start,
        InitSent,
        ClientKeysSent,
        KeyLetterSent,
        BankKeysReceived,
        Ready,
        InitSendFailed,
        ClientKeysSendFailed,
        BankKeysReceiveFailed,
        // Meanings that none of the members above has
        PartialKeysAcceptedExKeyletter,
        // Other spellings used for the members above
        None = Start,
        Initial = Start,
        Invalid = InitSendFailed,
        IniRejected = InitSendFailed,
        IniReceived = InitSent,
        KeysSent = ClientKeysSent,
        HiaReceived = ClientKeysSent,
        HiaRejected = ClientKeysSendFailed,
        PartialKeysAcceptedExBanksig = ClientKeysSendFailed,
        KeysExchange = KeyLetterSent,
        Activated = KeyLetterSent,
        KeysAcceptedExVerify = BankKeysReceived,
        HpbReceived = BankKeysReceived,
        PartialKeysAcceptedExAuth = BankKeysReceiveFailed,
        HpbRejected = BankKeysReceiveFailed,
        KeysAccepted = Ready,
        BankKeysAccepted = Ready
    }
    #endregion

    #region Session
    /// <summary>
    /// Direction groups: members prefixed In are received, Out are sent, and Other applies to both.
    /// </summary>
    public enum SessionGroupDTO
    {
        InAccountData = 0,
        InProtocol,
        InCollectionData,
        InEDoc,
        InExchangeRates,
        InMT3xx,
        InMT5xx,
        InMT900910,
        InOther,
        OutPayment,
        OutDebitDirect,
        OutOther,
        Other,
        // Other spellings used for the members above
        Dta = InAccountData,
        Esr = InProtocol,
        EDoc = InEDoc,
        Esr2 = InCollectionData,
        Exch = InExchangeRates,
        Forex = InMT3xx,
        Kt = InMT5xx,
        Ct210 = InMT900910,
        Xml = InOther,
        Dtazv = OutPayment,
        Lsv = OutDebitDirect,
        Frei = OutOther,
        Undefined = Other
    }

    /// <summary>
    /// Explicit numeric codes: 1xx are sends, 2xx receives, 3xx and 400 others, 5xx and 6xx bank
    /// protocol downloads and uploads, 9xx extended test sessions. The codes are not contiguous, so
    /// validate values by membership in this enum, not by range.
    /// </summary>
    public enum SessionTypeDTO
    {
        Unknown = 0,
        // Send
        OutDta = 100,         // async,      session is in wait status
        OutMt10X = 101,       // async,      session is in wait status
        OutEzag = 102,        // async,      session is in wait status
        OutDdPf = 103,        // async,      session is in wait status
        OutLsv = 105,         // async,      session is in wait status
        OutFrei = 110,        // optimized,  session is in wait status
        OutDtaEil = 111,      // optimized,  session is in wait status
        OutEzagPrio = 112,    // optimized,  session is in wait status
        OutEzagExp = 113,     // optimized,  session is in wait status
        OutDtaOhne = 114,     // optimized,  session is in wait status
        OutDtaDispo = 115,    // optimized,  session is in wait status
        OutEzagLohn = 116,    // optimized,  session is in wait status
        OutEzagLohnExp = 117, // optimized,  session is in wait status
        OutDtaEinzel = 118,   // optimized,  session is in wait status
        OutDtaEinzelEil = 119,// optimized,  session is in wait status
        OutDtaTest = 120,     // optimized,  session is in wait status
        OutEzagTest = 122,    // optimized,  session is in wait status
        OutP008 = 128,        // async,      session is in wait status
        OutP001 = 130,        // async,      session is in wait status
        OutDdPfTest = 133,    // optimized,  session is in wait status
        OutGt836 = 141,        // async,      session is in wait status
        OutMtD10 = 142,        // async,      session is in wait status

        // Receive...
        InMt940 = 200,       // async, session is terminating
        InEsr = 201,         // async, session is terminating
        InDdPf = 203,        // async, session is terminating
        InMt571 = 204,       // async, session is terminating
        InEuroEsr = 205,     // async, session is terminating
        InAvisPf = 207,      //async, session is terminating
        InFrei = 210,         // sync , Session is running as long as there is data
        InExch = 211,        // Tagesgeschaeft Vers 1.6
        InEuroEsr2 = 215,
        InDtaPtk = 216,
        InIpi = 217,
        InMt942Intra = 218,  // async
        InKtoXml = 219,
        InMt942Vm = 220,     // async
        InEDoc = 221,        // async
        InLsvXml = 222,      // async, session is terminating
        InMtXxx = 223,       // async (don't know the type before the download. These answers are for the last life signs).
        InXmlDoc = 224,      // async
        InMt513 = 228,       // async
        InMt515 = 229,       // async
        InMt535 = 230,       // async
        InMt536 = 231,       // async
        InMt537 = 232,       // async
        InMt940Multi = 233,  // async
        InMt942Multi = 234,  // async
        InRecBle = 235,
        InDocOv = 236,
        InSendFiles = 237,
        InMailMsgs = 238,
        // Lifesigns
        InProtMulti = 239,
        InIpILsvXml = 240,
        InP002 = 241,
        InEInv = 242,
        InC053 = 243,
        InC054 = 244,
        InBankdocCat = 245,
        InMsgs = 246,
        InC052 = 247,
        InLsvPlusEsr = 248,
        InMt566 = 249,
        InMt320 = 250,
		InAck = 251,		// Acknowledg
        InMt330 = 252,      // A0
        InMt350 = 253,      // A1
        InMt590 = 254,      // A2
        InMt900 = 255,      // A3
        InMt910 = 256,      // A4
        InMt300 = 257,      // B0
        InC54_ZS2 = 258,
        InC54_ZS3 = 259, // C54
        InC54_ZS4 = 260, // C54
        InC54_ZE1 = 261,
        InC54_OFX_ZS3 = 262,
        InC54_ZQR = 267,
        InC54_ZRF = 268,

        // Others
        InShipList = 300,
        InBill = 301,
        OutBill = 400,

        // EBICS
        InEbicsHPD = 500,
        InEbicsHTD = 501,
        InEbicsHKD = 502,
        InEbicsHAA = 503,
        InEbicsHEV = 504,
        InEbicsHAC = 505,
        InEbicsPTK = 506,
        InEbicsHVU = 507,
        InEbicsHVZ = 508,
        InEbicsHVD = 509,
        InEbicsHVT = 510,
        InEbicsBKA = 511,
        InEbicsAOT = 520,
        InEbicsCIZ = 521,
        InEbicsC5N = 522,

        OutEbicsHVE = 600,
        OutEbicsHVS = 601,
        OutEbicsPUB = 602,
        OutEbicsHCS = 603,
        OutEbicsCCC = 605,
        OutEbicsCCM = 606,
        OutEbicsCCT = 607,
        OutEbicsCCU = 608,
        OutEbicsDTE = 609,
        OutEbicsC1C = 610,
        OutEbicsC2C = 611,
        OutEbicsCDB = 612,
        OutEbicsCDC = 613,
        OutEbicsCD1 = 614,
        OutEbicsCDD = 615,
        OutEbicsAZV = 616,
        OutEbicsXSA = 617,
        OutEbicsHSA = 618,
        OutEbicsXVE = 619,
        OutEbicsAOT = 620,
        OutEbicsCIP = 621,

        // Extended sessions
        XPwdCh = 904,  //XTYPE=904   Extended test sessions
        XCtrLock = 906,//XTYPE=906   Extended test sessions

        XInitUpld = 910,//XTYPE=910  Extended test sessions
        XInitDnld = 920,//XTYPE=920  Extended test sessions
        XInit = 950,    //XTYPE=950
        // Order types of the communication module's own jobs: codes of their own from 1000 on
        SellazaSignatureRequest = 1000,
        SellazaBatchSignRequest = 1001,
        SellazaSignatureAquittance = 1002,
        SellazaBatchAquittance = 1003,
        Signature = 1004,
        LrBatch = 1005,
        LrSerial = 1006,
        ForeignPackBatch = 1007,
        ForeignPackLr = 1008,
        SignatureCheck = 1009,
        SignatureMail = 1010,
        SignatureDepositor = 1011,
        SignatureToPartner = 1012,
        SignatureCheckAssignOrder = 1013,
        SignatureCheckCollOrder = 1014,
        SignatureCheckICollOrder = 1015,
        SignatureDepositorTUserEbics = 1016,
        SignatureDocLocUserEbics = 1017,
        SystemData = 1018,
        SystemTime = 1019,
        ControlTUserEbics = 1020,
        UploadCs = 1021,
        EbicsGeneric = 1022,
        ESRESR = 1023,
        DtaBvrp = 1024,
        ConfirmReceipt = 1025,
        EdocumentsUpload = 1026,
        BalanceDownload = 1027,
        TransactionPushDownload = 1028,
        PaymentStateByIdDownload = 1029,
        MarketDataDownload = 1030,
        SecuritiesDetailDownload = 1031,
        JournalDownload = 1032,
        GeneralLedgerDownload = 1033,
        NotificationCountDownload = 1034,
        Journal3Download = 1035,
        BvrpDownload = 1036,
        PushDataDownload = 1037,
        Disbanding = 1038,
        Init = 1039,
        Camt5354FilesDownload = 1040,
        Camt56FilesDownload = 1041,
        Camt53GetFilesDownload = 1042,
        IsabelFilesUpload = 1043,
        CAMT054GET = 1044,
        EzagUploadGlaeubiger = 1045,
        EzagUploadSchuldner = 1046,
        EzagDowloadGlaeubiger = 1047,
        EzagDownloadSchuldner = 1048,
        EzagDowloadZwangsvollstreckung = 1049,
        RemaUpload = 1050,
        RemaDownload = 1051,
        CenterSaldo = 1052,
        CenterDataCmd = 1053,
        CenterUpload = 1054,
        CenterDownload = 1055,
        ParamPTxD = 1056,
        ParamPRqst = 1057,
        ParamPEvaL = 1058,
        BillSplitterExport = 1059,
        EpsConsultingSummary = 1060,
        STypCamAvisCred = 1061,
        STypCamAvisDeb = 1062,
        STypListeZB = 1063,
        STypListeZE = 1064,
        STypListeGeb = 1065,
        STypListeAva = 1066,
        STypFilesAll = 1067,
        STypDetaAvis = 1068,
        SEPA_UPLOAD = 1069,
        E_BILLING_SEPA_UPLOAD = 1070,
        E_BILLING_SINGLE_FILE_UPLOAD = 1071,
        BOSS_UPLOAD = 1072,
        SEPA_DOWNLOAD_MULTI_FILES = 1073,
        SEPA_DOWNLOAD_SINGLE_FILE = 1074,
        E_BILLING_MULTI_BRUTE_PDF_FILE_DOWNLOAD = 1075,
        E_BILLING_MULTI_M_FILE_DOWNLOAD = 1076,
        E_BILLING_MULTI_TXT_FILE_DOWNLOAD = 1077,
        E_BILLING_SEPA_DOWNLOAD_SINGLE_FILE = 1078,
        E_BILLING_SINGLE_PAIN002_FILE_DOWNLOAD = 1079,
        BOSS_DOWNLOAD = 1080,
        DTAUS0 = 1081,
        Swx127 = 1082,
        Swx128 = 1083,
        Swx148 = 1084,
        Swx150 = 1085,
        Swx5 = 1086,
        Mt942_BAL = 1087,
        Init_PROV = 1088,
        CamtReports = 1089,
        CamtEntries = 1090,
        CamtIntraday = 1091,
        EbicsUploadIni = 1092,
        EbicsUploadHpb = 1093,
        EbicsDownloadZz2 = 1094,
        EbicsDownload_BRIRITOR_FT63 = 1095,
        DirectNetInitVM = 1096,
        DirectNetSsimm = 1097,
        DirectNetSpinst = 1098,
        DirectNetFsl = 1099,
        DirectNetFul = 1100,
        DirectNetFus = 1101,
        EDocsDownloadError = 1102,
        // Other spellings used for the members above
        InEsrPaymentInfo = InEsr,
        InNonBesrLsvPlus = InDdPf,
        InEuroEsrPaymentInfo = InEuroEsr,
        InNonBesr = InAvisPf,
        InEuroEsrTransactions = InEuroEsr2,
        InBleMulti = InRecBle,
        InEvaMulti = InDocOv,
        InWgr = InSendFiles,
        InMail = InMailMsgs,
        InProt = InProtMulti,
        InTa820 = InIpILsvXml,
        InVgr = InBankdocCat,
        InMt535C052 = InC052,
        OutDtaFrei = OutFrei,
        OutDtaNoCtl = OutDtaOhne,
        OutDtaOne = OutDtaEinzel,
        OutDtaOneEil = OutDtaEinzelEil,
        ShipList = InShipList,
        InBillListXml = InBill,
        OutBillDownload = OutBill,
        XPasswordChange = XPwdCh,
        XLockCtr = XCtrLock,
        XInitUpload = XInitUpld,
        RcvMt940 = InMt940,
        RcvEsr = InEsr,
        RcvDd = InDdPf,
        RcvMt571 = InMt571,
        RcvEuroEsr = InEuroEsr,
        RcvAvis = InAvisPf,
        RcvExc = InExch,
        RcvPtk = InDtaPtk,
        RcvMt942Int = InMt942Intra,
        RcvAcc = InKtoXml,
        RcvMt942Vm = InMt942Vm,
        RcvDocLoc = InEDoc,
        RcvMt513 = InMt513,
        RcvMt514 = InMt515,
        RcvMt535 = InMt535,
        RcvMt536 = InMt536,
        RcvMt940Multi = InMt940Multi,
        RcvMt942Multi = InMt942Multi,
        RcvRdt = InRecBle,
        RcvDov = InDocOv,
        RcvSfl = InSendFiles,
        RcvMessage = InMailMsgs,
        RcvPtkMulti = InProtMulti,
        RcvPain002Iso = InP002,
        RcvCamtMt940001V02Iso = InC053,
        RcvCamtMt900001V02Iso = InC054,
        RcvCamt052 = InC052,
        RcvAck = InAck,
        RcvPowerPlatform = InMt566,
        ComplProfilsAml = InMt320,
        CreditReport = InMt330,
        BcDocuments = InMt350,
        EbicsHacGet = InMt590,
        EbicsChangedBDEsigs = InMt900,
        EbicsChangedTransUSer = InMt910,
        EbicsIniHpb = InMt300,
        MT940 = InMt940,
        MT942Vm = InMt942Vm,
        MT942Int = InMt942Intra,
        ESRBVR = InEsr,
        MT571 = InMt571,
        MT513 = InMt513,
        MT515 = InMt515,
        MT535 = InMt535,
        MT536 = InMt536,
        MT537 = InMt537,
        ElleliaDef211 = InExch,
        ElleliaDef216 = InDtaPtk,
        ElleliaDef222 = InLsvXml,
        ElleliaDef239 = InProtMulti,
        ElleliaDef221 = InEDoc,
        RbaCs216 = InDtaPtk,
        BriritorInd200 = InMt940,
        BriritorInd201 = InEsr,
        BriritorOld201 = InEsr,
        BriritorInd211 = InExch,
        BriritorOld210 = InFrei,
        Mt940Download = InMt940,
        EsrDownload = InEsr,
        LsvDownload = InLsvXml,
        LsvPlusEsrDownload = InLsvPlusEsr,
        LSVESR = InLsvPlusEsr,
        Dta = OutDta,
        DtaOhne = OutDtaOhne,
        PaymentStateDownload = InP002,
        EdocumentsDownload = InEDoc,
        MT940CustomerAccountStatement = InMt940,
        ESRParticipantContractType = InEsr,
        LSVParticipantContractType = InLsvXml,
        MT571AccountTypeStatus = InMt571,
        MT515IncomingTransactionList = InMt515,
        MT535CustodyAccountTransactionList = InMt535,
        MT536PortfolioTransactionList = InMt536,
        MT566ConfirmationOfTrade = InMt566,
        MT320LoanNotification = InMt320,
        MT330LoanConfirmation = InMt330,
        MT350LoanReport = InMt350,
        MT590NoteOrder = InMt590,
        MT900ConfirmationOfDebit = InMt900,
        MT910ConfirmationOfCredit = InMt910,
        MT300ConfirmationOfForeignExcange = InMt300,
        SWIFTDataExchangeFormat = InIpi,
        ProfessionalDocuments = InBankdocCat,
        BMessages = InMsgs,
        CMessages = InMailMsgs,
        DtaUpload = OutDta,
        DTAAvoUpload = OutDta,
        MT940Download = InMt940,
        BESRDownload = InEsr,
        DtaFilesUpload = OutDta,
        PainFilesUpload = OutP001,
        LsvFilesUpload = OutLsv,
        BulkPaymInlCollReq = OutDtaOhne,
        Camt53FilesDownload = InC053,
        Camt54FilesDownload = InC054,
        EdocFilesDownload = InEDoc,
        Gettje = InEsr,
        GetkAuf = InMt940,
        GetFzs = InEDoc,
        CAMT053GET = Camt53GetFilesDownload,
        CAMT054 = InC054,
        CAMT052 = InC052,
        EFinanceEZag = OutEzag,
        EFinanceEZag9xx = OutDdPf,
        EFinanceEZagEil = OutEzagExp,
        EFinanceEzagLsv = OutEzagLohn,
        EFinanceEzagLsvEil = OutEzagLohnExp,
        EfPainUpload = OutP001,
        EfPainPostUpload = OutP008,
        STypCamStmt = InC053,
        STypCAMT052 = InC052,
        EBill = InEInv,
        STAMT = InMt940,
        ESR = InEsr,
        EDOC = InEDoc,
        CAMT572 = InC052,
        CAMT573 = InC053,
        CAMT574 = InC054,
        PAIN002 = InP002,
        LSV = OutLsv,
        PAIN001 = OutP001,
        PAIN1 = OutP001,
        CAMT53 = InC053,
        CAMT54 = InC054,
        CAMT52 = InC052,
        FILE_UPLOAD = OutP001,
        FILE_UPLOAD_DTA = OutDta,
        MESSAGE_DOWNLOAD_053 = InC053,
        MESSAGE_DOWNLOAD_054 = InC054,
        MESSAGE_DOWNLOAD_940 = InMt940,
        MESSAGE_DOWNLOAD_571 = InMt571,
        MESSAGE_DOWNLOAD_ESR = InEsr,
        PAIN008 = OutP008,
        CAMT_053 = InC053,
        CAMT_054 = InC054,
        DTA_UPLOAD = OutDta,
        XML_UPLOAD = OutP001,
        Pain001 = OutP001,
        Pain008 = OutP008,
        Mt94x_STMT = InMt940,
        Mt942_STMT = InMt942Intra,
        Camt52_Reports = InC052,
        Camt53_Entries = InC053,
        Camt54_Statements = InC054,
        Pain001_CCT = OutP001,
        GetSingleCreditAdvice = InC54_ZE1,
        GetSingleDebitAdvice = InC54_ZS3,
        GetThirdpartySingleCreditAdvice = InC54_ZQR,
        GetThirdpartySingleDebitAdvice = InC54_ZRF,
        GetReturnedAdvice = InC54_ZS4,
        ePayNetDownloadList = InShipList,
        ePayNetDownlaod = InBill,
        ePayNetUpload = OutBill,
        EbicsUploadDta = OutDta,
        EbicsUpload_Valnerel_LsvPlus = OutLsv,
        EbicsDownloadMt940 = InMt940,
        EbicsDownloadEsr = InEsr,
        StatementsXml = InKtoXml,
        StatementsMt940 = InMt940,
        EDocuments = InEDoc,
        Ftn111DxiExpDtaUpload = OutDtaEil,
        Ftn200DxiMt940FileDownload = InMt940,
        Ftn201DxiEsrFileDownload = InEsr
    }
    #endregion

    #region partner
    /// <summary>
    /// Pairs of lookup keys: UsingNull and UsingExc select what a failed lookup yields, null or an
    /// exception.
    /// </summary>
    public enum PartnerSearchType
    {
        ByBcUsingNull = 0,
        ByBcUsingExc,

        ByBicUsingNull,
        ByBicUsingExc,

        ByIdUsingNull,
        ByIdUsingExc,
        // Other spellings used for the members above
        ClearingNr = ByBcUsingExc,
        ClearingNrLike = ByBcUsingNull,
        ClearingNrId = ByIdUsingExc,
        ClearingNrIdLike = ByIdUsingNull,
        Bic = ByBicUsingExc,
        BicLike = ByBicUsingNull
    }
    /// <summary>
    /// Explicit jumps leave 2 and 4 to 7 unused; BriritorOfx is 3, EFinance 4, DirectNet 5 and Sbs5 6.
    /// MiroTroBanking restarts the count at 8.
    /// </summary>
    public enum ContractTypeDTO
    {
        InterSystem = 0, // local transfer
        Ebics,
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
        QuickLink,
        // Meanings that none of the members above has
        EPS,
        CsPaymentFile,
        CsPaymentMultiDebit
    }
    #endregion

    #region Files
    public enum FilePurposeDTO
    {
        Unknown = 0,
        Internal,
        Log,
        Data,
        Admin,
        FileList,
        // Other spellings used for the members above
        A320Result = Data,
        BackOffice = Data,
        BankResult = Data,
        Clearing = Data,
        CstmCamtBatch = Data,
        DecryptedOriginalBankFile = Data,
        DownloadData = Data,
        EbankingDownloadedCommonType = Data,
        EbicsTransferFileDownload = Data,
        EkTxtResponse = Data,
        FILE_DOWNLOAD = Data,
        FILE_FOR_SIGN = Data,
        FileToClient = Data,
        FinalizedAndExported = Data,
        GetEsrCache = Data,
        Input = Data,
        Message = Data,
        MT940Standard = Data,
        Neutral = Data,
        OriginalBankFile = Data,
        Other = Data,
        OTHER = Data,
        RECEIPT_BANK = Data,
        RECEIVED = Data,
        Received = Data,
        Response = Data,
        ResponseFile = Data,
        SELLAZAInput = Data,
        Src = Data,
        Staging = Data,
        Xsrc = Data,
        IntraTransferIn = FileList,
        EbicsTransferFileUpload = Internal,
        Temporary = Internal,
        TemporaryInput = Internal,
        TmpFile = Internal,
        Transport = Internal,
        Archiving = Internal,
        PhotoTan = Internal,
        EbicsInit = Admin,
        PrintFile = Admin,
        Trace = Log
    }
    #endregion

	/// <summary>
	/// Login methods used as keys in PartnerProtocolDTO.AuthModes. Their numeric values follow
	/// declaration order, so only append new members.
	/// </summary>
	public enum AuthModeDTO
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
		MobileApp,
		// Meanings that none of the members above has
		Anonymous,
		CrontoTan,
		EbicsTest,
		Signature,
		// Other spellings used for the members above
		SoftCertificate = SoftCert,
		NetSoftCert = SoftCert,
		MTAN = MTan,
		TanEmbedded = MTan,
		TanGrid = Matrix,
		TanList = Matrix,
		HardToken = HwTokenConnected,
		Hardtoken = HwTokenConnected,
		Sentinel = HwTokenConnected,
		HardTokenNotConnected = HwTokenNotConnected,
		HardwareTokenNotConnected = HwTokenNotConnected,
		KeyFileTemporary = KeyFileNonPersistent,
		KeyFile = KeyFilePersistent,
		UserPassword = UseridPassword,
		UserIdPass = UseridPassword,
		eUserPassword = UseridPassword,
		Onba = UseridPassword,
		Standard = Ebics,
		UserPasswordCertPin = Ebics,
		Certificate = EbicsCert,
		ChipTanPhotoTan = PhotoTan,
		mAUTH = MobileApp
	}

	public enum HwTokenDTO
	{
		SellazaSentinel = 0,
		ElleliaIdentyKey,
		BriritorAccessKey,
		EIdentity,
		RsaKey,
		Cardreader
	}

	/// <summary>
	/// Ordered from full credentials down to none.
	/// </summary>
	public enum CredentialLevelDTO
    {
        All = 0,
        NoPassword,
        NoCredentials
    }
}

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
        EndSession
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
        Partial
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
        Failed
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
        BankKeysReceiveFailed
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
        Other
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
        XInit = 950     //XTYPE=950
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
        ByIdUsingExc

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
        QuickLink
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
        FileList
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
		MobileApp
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

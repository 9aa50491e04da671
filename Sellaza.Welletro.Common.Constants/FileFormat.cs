namespace Sellaza.Welletro.Common.Constants
{
    /// <summary>
    /// Format of a payment, report, statement, direct debit, e-document or container file.
    /// One format is known under several names (file checker, reader and writer factories, schema
    /// validation, viewers); these names are aliases with the same value.
    /// The block PAIN001 .. CAMT054 must stay contiguous: schema validation accepts only formats
    /// inside it (plus the container).
    /// </summary>
    public enum FileFormat
    {
        /// <summary>
        /// Unknown must stay 0, so default(FileFormat) and an unset field read as unknown. Each
        /// member without an initializer is the previous member's value plus one, so inserting a
        /// member shifts every later value.
        /// </summary>
        Unknown = 0,

        // ISO 20022 formats with schema validation (keep PAIN001 first and CAMT054 last)
        PAIN001,
        /// <summary>
        /// An alias takes its target's value and does not advance the count: PAIN001 is 1,
        /// PAIN001_DE 2, PAIN002 4, CAMT054 10. Enum.Parse accepts every alias, but ToString on an
        /// aliased value may return any of its names, so compare values, not names.
        /// </summary>
        Pain001 = PAIN001,
        pain001 = PAIN001,
        ISO200022_Pain001 = PAIN001,
        Pain001SixSID = PAIN001,
        MES1V2_1_ELLELIA = PAIN001,

        PAIN001_DE,
        PAIN001_001_03_DE = PAIN001_DE,
        Pain001DfueSepa = PAIN001_DE,
        MES1V2 = PAIN001_DE,

        PAIN001_AT,
        PAIN001_001_03_AT = PAIN001_AT,
        Pain001Sestpal_V003 = PAIN001_AT,
        MES1V2_CASH_COLLECTION = PAIN001_AT,

        PAIN002,
        Pain002 = PAIN002,
        Pain002SixSID = PAIN002,
        XmlPain002 = PAIN002,
        ISO200022_Pain002 = PAIN002,
        MES3 = PAIN002,

        PAIN008,
        pain008 = PAIN008,
        Iso20022Pain008 = PAIN008,
        Pain008SixSID = PAIN008,
        ISO20022CustomerDirectDebitPain008 = PAIN008,
        ISO20022_PAIN008_XML = PAIN008,
        ISO200022_Pain008 = PAIN008,
        MES2V2 = PAIN008,

        PAIN008_DE,
        Pain008_DE = PAIN008_DE,
        Pain008DfueSepa = PAIN008_DE,
        MES2V3 = PAIN008_DE,

        PAIN008_AT,
        Pain008_AT = PAIN008_AT,
        Pain008SestpalV003 = PAIN008_AT,
        MES2V3_CASH_COLLECTION = PAIN008_AT,

        CAMT052,
        Camt052 = CAMT052,
        CamtAChV001_052 = CAMT052,
        MES2V2_CAMT052 = CAMT052,

        CAMT053,
        Camt053 = CAMT053,
        CamtAChV001_053 = CAMT053,
        MES2V2_CAMT053 = CAMT053,

        CAMT054,
        Camt054 = CAMT054,
        Camt054xml = CAMT054,
        CAMT054_DEFAULT = CAMT054,
        CamtAChV001_054 = CAMT054,
        MES2V2_CAMT054 = CAMT054,

        // Container
        Container,
        /// <summary>
        /// Container is CAMT054 + 1, that is 11, directly after the validated block.
        /// </summary>
        ISO20022CONTAINER = Container,
        ContainerIso = Container,
        IsoContainer = Container,
        ContainerOHV019 = Container,
        /// <summary>
        /// CONTAINER has no initializer, so it is 12, a value of its own rather than an alias of
        /// Container.
        /// </summary>
        CONTAINER,

        // Payments
        DTA,
        /// <summary>
        /// DTA is 13; everything below keeps counting from here, so its values depend on every
        /// member above.
        /// </summary>
        Dta = DTA,
        CH_DTA = DTA,

        EZAG,
        Ezag = EZAG,
        CH_EZAG = EZAG,
        CREMULLSV = EZAG,

        FioXml,
        Fiop = FioXml,
        BSU_BDE_1000 = FioXml,

        DTAZV,
        CSV_FIN = DTAZV,

        DTAUS_G,
        BGS_GK = DTAUS_G,

        DTAUS,
        DtAus = DTAUS,
        /// <summary>
        /// DTAZAH is DTAUS + 1; the alias DtAus takes no number of its own.
        /// </summary>
        DTAZAH,
        Zvr,
        DtaMulti1Key8,
        DtaMulti2Key12,
        DtaMultiBankwareK5,
        DtaMultiBankwareK7,
        DtaMultiBankwareK8,
        PostchipIso,
        PostchipPayNet,
        PostchipLineLT,
        Iso20022,
        Iso20022Bc,
        SWIFTMESSB,
        CREDIT_TS1,
        BbsPostFinance,
        Bvz,
        BvR99,

        // Payment reports (protocols)
        Pain002_003_03,
        Camt029_001_03,
        XmlCamt002,

        BriritorPostFinanceAck,
        BriritorAck = BriritorPostFinanceAck,
        BRIRITORFile = BriritorPostFinanceAck,

        AutoPtkFin,
        APtkFin = AutoPtkFin,
        UKBCFIN = AutoPtkFin,

        AutoPtkSellaza,
        APtkSellaza = AutoPtkSellaza,
        BEK_WIN = AutoPtkSellaza,

        Hac,
        EBICS_Protocol = Hac,
        EBICS_VERARBEITUNGSPROTOKOLL = Hac,

        DirectNet,
        BEK_DXI = DirectNet,

        ElleliaELink,
        ElleliaElink = ElleliaELink,
        ELINK = ElleliaELink,

        Fin,
        Text,

        // Statements
        MT940,
        Mt940 = MT940,
        MT940ONLY = MT940,

        MT942,
        Mt942 = MT942,
        MT94ONLY = MT942,

        ISR,
        Isr = ISR,
        Isr5 = ISR,
        Esr = ISR,
        V11 = ISR,

        MT940ISR,
        MT94ISR,
        MT202,
        MAIL,
        Mr12,
        CAMT071,
        CamtCaba,
        Xml8XaSnsfCl07,
        XmlCamt00500109076,
        ISO20022_ACMT007_XML,

        // Direct debits
        DDZV,
        CREMUL = DDZV,

        LSV,
        Lsv = LSV,
        CH_LSV = LSV,
        BRIRITOR_LSV = LSV,

        DTAUS_L,
        BGS_LK = DTAUS_L,

        DalderioDD,
        VREFUNDSB_875 = DalderioDD,

        DalderioLSV,
        VREFUNDSB_R875 = DalderioLSV,

        CH_BDD,
        DTALSV,
        D88HJHVAUFTRAG,
        ATM_PPNFILE,
        Bez,
        BeR99,
        ISO20022CustomerDirectDebitCain011,

        // E-documents
        CreditSuisseIFT,
        CreditSuissePdf,
        FinnovaSkontoIfg,
        ZKBCAR,
        ElleliaPdf,
        MiroTroBankingACK,
        BriritorKeyDirectAccount,
        BriritorPdf,
        PostFinance,
        PostFinancePdf,
        DefaultMessageHandler,
        HSVBESR,
        BLIND_ESR,
        ValnerelRASD,
        EDOCUMENT_V2,
        EDOCUMENT_V2LC,
        EDOCUMENT_V2PROD,
        EDOCUMENT_V3,
        EDOCUMENT_V3LC,
        EDOCUMENT_V3HTDT2,
        EDOCUMENT_V3TEST,
        EDOCUMENT_V3COMP,
        EDOCUMENT_POSTQR,
        EDOCUMENT_FIS,
        EDOCUMENT_UNKNOWN,

        // EBICS signature and partner/user files
        HVZMessage,
        BSP_ZAHLUNG_ANFRAGE = HVZMessage,

        HVDMessage,
        BSP_ZAHLUNG_MELDUNG_DRUCKEN = HVDMessage,

        HTDMessage,
        BSP_BELASTUNGEN_LSV = HTDMessage
    }
}

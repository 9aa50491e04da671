namespace Sellaza.Welletro.Valnerel.CommModule.Contracts.BankProtocols.Ebics
{
    /// <summary>
    /// The values are implicit and ordinal, so inserting a member shifts every value after it.
    /// Append new members at the end if these values are stored or exchanged.
    /// </summary>
    public enum DataType
    {
        Unknown,
        MT940,
        MT940_ZK3,
        MT940_ZB2,
        MT942Intra,
        MT942Intra_ZK4,
        MT942Vm,
        MT571,
        Vmk,
        Esr,
        Esr_ZK5,
        Devisen,
        FT63,
        Dta,
        DtaOhneUnterschrift,
        LsvPlus,
        MT100,
        MT101,
        EDoc,
        EDoc_XEK,
        Camt052_C52,
        Camt053_C53,
        Camt054_C54,
        Hac,
        Pain001,
        Pain002,
        Pain008,
        DtAusIzv,
        DtAusDte,
        DtAusIzg,
        DtAusIzl,
        DtAusEcs,
        DtAusPoz,
        DtAusDtv,
        GT836,
        MTD10,
        //--------------- EBICS internal data types -----------------
        EbicsHtd,               // customer acknowledge (HTD, HAA)
        EbicsHkd,               // customer acknowledge (HKD)
        EbicsHaa,               // customer acknowledge (HAA)
        EbicsHpd,               // bank parameters
        EbicsHev,               // host capabilities
        EbicsPtk,               // procotol status info
        EbicsHvu,                       // VU status
        EbicsHvz,                       // time-delayed VU status
        EbicsHvd,                       // VU status details
        EbicsHvt,                       // transaction details
        EbicsHve,                       // VU endorsement info
        EbicsHvs,                       // cancellation status info
        EbicsBka,               // bank==>customer acknowledge (HTD, HAA)
        EbicsSpr,               // revoked VU status
        EbicsHcs,                       // PSD transaction details
        EbicsInAOT,             // initialization of OSDD direct scheme (pain.008.003.01.xx.AOT)
        EbicsInCIZ,             // upload of OSDD B2B scheme (pain.008.001.02.xx.CIZ)
        EbicsOutCCM,            // MT940 structure camt.053.001-01_B_CH_CCM
        EbicsOutCCT,            // outgoing credit transfer (CCT)
        EbicsOutCCU,            // incoming credit transfer (CCU)
        EbicsOutAZV,            // payment slip (AZV)
        EbicsOutDTE,            // MT940 structure pain.001.003.01.xx_DTE
        EbicsOutCDB,            // camt.054.001.02.CDB.DTE
        EbicsOutCDD,            // camt.054.001.02.CDD.DTE
        EbicsOutCD1,            // camt.054.001.02.CD1.DTE
        EbicsOutCDC,            // camt.054.001.02.CDC.DTE
        EbicsOutCCC,            // MT940 (Z53) virtuell == >camt.053.001.0xCDIV
        EbicsOutC1C,            // camt.052.001.02.C1C.DTE
        EbicsOutC2C,            // camt.052.001.02.C2C.DTE
        EbicsOutCIP,            // pain.007.001.02.CIP.DTE
        EbicsOutXVE,            // Brief an Kunde
        EbicsOutAOT,            // pain.002.001.03.DAT.AOT.DT
        /// <summary>
        /// The camt members below are keyed by message type and service configuration code.
        /// </summary>
        camt_053_Z53,           // camt.053, Service Config Z53
        camt_052_Z52,           // camt.052, Service Config Z52
        camt_054_Z54,           // camt.054, Service Config Z54
        camt_054_ZS2,           // camt.054, Service Config ZS2
        camt_054_ZS3,           // camt.054, Service Config ZS3
        camt_054_ZS4,           // camt.054, Service Config ZS4
        camt_053_C53,           // camt.053, Service Config C53
        camt_052_C52,           // camt.052, Service Config C52
        camt_054_C54,           // camt.054, Service Config C54
        camt_C5N_zip,           // Zip(camt.053, C53)
        /// <summary>
        /// Raiffeisen variants of camt.052 and camt.053, which differ by whether transaction
        /// details and ESR transactions are included.
        /// </summary>
        camt_052_Raiff_mitDetails_ohneEsr_auchOhne,             // camt.052.001.02, RAIFF_BALTCAMT052TRANSDETAIL (inkl. Detail)
        camt_052_Raiff_mitDetails_ohneEsr,                                              // camt.052.001.02, RAIFF_BALTCAMT052TRANSDETAIL (inkl. Detail, ohne ESR Tx)
        camt_052_Raiff_ohneDetails_ohneEsr_auchOhne,    // camt.052.001.02, RAIFF_BALTCAMT052MINEXT (ohne Detail)
        camt_052_Raiff_ohneDetails_ohneEsr,                             // camt.052.001.02, RAIFF_BALTCAMT052MINEXT (ohne Detail, ohne ESR Tx)
        camt_053_Raiff_mitDetails_ohneEsr_auchOhne,             // camt.053.001.02, RAIFF_BALTCAMT053TRANSDETAIL (inkl. Detail)
        camt_053_Raiff_mitDetails_ohneEsr,                                              // camt.053.001.02, RAIFF_BALTCAMT053TRANSDETAIL (inkl. Detail, ohne ESR Tx)
        camt_053_Raiff_ohneDetails_ohneEsr_auchOhne,    // camt.053.001.02, RAIFF_BALTCAMT053MINEXT (ohne Detail)
        camt_053_Raiff_ohneDetails_ohneEsr,                             // camt.053.001.02, RAIFF_BALTCAMT053MINEXT (ohne Detail, ohne ESR Tx)
        /// <summary>
        /// Raiffeisen camt.054 notifications, delivered as zip archives.
        /// </summary>
        camt_054_Raiff_Zip_ESR,                                                                 // Zip(camt.054.001.02, RAIFFF_BALTCAMT054 (e_bill_paid))
        camt_054_Raiff_Zip_LSV,                                                                 // Zip(camt.054.001.02, RAIFFF_BALTCAMT054 (Parceiro))
        camt_054_Raiff_Zip_Belastungen,                                                 // Zip(camt.054.001.02, RAIFFF_BALTCAMT054 (Belastungen-Gutschriften))
        camt_054_Raiff_Zip_SonsGutschr,                                                 // Zip(camt.054.001.02, RAIFFF_BALTCAMT054 (Diverse/Sonstige Gutschriften))
	}
}

/*
 * Holds fixed settings for one family of bank sites. A general group comes first, with the section
 * name, encoding, a date label and the file type. One block per bank follows, and its constants
 * end in the number from the region heading. Each block gives a display name, a short name, the
 * host as FQDN and usually again as URL, and server paths for password login, certificate login
 * and the customer client. Some blocks also give soft-certificate activation and login paths. A
 * closing block holds name and URL templates, each with one {0} placeholder.
 */
namespace Sellaza.Welletro.Valnerel.CommModule.Jobs.MiroTroBanking
{
    public static class SellazaConstants
    {
        #region General

        /// <summary>
        /// Section name shared with the other SellazaConstants class.
        /// </summary>
        public const string SECTION = "Melbetra";
        /// <summary>
        /// ISO-8859-1 and ISO-8859-15 share most characters but not all; the euro sign exists only
        /// in ISO-8859-15, so text encoded with one may not decode the same with the other.
        /// </summary>
        public const string ENCODING = "ISO-8859-1";
        
        /// <summary>
        /// The ü is a single byte in ISO-8859-1, and the trailing colon is part of the value.
        /// </summary>
        public const string EXECUTION_DATE = "Ausführungsdatum:";
        /// <summary>
        /// Same text as FILE_TYPE_DTA in CyberIbisConstants and in the other SellazaConstants
        /// class.
        /// </summary>
        public const string FILE_TYPE_DTA = "AUTO.PTK.SELLAZA";
        
        #endregion

        #region SELLAZA.Model Bank (444)
        
        public const string BANK_NAME_444 = "SELLAZA.Model Bank";
        public const string BANK_SHORT_NAME_444 = "CLXM";

        /// <summary>
        /// FQDN and URL hold the same host text here and in most blocks; they are separate
        /// constants, so an edit to one leaves the other unchanged.
        /// </summary>
        public const string FQDN_444 = "e-banking.modelbank.example";
        public const string URL_444 = "e-banking.modelbank.example";
        
        /// <summary>
        /// Paths start with a slash and FQDN values end without one, so FQDN plus path joins with
        /// exactly one slash, e.g. FQDN_444 followed by /mdbLogin.
        /// </summary>
        public const string AUTHENTICATION_PATH_444 = "/mdbLogin";
        public const string SENTINEL_AUTH_PATH_444 = "/mdbCertLogin";
        /// <summary>
        /// In every block that has both, the SENTINEL client path equals CLIENT_PATH, and the
        /// SENTINEL auth path is the certLogin variant of the login path, except in the 8710 block,
        /// where the two login paths are the same string.
        /// </summary>
        public const string SENTINEL_CLIENT_PATH_444 = "/mdbClientCustomer/ibf";
        public const string CLIENT_PATH_444 = "/mdbClientCustomer/ibf";
        /// <summary>
        /// Only the 444, 770, 778, 781, 784, 8440 and 80001 blocks define soft-certificate paths.
        /// </summary>
        public const string SOFT_CERT_ACTIVATION_PATH_444 = "/mdbSoftCertActivation";
        public const string SOFT_CERT_AUTHENTICATION_PATH_444 = "/mdbSoftCertLogin";

        #endregion

        #region Aargauische Kantonalbank (761)
        
        public const string BANK_NAME_761 = "Aargauische Kantonalbank";
        public const string BANK_SHORT_NAME_761 = "AKB";

        public const string FQDN_761 = "eb.akb.ch";
        public const string URL_761 = "eb.akb.ch";
        
        /// <summary>
        /// This block defines no soft-certificate paths, so a reference to
        /// SOFT_CERT_ACTIVATION_PATH_761 would not compile.
        /// </summary>
        public const string AUTHENTICATION_PATH_761 = "/akbLogin";
        public const string SENTINEL_AUTH_PATH_761 = "/akbCertLogin";
        public const string SENTINEL_CLIENT_PATH_761 = "/akbClientCustomer/ibf";
        public const string CLIENT_PATH_761 = "/akbClientCustomer/ibf";
        
        #endregion
        
        #region Basellandschaftliche Kantonalbank (769)
        
        public const string BANK_NAME_769 = "Basellandschaftliche Kantonalbank";
        public const string BANK_SHORT_NAME_769 = "BLKB";

        /// <summary>
        /// No URL_769 exists; this is the only block with an FQDN but no URL.
        /// </summary>
        public const string FQDN_769 = "ebanking.blkb.ch";
        
        public const string AUTHENTICATION_PATH_769 = "/blkbLogin";
        public const string SENTINEL_AUTH_PATH_769 = "/blkbCertLogin";
        public const string SENTINEL_CLIENT_PATH_769 = "/blkbClientCustomer/ibf";
        public const string CLIENT_PATH_769 = "/blkbClientCustomer/ibf";
        
        #endregion
        
        #region Basler Kantonalbank (770)
        
        public const string BANK_NAME_770 = "Basler Kantonalbank";
        public const string BANK_SHORT_NAME_770 = "BKB";

        public const string FQDN_770 = "ebanking.bkb.ch";
        public const string URL_770 = "ebanking.bkb.ch";
        
        /// <summary>
        /// Lower-casing the short name gives the path prefix in the 761, 769, 778 and 8440 blocks,
        /// but not here, so paths cannot in general be derived from BANK_SHORT_NAME.
        /// </summary>
        public const string AUTHENTICATION_PATH_770 = "/baslerkbLogin";
        public const string SENTINEL_AUTH_PATH_770 = "/baslerkbCertLogin";
        public const string SENTINEL_CLIENT_PATH_770 = "/baslerkbClientCustomer/ibf";
        public const string CLIENT_PATH_770 = "/baslerkbClientCustomer/ibf";
        public const string SOFT_CERT_ACTIVATION_PATH_770 = "/baslerkbSoftCertActivation";
        public const string SOFT_CERT_AUTHENTICATION_PATH_770 = "/baslerkbSoftCertLogin";

        #endregion
        
        #region Luzerner Kantonalbank (778)
        
        public const string BANK_NAME_778 = "Luzerner Kantonalbank";
        public const string BANK_SHORT_NAME_778 = "LUKB";
        
        public const string FQDN_778 = "inba.lukb.ch";
        public const string URL_778 = "inba.lukb.ch";
        
        public const string AUTHENTICATION_PATH_778 = "/lukbLogin";
        public const string SENTINEL_AUTH_PATH_778 = "/lukbCertLogin";
        /// <summary>
        /// The customer path here omits the ClientCustomer wording that most blocks use.
        /// </summary>
        public const string SENTINEL_CLIENT_PATH_778 = "/lukbCustomer/ibf";
        public const string CLIENT_PATH_778 = "/lukbCustomer/ibf";
        public const string SOFT_CERT_ACTIVATION_PATH_778 = "/lukbSoftCertActivation";
        public const string SOFT_CERT_AUTHENTICATION_PATH_778 = "/lukbSoftCertLogin";
        
        #endregion
        
        #region St. Galler Kantonalbank (781)

        public const string BANK_NAME_781 = "St. Galler Kantonalbank";
        public const string BANK_SHORT_NAME_781 = "SGKB";

        public const string FQDN_781 = "www.onba.ch";
        public const string URL_781 = "www.onba.ch";
        
        /// <summary>
        /// Login and soft-certificate paths carry no bank prefix and are the same as in the 784
        /// block, so between 781 and 784 only names, hosts and client paths differ.
        /// </summary>
        public const string AUTHENTICATION_PATH_781 = "/login";
        public const string SENTINEL_AUTH_PATH_781 = "/certLogin";
        public const string SENTINEL_CLIENT_PATH_781 = "/sgkbClientCustomer/ibf";
        public const string CLIENT_PATH_781 = "/sgkbClientCustomer/ibf";
        public const string SOFT_CERT_ACTIVATION_PATH_781 = "/softCertActivation";
        public const string SOFT_CERT_AUTHENTICATION_PATH_781 = "/softCertLogin";
        
        #endregion
        
        #region Thurgauer Kantonalbank (784)
        
        public const string BANK_NAME_784 = "Thurgauer Kantonalbank";
        public const string BANK_SHORT_NAME_784 = "TGLB";

        public const string FQDN_784 = "banking.tkb.ch";
        public const string URL_784 = "banking.tkb.ch";
        
        public const string AUTHENTICATION_PATH_784 = "/login";
        public const string SENTINEL_AUTH_PATH_784 = "/certLogin";
        public const string SENTINEL_CLIENT_PATH_784 = "/tgkbClientCustomer/ibf";
        public const string CLIENT_PATH_784 = "/tgkbClientCustomer/ibf";
        public const string SOFT_CERT_ACTIVATION_PATH_784 = "/softCertActivation";
        public const string SOFT_CERT_AUTHENTICATION_PATH_784 = "/softCertLogin";
        
        #endregion

        #region Baloise Bank SoBa (8334)
        
        public const string BANK_NAME_8334 = "Baloise Bank SoBa";
        public const string BANK_SHORT_NAME_8334 = "SOBA";

        /// <summary>
        /// No soft-certificate paths; every path in this block starts with /ibf.
        /// </summary>
        public const string FQDN_8334 = "sobanet.baloise.ch";
        public const string URL_8334 = "sobanet.baloise.ch";
        
        public const string AUTHENTICATION_PATH_8334 = "/ibfLogin";
        public const string SENTINEL_AUTH_PATH_8334 = "/ibfCertLogin";
        public const string SENTINEL_CLIENT_PATH_8334 = "/ibfClientCustomer/ibf";
        public const string CLIENT_PATH_8334 = "/ibfClientCustomer/ibf";
        
        #endregion
        
        #region Bank Coop AG 8440
        
        public const string BANK_NAME_8440 = "Bank Coop AG";
        public const string BANK_SHORT_NAME_8440 = "COOP";

        public const string FQDN_8440 = "onlinebanking.bankcoop.ch";
        public const string URL_8440 = "onlinebanking.bankcoop.ch";
        
        public const string AUTHENTICATION_PATH_8440 = "/coopLogin";
        public const string SENTINEL_AUTH_PATH_8440 = "/coopCertLogin";
        public const string SENTINEL_CLIENT_PATH_8440 = "/coopClientCustomer/ibf";
        public const string CLIENT_PATH_8440 = "/coopClientCustomer/ibf";
        public const string SOFT_CERT_ACTIVATION_PATH_8440 = "/coopSoftCertActivation";
        public const string SOFT_CERT_AUTHENTICATION_PATH_8440 = "/coopSoftCertLogin";
        
        #endregion
        
        #region Bank CIC (SCHWEIZ) AG (8710)
        
        public const string BANK_NAME_8710 = "Bank CIC (SCHWEIZ) AG";
        public const string BANK_SHORT_NAME_8710 = "CIC";
        
        public const string FQDN_8710 = "ebanking.cic.ch";
        public const string URL_8710 = "ebanking.cic.ch";
        
        /// <summary>
        /// Paths carry a /fr/ segment; the password and certificate login paths are one string, and
        /// so are the two client paths.
        /// </summary>
        public const string AUTHENTICATION_PATH_8710 = "/fr/authentification";
        public const string SENTINEL_AUTH_PATH_8710 = "/fr/authentification";
        public const string SENTINEL_CLIENT_PATH_8710 = "/fr/teletrans";
        public const string CLIENT_PATH_8710 = "/fr/teletrans";
        
        #endregion
        
        #region Raiffeisenbank/RE (80001)
     
        
        public const string BANK_NAME_80001 = "Raiffeisenbank";
        public const string BANK_SHORT_NAME_80001 = "RE";
        
        public const string FQDN_80001 = "ebanking.raiffeisen.ch";
        /// <summary>
        /// URL_80001 ends in a slash while FQDN_80001 does not; joining a path that starts with a
        /// slash works cleanly with the FQDN, e.g. FQDN_80001 followed by /certLogin.
        /// </summary>
        public const string URL_80001 = "ebanking.raiffeisen.ch/";
        
        /// <summary>
        /// This block has no AUTHENTICATION_PATH or CLIENT_PATH constants, only certificate and
        /// soft-certificate paths.
        /// </summary>
        public const string SENTINEL_AUTH_PATH_80001 = "/certLogin";
        public const string SOFT_CERT_ACTIVATION_PATH_80001 = "/softCertActivation";
        public const string SOFT_CERT_AUTHENTICATION_PATH_80001 = "/softCertLogin";
        /// <summary>
        /// The only server-type constant in the class; no other block defines one.
        /// </summary>
        public const int SERVER_TYPE_80001 = 3;
        #endregion

        #region Default
        
        /// <summary>
        /// A format template with one placeholder: string.Format with 1234 returns the template
        /// text with 1234 in place of {0}.
        /// </summary>
        public const string BANK_NAME_TEMPLATE_DEFAULT = "hmi.e.banking Institut {0}";
        /// <summary>
        /// Unlike the two templates this takes no argument, so it stays the same for any value
        /// passed to them.
        /// </summary>
        public const string BANK_SHORT_NAME_DEFAULT = "hmi";

        public const string URL_TEMPLATE_DEFAULT = "www.{0}.hmi.e.banking.ch";

        #endregion
    }
}

/*
 * Holds fixed values for one bank's offline-client interface: a host with relative app paths for
 * login, service calls and logout, plus the transaction names of each login step. It also holds
 * transaction ID seeds, success response codes, file status and option strings, an App.config key
 * and length limits. The login groups run in parallel, so each login transaction name has a seed
 * and a success code beside it, e.g. DxiLoginChallenge with seed 4713 and code 3.
 */
namespace Sellaza.Welletro.Valnerel.CommModule.Jobs.DirectNet
{
    public static class DxiConstants
    {
        #region Urls

        /// <summary>
        /// The APP paths are relative and are joined to this host.
        /// </summary>
        // Result codes of a Dxi login step; the next request of the login takes the code as its
        // RequestCode (see RequestCode).
        public const int Success = 0;
        public const int ErrorChallenge = 1;
        public const int ErrorContractNeeded = 2;
        public const int ErrorAmbiguousContract = 3;
        public const int ErrorNewPasswordRequired = 4;

        /// <summary>
        /// Host only, with no scheme; the app paths below have no leading slash, so a join needs
        /// one, giving host/dn/c/d/logout.do for logout.
        /// </summary>
        public const string URL_DIRECT_NET = "offlineclient.directnet.com";
        /// <summary>
        /// The login path holds the segment dxi21 while the service interface path holds dxi20, so
        /// the two cannot be built from one shared prefix.
        /// </summary>
        public const string URL_LOGIN_APP = "dn/c/cls/dxi21/xmlauth";
        public const string URL_SERVICE_INTERFACE_APP = "dn/c/d/dxi20/serviceinterface.do";
        public const string URL_LOGOUT_APP = "dn/c/d/logout.do";

        #endregion

        #region General

        public const string SW_CODE_DEFAULT_VALUE = "rO0ABXQABFNXT1g=";
        /// <summary>
        /// 34 is one less than TransactionIdMaxLength (35); the two are separate constants, and
        /// changing one leaves the other as it is.
        /// </summary>
        public const int TRANSACTION_ID_LENGTH = 34;
        /// <summary>
        /// Same text as URL_LOGOUT_APP; editing one does not change the other.
        /// </summary>
        public const string LOGOUT_APP = "dn/c/d/logout.do";

        #endregion General

        #region Login

        public const string LOGIN_CONTRACT_PWD_TRANSACTION = "DxiLogin";
        public const string LOGIN_TOKEN_TRANSACTION = "DxiLoginTokenSelection";
        public const string LOGIN_CHALLENGE_TRANSACTION = "DxiLoginChallenge";
        public const string LOGIN_CHANGE_INITIAL_PWD_TRANSACTION = "DxiLoginChangeInitialPassword";
        public const string LOGIN_CONTRACT_COLLECTION_SELECTION_TRANSACTION = "DxiLoginContractCollectionSelection";

        #endregion Login

        #region Transactions

        public const string TRANSACTION_ZED = "zed";
        public const string TRANSACTION_MT940 = "mt940";
        public const string TRANSACTION_DTA = "dta";

        #endregion Transactions

        #region TransactionIdStartSeed

        /// <summary>
        /// The seeds 4711 to 4715 follow the order of the five login transactions above, one each.
        /// </summary>
        public const string TRANSACTION_ID_START_SEED_LOGIN_CONTRACT_PWD = "4711";
        public const string TRANSACTION_ID_START_SEED_LOGIN_TOKEN = "4712";
        public const string TRANSACTION_ID_START_SEED_LOGIN_CHALLENGE = "4713";
        public const string LOGIN_CHANGE_INITIAL_PWD_TRANSACTION_ID_START_SEED = "4714";
        public const string TRANSACTION_ID_START_SEED_LOGIN_CONTRACT_COLLECTION_SELECTION = "4715";
        /// <summary>
        /// These seeds mix digits and words, and TRANSACTION_ID_START_SEED_UPDATE_MT940_FILE has
        /// the same text as TRANSACTION_MT940; the longest seed has 10 characters, well within
        /// TransactionIdMaxLength.
        /// </summary>
        public const string TRANSACTION_ID_START_SEED_GET_FILE_LIST = "9";
        public const string TRANSACTION_ID_START_SEED_GET_FILE = "GetFiles";
        public const string TRANSACTION_ID_START_SEED_UPDATE_ESR_FILE = "UpdFStatus";
        public const string TRANSACTION_ID_START_SEED_UPDATE_MT940_FILE = "mt940";

        #endregion TransactionIdStartSeed

        #region Response-Codes

        public const int RESPONSE_CODE_SUCCESS_LOGIN_USERID_PWD = 1;
        public const int RESPONSE_CODE_SUCCESS_LOGIN_TOKEN = 2;
        public const int LOGIN_CHALLENGE_SUCCESS_RESPONSE_CODE = 3;
        /// <summary>
        /// Success codes differ per login transaction: 1 for contract and password, 2 for token, 3
        /// for challenge, 5 for changing the initial password and 0 here, so a reply must be
        /// checked against the code of the transaction that was sent.
        /// </summary>
        public const int LOGIN_CONTRACT_COLLECTION_SELECTION_SUCCESS_RESPONSE_CODE = 0;
        public const int RESPONSE_CODE_SUCCESS_LOGIN_CHANGE_INITIAL_PWD = 5;

        #endregion

        #region File status

        public const string FILE_STATUS_NEW = "new";

        #endregion

        #region File confirm types

        public const string DTA_EXECUTION_TYPE_EXPRESS = "express";
        public const string DTA_EXECUTION_TYPE_NORMAL = "normal";

        #endregion

        #region Download options

        public const string DOWNLOAD_OPTION_SINGLE_FILE = "singleFile";

        #endregion
        
        #region App.config

        public const string DO_NOT_CONFIRM_DOWNLOAD_APP_CONFIG_KEY = "doNotConfirmDownloads";

        #endregion

        #region Max length

        /// <summary>
        /// Limits in characters: 150 for file names, 35 for transaction IDs and 30 for aliases.
        /// </summary>
        public const int FilenameMaxLength = 150;
        public const int TransactionIdMaxLength = 35;
        public const int AliasMaxLength = 30;

        #endregion

    }
}

/*
 * Holds fixed values for building statements, requests and file names, and an abstract service
 * base that derived strategies extend. BriritorBase passes its four dependencies straight to
 * BaseService and adds two header helpers: one builds a zero-padded transaction ID whose width
 * comes from BriritorOfxConstants.TRANSACTION_ID_LENGTH, and one maps three-letter language codes
 * to culture names.
 */
using XHelper.ServiceContracts;
using Sellaza.Welletro.Valnerel.CommModule.Contracts.Common.IO;
using Sellaza.Welletro.Valnerel.CommModule.Common.Util;
using Sellaza.Welletro.Valnerel.DataContracts;
using Sellaza.Welletro.Valnerel.CommModule.Contracts.BankProtocols;
using System.Security.Cryptography.X509Certificates;
using Sellaza.Welletro.Valnerel.InternalContracts;
using Newtonsoft.Json;

namespace Sellaza.Welletro.Valnerel.CommModule.Jobs.BriritorOfx
{
    public static class Mt940Constants
    {
        public static readonly string REFERENCE = "NONREF";
        public static readonly string BUCHUNGSSCHLUESSEL = "    ";
        public static readonly string BALANCE_TYPE = "F";
    }

    #region BriritorBASE Class

    /// <summary>
    ///     Provides an abstract base class for the BRIRITOR specific strategy implementations.
    /// </summary>
    public abstract class BriritorBase : BaseService
    {
        /// <summary>
        /// Keeps no state of its own, so derived classes can call both helpers with no setup.
        /// </summary>
        protected BriritorBase(IValnerelIntraService valnerelIntraService, IHelperManager specificPlatform,
                          IValnerelLogManager valnerelLogger, LogType logType)
            : base(valnerelIntraService, specificPlatform, valnerelLogger, logType)
        { }

        #region Header related methods

        /// <summary>
        ///  Transaction ID .
        /// The counter left-padded with zeros to 36 chars.
        /// </summary>
        protected string GetTransactionId(int transactionIdCounter)
        {
            // The zero count is the target width minus the counter's digit count; for counter 123
            // that is 36 - 3 = 33.
            int replacementLength = BriritorOfxConstants.TRANSACTION_ID_LENGTH - transactionIdCounter
                .ToString().Length;
            // The seed "0" counts toward replacementLength, so the run of zeros is exactly that
            // long and the result is 36 characters, such as 33 zeros followed by "123".
            return "0".PadRight(replacementLength, '0') + transactionIdCounter.ToString();
        }

        /// <summary>
        /// Maps the three-letter codes that BriritorOfxJob.SetData produces to culture names for the
        /// language header.
        /// </summary>
        protected string GetLanguageHeaderValue(string languageCode)
        {
            // Matching is exact and case-sensitive, so "eng", null or any unlisted code goes to
            // the default and yields de-CH.
            switch(languageCode) 
            {
                case "ENG":    
                {
                    return "en-US" ;
                }          
                case "GER":    
                {
                    return "de-CH" ;
                }      
                case "ITA":    
                {
                    return "it-CH" ;
                }        
                case "FRA":    
                {
                    return "fr-CH" ;
                }         
                default:    
                {
                    return "de-CH" ;
                }         
            }
        }

        #endregion
    }

    #endregion

    #region BriritorOfxConstants
    
    public static class BriritorOfxConstants
    {
        public static readonly string ENCODING = "UTF-8";

        /// <summary>
        /// Sets the total width of the IDs that BriritorBase.GetTransactionId returns.
        /// </summary>
        public const int TRANSACTION_ID_LENGTH = 36;
        public static readonly string SW_CODE_DEFAULT_VALUE = "VALNEREL";
        public static readonly string SW_VERSION_DEFAULT_VALUE = "2.1.50.0";

        /// <summary>
        /// The leading .\\ makes this path relative to the process's current working directory.
        /// </summary>
        public const string BRIRITOR_INI_FILE_NAME = ".\\BriritorPhoenix.Ini";

        public const string FILE_TYPE_DTA = "AUTO.PTK.OFX";
        public const string IN_MT940_FILE_NAME = "AccStmts.Ofx";
        public const string IN_MT942VM_FILE_NAME = "AccVM.Ofx";
        public const string OFX_FILE_EXTENSION = "OFX.STMTS";

        public static readonly string USER_AGENT = "OFXAPI";
        public static readonly string USER_AGENT_ACCESS_KEY = "OFX Client";
    }

    #endregion
}

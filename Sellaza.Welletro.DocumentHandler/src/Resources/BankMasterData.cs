/*
 * Keeps one shared, lazily loaded list of bank master data entries and answers lookups against it
 * by name, clearing number, BIC and QR clearing number. The first read of ListBankenstamm while
 * the list is null or empty runs LoadItems. LoadItems tries its sources in order: the file at
 * FilePath, the FTP location in FtpPath, a file named by DefaultFileName, and then an embedded
 * manifest resource. BankMasterReader parses the chosen stream and hands each record to
 * ImportHandler, which appends it to the shared list. Assigning a different FilePath or FtpPath
 * clears the list, so the next lookup reloads it.
 */
using System.Linq;

namespace Sellaza.Welletro.DocumentHandler.Resources
{
    public static class BankMasterData
    {
        #region Public Datafields

        /// <summary>
        /// Used only when GetDataFromFtp is called with a null path; LoadItems passes FtpPath and
        /// only when it is non-empty, so this value applies to direct callers alone.
        /// </summary>
        public static string DefaultFtpPath = "ftp://sic.ch/bcbankenstamm.txt";

        #endregion Public Datafields

        #region Private Datafields

        /// <summary>
        /// First source tried by LoadItems; it is skipped when empty or when no file exists there.
        /// </summary>
        private static string filePath;

        /// <summary>
        /// Null means not loaded. LoadItems sets it to a new list before parsing so that
        /// ImportHandler fills this same instance.
        /// </summary>
        private static System.Collections.Generic.List<BankMasterDataItem> listBankenstamm;

        private static string ftpPath;

        /// <summary>
        /// A relative name, so File.Exists and OpenRead resolve it against the process's current
        /// directory.
        /// </summary>
        private static string DefaultFileName = "bcbankenstamm";

        #endregion Private Datafields

        #region Public Properties

        public static System.Collections.Generic.List<BankMasterDataItem> ListBankenstamm
        {
            get
            {
                // An empty list also triggers a reload, so a load that yielded no records is
                // retried on every access, going through all sources again.
                if (listBankenstamm == null || !listBankenstamm.Any())
                {
                    LoadItems();
                }

                return listBankenstamm;
            }

            private set
            {
                listBankenstamm = value;
            }
        }

        public static string FilePath
        {
            get
            {
                return filePath;
            }

            set
            {
                // Any change, including the first assignment, drops the cached list; assigning the
                // same path again keeps it.
                if (filePath == null || filePath != value)
                {
                    listBankenstamm = null;
                }

                filePath = value;
            }
        }

        public static string FtpPath
        {
            get
            {
                return ftpPath;
            }
            set
            {
                // Same rule as FilePath: a changed FTP location forces the next access to reload.
                if (ftpPath == null || ftpPath != value)
                {
                    listBankenstamm = null;
                }

                ftpPath = value;
            }
        }

        #endregion Public Properties

        #region Public methods

        /// <summary>
        /// Returns a list of bank master data based on their names
        /// </summary>
        /// <param name="name"></param>
        /// <returns></returns>
        public static System.Collections.Generic.List<BankMasterDataItem> GetBanklistByName(string name)
        {
            // Case-insensitive substring match, so an empty name matches every entry because
            // IndexOf finds it at position 0.
            return ListBankenstamm.Where(x => x.BankName.IndexOf(name, System.StringComparison.InvariantCultureIgnoreCase) != -1).ToList();
        }

        /// <summary>
        /// Returns bank master data based on their IIDs (clearing numbers)
        /// </summary>
        /// <param name="iid">The IID</param>
        /// <returns></returns>
        public static BankMasterDataItem GetBankByIID(int iid)
        {
            // Matches either the current or the new clearing number; a null BcNumberNew never
            // equals an int. The first entry in load order wins.
            return ListBankenstamm.FirstOrDefault(x => x.BcNumber == iid || x.BcNumberNew == iid);
        }

        /// <summary>
        /// Returns the bank master data for a bic or null if there is no bank to the bic
        /// </summary>
        /// <param name="bic"></param>
        /// <returns></returns>
        public static BankMasterDataItem GetBankByBic(string bic)
        {
            if (string.IsNullOrEmpty(bic))
            {
                return null;
            }

            // Contains makes this a substring match, so a shorter code such as an 8-character BIC
            // finds an entry stored with an 11-character address. Entries marked QR in either the
            // SIC or the euroSIC field are excluded.
            return ListBankenstamm.FirstOrDefault(x => x.SwiftAddress.Contains(bic) && (x.SicType != SicType.ParticipationQR && x.EuroSicType != EuroSicType.ParticipationQR));
        }

        /// <summary>
        /// Returns the name of a bank according to its clearing number (IID) or null if there is no bank to the clearing number
        /// </summary>
        /// <param name="clearingNumber"></param>
        /// <returns></returns>
        public static string GetBankName(int clearingNumber)
        {
            // Only BcNumber is compared here, unlike GetBankByIID, so a number present only as
            // BcNumberNew returns null.
            var data = ListBankenstamm.FirstOrDefault(x => x.BcNumber == clearingNumber);

            return data != null ? data.BankName : null;
        }

        /// <summary>
        /// Returns the clearing number for a bic or null if there is no bank to BIC
        /// </summary>
        /// <param name="bic"></param>
        /// <param name="headQuarter"></param>
        /// <returns></returns>
        public static int? GetClearingNumberByBic(string bic, bool headQuarter = false)
        {
            if (string.IsNullOrEmpty(bic))
            {
                return null;
            }

            var bankMasterDataItem = GetBankByBic(bic);

            if (bankMasterDataItem == null)
            {
                return null;
            }

            // With headQuarter set, the entry's headquarter number is returned in place of its own
            // clearing number.
            if (headQuarter)
            {
                return bankMasterDataItem.BcNumberHQ;
            }

            return bankMasterDataItem.BcNumber;
        }

        /// <summary>
        /// Gets the headquarter clearing number for the branch clearingNumber
        /// </summary>
        /// <param name="clearingNumber"></param>
        /// <returns></returns>
        public static int? GetClearingNumberHeadquarter(int clearingNumber)
        {
            // Uses the same match as GetBankByIID, so both a current and a new number resolve to
            // the entry's BcNumberHQ.
            var bankMasterDataItem = ListBankenstamm.FirstOrDefault(x => x.BcNumber == clearingNumber || x.BcNumberNew == clearingNumber);

            if (bankMasterDataItem == null)
            {
                return null;
            }

            return bankMasterDataItem.BcNumberHQ;
        }

        /// <summary>
        /// Returns the BIC for a clearing number or null if there is no bank to the number exists
        /// </summary>
        /// <param name="clearingNumber"></param>
        /// <param name="headQuarter"></param>
        /// <returns></returns>
        public static string GetBicByClearingNumber(int clearingNumber, bool headQuarter = false)
        {
            // Entries with a SWIFT address are preferred; if none exists at this clearing number,
            // any entry with it is taken. A null SwiftAddress passes this filter.
            var bankMasterDataItem = ListBankenstamm.Where(x => x.SwiftAddress != string.Empty && x.BcNumber == clearingNumber).FirstOrDefault()
                ?? ListBankenstamm.FirstOrDefault(x => x.BcNumber == clearingNumber);

            if (bankMasterDataItem == null)
            {
                return null;
            }

            // An entry without a SWIFT address forces the headquarter path whatever the caller
            // passed.
            if (string.IsNullOrEmpty(bankMasterDataItem.SwiftAddress))
            {
                headQuarter = true;
            }

            if (headQuarter)
            {
                int headQuarderClearingNumber = bankMasterDataItem.BcNumberHQ;

                // Needs an entry whose BcNumber is the headquarter number and whose type is
                // Headquarter. Example: branch 1234 with an empty address and BcNumberHQ 1000
                // returns the address of the Headquarter-type entry numbered 1000, or null if
                // there is none.
                bankMasterDataItem = ListBankenstamm.FirstOrDefault(x => x.SwiftAddress != string.Empty && (x.BcNumber == headQuarderClearingNumber && x.BcNumberType == BcType.Headquarter));

                if (bankMasterDataItem == null)
                {
                    return null;
                }

                return bankMasterDataItem.SwiftAddress;
            }

            return bankMasterDataItem.SwiftAddress;
        }

        /// <summary>
        /// Returns the clearingnumber(IID) for a QR-clearing number or null if the clearing number is no qr clearingnumber
        /// </summary>
        /// <param name="qrIID"></param>
        /// <returns></returns>
        public static int? GetIIDByQRIID(int qrIID)
        {
            // Only 30000 through 31999 inclusive count as QR numbers: 30000 proceeds, while 29999
            // or 32000 return null.
            if (qrIID < 30000 || qrIID > 31999)
            {
                return null;
            }

            var bank = GetBankByIID(qrIID);

            if (bank == null || string.IsNullOrWhiteSpace(bank.SwiftAddress))
            {
                return null;
            }

            // GetBankByBic skips QR entries, so the BIC of the QR entry maps back to the clearing
            // number of a non-QR entry with a matching address.
            return GetClearingNumberByBic(bank.SwiftAddress);
        }
        #endregion Public methods

        #region Protected methods

        /// <summary>
        /// Downloads the whole file into memory. It returns null when the response reports a
        /// ContentLength of zero or less, and when any exception occurs, so LoadItems falls through
        /// to its next source.
        /// </summary>
        public static System.IO.MemoryStream GetDataFromFtp(string ftpPath = null)
        {
            if (ftpPath == null)
            {
                ftpPath = DefaultFtpPath;
            }

            try
            {
                var request = (System.Net.FtpWebRequest)System.Net.WebRequest.Create(ftpPath);

                request.Method = System.Net.WebRequestMethods.Ftp.DownloadFile;

                var response = (System.Net.FtpWebResponse)request.GetResponse();

                if (response != null && response.ContentLength > 0)
                {
                    var memoryStream = new System.IO.MemoryStream();
                    response.GetResponseStream().CopyTo(memoryStream);

                    if (memoryStream != null)
                    {
                        // CopyTo leaves the position at the end; without rewinding, the parser
                        // would read nothing.
                        memoryStream.Seek(0, System.IO.SeekOrigin.Begin);
                    }

                    return memoryStream;
                }

                return null;
            }
            catch (System.Exception)
            {
                return null;
            }
        }

        #endregion Protected methods

        #region Prvate methods

        /// <summary>
        /// A stream passed in is used unless a file exists at filePath, which replaces it. Each
        /// later source is tried only while the stream is still null or has zero length. Every
        /// failure, including a missing source, is rethrown wrapped in one exception, and that
        /// exception reaches lookup callers through the ListBankenstamm getter.
        /// </summary>
        private static void LoadItems(System.IO.Stream streamBankenstamm = null)
        {
            try
            {
                listBankenstamm = new System.Collections.Generic.List<BankMasterDataItem>();

                // Read from file path
                if (!string.IsNullOrEmpty(filePath) && System.IO.File.Exists(filePath))
                {
                    // The file stream is kept open for parsing; its Length decides whether the FTP
                    // fallback runs.
                    streamBankenstamm = System.IO.File.OpenRead(filePath);
                }

                // Read from ftp
                if (streamBankenstamm == null || streamBankenstamm.Length == 0)
                {
                    // FTP
                    if (!string.IsNullOrEmpty(ftpPath))
                    {
                        // GetDataFromFtp returns null on failure, which the next check treats the
                        // same as an empty source.
                        streamBankenstamm = GetDataFromFtp(ftpPath);
                    }
                }

                // Read local embedded Data
                if (streamBankenstamm == null || streamBankenstamm.Length == 0)
                {
                    // Checked relative to the current directory, as DefaultFileName has no folder
                    // part.
                    if (System.IO.File.Exists(DefaultFileName))
                    {
                        streamBankenstamm = System.IO.File.OpenRead(DefaultFileName);
                    }
                }

                if (streamBankenstamm == null || streamBankenstamm.Length == 0)
                {
                    // Manifest resource names carry a namespace prefix, so the match is on the
                    // suffix. The first name that ends with it is used.
                    var resources = System.Reflection.Assembly.GetExecutingAssembly().GetManifestResourceNames();

                    foreach (var name in resources)
                    {
                        if (name.EndsWith("bcbankenstamm"))
                        {
                            streamBankenstamm = System.Reflection.Assembly.GetExecutingAssembly().GetManifestResourceStream(name);
                            break;
                        }
                    }
                }

                if (streamBankenstamm != null)
                {
                    // The reader pushes each parsed record to ImportHandler.Bank, which appends it
                    // to listBankenstamm in read order.
                    var looper = new DocReaderImpl.BankMasterReader(new ImportHandler(listBankenstamm));
                    looper.ReadStream(streamBankenstamm, false, null, null, null);
                }
                else
                {
                    // Thrown inside the try block, so it ends up as the inner exception of the
                    // wrapper below.
                    throw new System.Exception("Source file 'bcbankenstamm' not exist");
                }
            }
            catch (System.Exception e)
            {
                throw new System.Exception("Error while reading the file 'bcbankenstamm'!", e);
            }
        }

        #endregion Prvate methods

        /// <summary>
        /// One bank master record. Lookups compare BcNumber, BcNumberNew and BcNumberHQ, and use
        /// SwiftAddress for BIC searches.
        /// </summary>
        public class BankMasterDataItem
        {
            public int BcNumber { get; set; }

            /// <summary>
            /// PostFinance use only
            /// </summary>
            public int BranchId { get; set; }

            /// <summary>
            /// Nullable; a null value never matches an int clearing number in the lookups.
            /// </summary>
            public int? BcNumberNew { get; set; }

            /// <summary>
            ///  Postfinance -> Identifikationsnummer (für UVV etc.)
            /// </summary>
            public string SicNumber { get; set; }

            /// <summary>
            /// Headquarter clearing number, used by the headquarter variants of the clearing number
            /// and BIC lookups.
            /// </summary>
            public int BcNumberHQ { get; set; }

            public BcType BcNumberType { get; set; }

            public GroupeType Groupe { get; set; }

            public System.DateTime? ValidDate { get; set; }

            public SicType SicType { get; set; }

            public EuroSicType EuroSicType { get; set; }

            public LanguageType Language { get; set; }

            public string ShortName { get; set; }

            public string BankName { get; set; }

            public string Domicile { get; set; }

            public string Street { get; set; }

            public string ZipCode { get; set; }

            public string City { get; set; }

            public string Phone { get; set; }

            public string Fax { get; set; }

            public string DailingCode { get; set; }

            public string CountryCode { get; set; }

            public string PostalAccount { get; set; }

            public string SwiftAddress { get; set; }
        }

        public enum GroupeType
        {
            [System.ComponentModel.Description("SNB/Swiss National Bank")]
            SNB = 1,
            [System.ComponentModel.Description("BRIRITOR AG")]
            BRIRITOR = 2,
            [System.ComponentModel.Description("Reserve")]
            Reserve = 3,
            [System.ComponentModel.Description("Credit Suisse Group AG")]
            CreditSuisse = 4,
            [System.ComponentModel.Description("Regionalbanken der RBA-Holding AG")]
            RegionalBanks = 6,
            [System.ComponentModel.Description("Kantonalbanken")]
            CantonalBanks = 7,
            [System.ComponentModel.Description("Raiffeisenbanken, Einzelinstitute")]
            RaiffeisenBanks = 8,
            [System.ComponentModel.Description("PostFinance")]
            PostFinance = 9
        }

        /// <summary>
        /// ParticipationQR is the value GetBankByBic uses to exclude QR entries.
        /// </summary>
        public enum SicType
        {
            NoParticipation = 0,
            ParticipationLSV = 1,
            ParticipationWithout = 2,
            ParticipationSIC = 3,
            ParticipationQR = 4
        }

        /// <summary>
        /// Compared with ParticipationQR in GetBankByBic, in the same way as SicType.
        /// </summary>
        public enum EuroSicType
        {
            NoParticipation = 0,
            ParticipationLSV = 1,
            ParticipationEuroSix = 3,
            ParticipationQR = 4
        }

        public enum LanguageType
        {
            German = 1,
            French = 2,
            Italian = 3
        }

        /// <summary>
        /// Headquarter is the type GetBicByClearingNumber requires when it resolves a headquarter
        /// BIC.
        /// </summary>
        public enum BcType
        {
            Headquarter = 1,
            MainBranch = 2,
            Branch = 3
        }

        /// <summary>
        /// Callback Import Data meherer Records
        /// </summary>
        public class ImportHandler : Interfaces.IBankMasterCallbacks
        {
            #region Private Datafields

            /// <summary>
            /// Holds a reference to the caller's list, so additions are visible through
            /// BankMasterData's cached list at once.
            /// </summary>
            private System.Collections.Generic.List<BankMasterDataItem> dataItems;

            #endregion Private Datafields

            #region Public Constructors

            public ImportHandler(System.Collections.Generic.List<BankMasterDataItem> bankMasterDataItems)
            {
                this.dataItems = bankMasterDataItems;
            }

            #endregion Public Constructors

            #region Public Methods

            /// <summary>
            /// Whole-document data is ignored; only per-bank records change the list.
            /// </summary>
            public void Document(byte[] data)
            {
            }

            /// <summary>
            /// Appends in read order, and that order decides which entry each FirstOrDefault lookup
            /// returns.
            /// </summary>
            public void Bank(BankMasterDataItem item, byte[] data)
            {
                this.dataItems.Add(item);
            }

            /// <summary>
            /// Errors reported at end of file are ignored, so records added before them stay in the
            /// list.
            /// </summary>
            public void EndOfFile(System.Collections.Generic.List<DataContracts.Error> errorList = null)
            {
            }

            #endregion Public Methods
        }
    }
}

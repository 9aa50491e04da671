/*
 * Keeps one EBICS client's configuration dataset, which holds the client's own RSA keys or
 * certificates, the bank contract rows, the bank's public keys and per-order-type counters. It
 * persists the dataset as XML through the job's GetPrivateKeys and SavePrivateKeys. LoadConfigData
 * must run first: it either deserializes the stored XML, imports the bank row and loads the three
 * key handlers, or builds a fresh dataset with new keys and saves it. Every other method reads the
 * dataset it leaves in _dataSetClientConfig, and changes are written back by serializing the whole
 * dataset through SaveConfigData. Only the first institute row drives contract parameters, key
 * lookup, init state and display texts. The class also renders hashes of the bank's public keys
 * for display and builds and signs the H3K order data.
 */
using System;
using System.IO;
using System.Linq;
using System.Runtime.ExceptionServices;
using System.Security.Cryptography;
using System.Text;
using System.Threading.Tasks;
using System.Xml;
using System.Xml.Serialization;
using Sellaza.Welletro.Valnerel.CommModule.Common.Crypto;
using Sellaza.Welletro.Valnerel.CommModule.Common.Util;
using Sellaza.Welletro.Valnerel.CommModule.Contracts.BankProtocols.Ebics;
using Sellaza.Welletro.Valnerel.CommModule.Jobs.Ebics.Crypto;
using Newtonsoft.Json;
using XHelper.ServiceContracts;
using Formatting = System.Xml.Formatting;

namespace Sellaza.Welletro.Valnerel.CommModule.Jobs.Ebics
{
    public class ClientConfiguration
    {
        #region FIELDS

        /// <summary>
        /// Signature version written both into the SignatureCertificateInfo of the H3K order data
        /// and into the signature document created by Sign, so the two agree.
        /// </summary>
        private const string SignatureVersion = "A005";
        private AESManager _aesManager;
        private DataSetClientConfig _dataSetClientConfig;

        /// <summary>
        /// Public fields rather than properties because LoadMyRsaKeys passes them by ref to
        /// LoadOneKey, which assigns a new KeyHandling to each; they are null until LoadConfigData
        /// has loaded or created the keys.
        /// </summary>
        public KeyHandling KeysIni;
        public KeyHandling KeysHiaAuth;
        public KeyHandling KeysHiaCryp;
        private readonly EbicsStandardJob ebicsJob;
        #endregion FIELDS

        /// <summary>
        /// Null before LoadConfigData runs.
        /// </summary>
        public DataSetClientConfig DataSetClientConfig => _dataSetClientConfig;
        /// <summary>
        /// Namespace of the XML Signature standard, used for the ds-prefixed X509Data elements.
        /// </summary>
        private readonly string xmlnsDs = "http://www.w3.org/2000/09/xmldsig#";

        #region CCTOR

        /// <summary>
        /// Only stores the job and builds the AES manager; the dataset and the keys stay unset
        /// until LoadConfigData.
        /// </summary>
        public ClientConfiguration(EbicsStandardJob ebicsJob)
        {
            this.ebicsJob = ebicsJob;
            _aesManager = new AESManager(ebicsJob.ValnerelSpecificPlatform.CryptoManager);
        }

        #endregion CCTOR

        #region METHODS

        /// <summary>
        /// Turns the dataset into XML with XmlUtil. A failure is logged as fatal and not rethrown,
        /// so the caller gets the empty string and carries on.
        /// </summary>
        private async Task<string> Serialize(DataSetClientConfig dataSetClientConfig)
        {
            string response = string.Empty;

            ExceptionDispatchInfo exceptionDispatchInfo = null;
            try
            {
                response = XmlUtil.Serialize(dataSetClientConfig);
            }
            catch (Exception ex)
            {
                // *** ATTENTION ***: catch exception outside of catch-block to restore synch contect!
                exceptionDispatchInfo = ExceptionDispatchInfo.Capture(ex);
            }

            if (exceptionDispatchInfo?.SourceException != null)
            {
                await ebicsJob.ValnerelLogManager.FatalExceptionTask(ebicsJob.ValnerelLogType, exceptionDispatchInfo.SourceException, "Not possible to serialize DataSetClientConfig!");
            }

            return response;
        }

        /// <summary>
        /// Reads the stored XML into a dataset, expecting the target namespace of the
        /// DataSetClientConfig schema. A failure is logged as fatal and not rethrown, so the caller
        /// gets null.
        /// </summary>
        private async Task<DataSetClientConfig> Deserialize(string xml)
        {
            DataSetClientConfig response = null;

            ExceptionDispatchInfo exceptionDispatchInfo = null;
            try
            {
                response = XmlUtil.Deserialize<DataSetClientConfig>(xml, string.Empty, "http://tempuri.org/DataSetClientConfig.xsd");
            }
            catch (Exception ex)
            {
                // *** ATTENTION ***: catch exception outside of catch-block to restore synch contect!
                exceptionDispatchInfo = ExceptionDispatchInfo.Capture(ex);
            }

            if (exceptionDispatchInfo?.SourceException != null)
            {
                await ebicsJob.ValnerelLogManager.FatalExceptionTask(ebicsJob.ValnerelLogType, exceptionDispatchInfo.SourceException, "Not possible to deserialize xml!");
            }

            return response;
        }

        /// <summary>
        /// Brings the dataset into memory and readies the client keys. Any non-blank stored value
        /// takes the load path; only a null, empty or whitespace value makes new keys, so stored
        /// keys are not replaced here. On the new-keys path the institute arguments are not written
        /// to the dataset.
        /// </summary>
        internal async Task LoadConfigData(string bic, string name, string ort, string protokoll, int port, string dns, string path, string hostId, string partnerId, string userId, int initState, string ebicsVersion, bool useCertsAsKeys, bool bankKeysAccepted)
        {
            string privateKeys = ebicsJob.GetPrivateKeys();

            if (!string.IsNullOrWhiteSpace(privateKeys))
            {
                _dataSetClientConfig = await Deserialize(privateKeys);
                // ImportBank has to run before LoadMyRsaKeys, because LoadOneKey chooses between
                // the key table and the certificate table from the first institute row's
                // UseCertsAsKeys.
                ImportBank(bic, name, ort, protokoll, port, dns, path, hostId, partnerId, userId, initState, ebicsVersion, useCertsAsKeys);

                LoadMyRsaKeys();

                if (bankKeysAccepted)
                {
                    // The acceptance is awaited, so its save completes and its exceptions are
                    // observed here.
                    await AcceptKeyTask();
                }
            }
            else
            {
                _dataSetClientConfig = new DataSetClientConfig();
                CreateMyRsaKeys();
                // The new keys are saved at once, so the next start finds stored data and takes
                // the load path.
                await SaveConfigData();
            }

            // Runs on both paths, after the keys are in place.
            await ebicsJob.CheckKeyLetter(this);
        }

        /// <summary>
        /// A load failure is thrown to the caller with the failing key's message inside, so no
        /// request is built without the client keys.
        /// </summary>
        private void LoadMyRsaKeys()
        {
            try
            {
                // Keys load in this order; the first failure stops the rest, leaving later fields
                // as they were while earlier ones already hold their new handlers.
                LoadOneKey(ref KeysIni, "{RSA@INI}");
                LoadOneKey(ref KeysHiaAuth, "{RSA@HIA_AUTH}");
                LoadOneKey(ref KeysHiaCryp, "{RSA@HIA_CRAPT}");
            }
            catch (Exception ex)
            {
                throw new Exception("Not possible to load the client keys!", ex);
            }
        }

        /// <summary>
        /// Finds the stored blob for one key role and loads it into a new KeyHandling assigned
        /// through the ref parameter. The first institute row chooses the source: unless
        /// UseCertsAsKeys is true, the blob comes from DataTableMyKeys by the role Id; otherwise
        /// the role is mapped to one of that row's certificate ids and the blob comes from
        /// DataTableMyCerts. Only the first match is used.
        /// </summary>
        private void LoadOneKey(ref KeyHandling oneKey, string selectId)
        {
            string[] myData = null;

            if (_dataSetClientConfig == null || _dataSetClientConfig.DataTableInstitute == null || _dataSetClientConfig.DataTableInstitute.Count == 0)
            {
                throw new Exception("No entry in 'DataTableInstitute' found.");
            }

            DataTableInstitute bank = _dataSetClientConfig.DataTableInstitute[0];
            // A null UseCertsAsKeys counts as false, so the key table is the default source.
            if (!bank.UseCertsAsKeys.HasValue || !bank.UseCertsAsKeys.Value)
            {
                myData = _dataSetClientConfig.DataTableMyKeys.Where(k => k.Id == selectId).Select(k => k.Bazooga).ToArray();
                if (myData.Length < 1)
                {
                    throw new Exception(string.Format("Cannot load '{0}' from config dataset.", selectId));
                }
            }
            else
            {
                string guid = string.Empty;

                // Only in certificate mode is an unknown selectId rejected here; in key mode it
                // finds no row and fails on the length check instead.
                switch (selectId)
                {
                    case "{RSA@INI}":
                        guid = bank.MySignCertId;
                        break;

                    case "{RSA@HIA_AUTH}":
                        guid = bank.MyAuthCertId;
                        break;

                    case "{RSA@HIA_CRAPT}":
                        guid = bank.MyCryptCertId;
                        break;

                    default:
                        throw new Exception(string.Format("Cannot LoadOneKey: unknown selectId '{0}'", selectId));
                }

                myData = _dataSetClientConfig.DataTableMyCerts.Where(c => c.Id == guid).Select(c => c.Bazooga).ToArray();

                if (myData.Length < 1)
                {
                    throw new Exception(string.Format("Cannot load '{0}' from config dataset.", selectId));
                }
            }

            // The target is assigned only after a blob was found, so on any throw it keeps its
            // previous value.
            oneKey = new KeyHandling(ebicsJob.ValnerelSpecificPlatform.CryptoManager);
            oneKey.LoadKeyFromBlob(myData[0]);
        }

        /// <summary>
        /// Replaces any institute rows read from storage with one row built from the arguments. The
        /// three certificate ids start as null until SaveInitstate sets them.
        /// </summary>
        private void ImportBank(string bic, string name, string ort, string protokoll, int port, string dns, string path, string hostId, string partnerId, string userId, int initState, string ebicsVersion, bool useCertsAsKeys)
        {
            _dataSetClientConfig.DataTableInstitute = new System.Collections.Generic.List<DataTableInstitute>();
            var institute = new DataTableInstitute();
            institute.BIC = bic;
            institute.Name = name;
            institute.Ort = ort;
            institute.Protokoll = protokoll;
            institute.Port = port;
            institute.DNS = dns;
            institute.Path = path;
            institute.HostID = hostId;
            institute.PartnerID = partnerId;
            institute.UserID = userId;
            institute.InitState = initState;
            institute.EbicsVersion = ebicsVersion;
            institute.UseCertsAsKeys = useCertsAsKeys;
            institute.MyAuthCertId = null;
            institute.MyCryptCertId = null;
            institute.MySignCertId = null;

            _dataSetClientConfig.DataTableInstitute.Add(institute);
        }

        /// <summary>
        /// Makes three new key handlers and stores each one's key blob, Base64-encoded, under the
        /// Id that LoadOneKey later searches for. Rows are added, not replaced, and nothing is
        /// saved here; LoadConfigData saves right after.
        /// </summary>
        private void CreateMyRsaKeys()
        {
            KeysIni = new KeyHandling(ebicsJob.ValnerelSpecificPlatform.CryptoManager);
            KeysHiaAuth = new KeyHandling(ebicsJob.ValnerelSpecificPlatform.CryptoManager);
            KeysHiaCryp = new KeyHandling(ebicsJob.ValnerelSpecificPlatform.CryptoManager);

            DataTableMyKeys Keyrow = new DataTableMyKeys();
            Keyrow.Id = "{RSA@INI}";
            Keyrow.Bazooga = Convert.ToBase64String(KeysIni.GetKeyBlob());
            _dataSetClientConfig.DataTableMyKeys.Add(Keyrow);

            Keyrow = new DataTableMyKeys();
            Keyrow.Id = "{RSA@HIA_AUTH}";
            Keyrow.Bazooga = Convert.ToBase64String(KeysHiaAuth.GetKeyBlob());
            _dataSetClientConfig.DataTableMyKeys.Add(Keyrow);

            Keyrow = new DataTableMyKeys();
            Keyrow.Id = "{RSA@HIA_CRAPT}";
            Keyrow.Bazooga = Convert.ToBase64String(KeysHiaCryp.GetKeyBlob());
            _dataSetClientConfig.DataTableMyKeys.Add(Keyrow);
        }

        /// <summary>
        /// Writes the whole dataset, not just changed rows, through the job; whatever Serialize
        /// returns, the empty string after a failure included, is passed on.
        /// </summary>
        public async Task SaveConfigData()
        {
            string xml = await Serialize(_dataSetClientConfig);
            await ebicsJob.SavePrivateKeys(xml);
        }

        /// <summary>
        /// Counts up the stored LastID for the host, partner and order type, saves the dataset
        /// before the id is handed out, and encodes the number as four base-36 characters, most
        /// significant first, with A-Z for 0-25 and 0-9 for 26-35.
        /// </summary>
        public async Task<string> GetNextOrderID(string hostid, string partnerid, string orderType)
        {
            string values = "ABCDEFGHIJKLMNOPQRSTUVWXYZ0123456789";
            string orderId = string.Empty;
            int nextId = 0;

            var keys = _dataSetClientConfig.DataTableOrderId.Where(oid => oid.HostID == hostid && oid.PartnerID == partnerid && oid.OrderType == orderType).ToArray();
            if (keys.Length < 1)
            {
                // A new combination starts at 1, since nextId is raised from 0 before it is
                // stored.
                _dataSetClientConfig.DataTableOrderId.Add(new DataTableOrderId() { HostID = hostid, PartnerID = partnerid, OrderType = orderType, LastID = ++nextId });
            }
            else
            {
                keys[0].LastID++;
                nextId = keys[0].LastID;
            }

            // Saving before returning lets a restart continue from the stored LastID rather than
            // hand out the same number again.
            await SaveConfigData();

            // Example: nextId 37 gives 37 % 36 = 1 ('B'), then 1 % 36 = 1 ('B'), then 0 twice
            // ('A'), so the id is AABB; nextId 1 gives AAAB. Only the lowest four base-36 digits
            // of nextId appear in the id.
            for (int i = 0; i < 4; i++)
            {
                int position = nextId % 36;
                orderId = orderId.Insert(0, values.Substring(position, 1));
                nextId /= 36;
            }

            return orderId;
        }

        /// <summary>
        /// Returns the first accepted bank key row for the host ID, so keys received but not yet
        /// accepted through AcceptKey are not used here; throws when no such row exists.
        /// </summary>
        public void GetBancsPublicKeys(string hostID, out string modulusAuthB64, out string exponentAuthB64, out string versionAuth, out string modulusCryptB64, out string exponenteCryptB64, out string versionCrypt)
        {
            var keys = _dataSetClientConfig.DataTablePartnerKeys.Where(k => k.HostID == hostID && k.Accepted == true).ToArray();
            if (keys.Length == 0)
            {
                throw new Exception(string.Format("No keys found (HostID: {0})", hostID));
            }

            var key = keys[0];
            modulusAuthB64 = key.ModulusAuthB64;
            exponentAuthB64 = key.ExponentAuthB64;
            versionAuth = key.VersionAuth;
            modulusCryptB64 = key.ModulusCryptB64;
            exponenteCryptB64 = key.ExponentCryptB64;
            versionCrypt = key.VersionCrypt;
        }

        /// <summary>
        /// Inserts or updates the institute row with this BIC. A new row gets InitState 0, no
        /// certificate use and no certificate ids, while an existing row keeps its own values for
        /// these. Being async void, it returns to the caller at the first pending await, so the
        /// save may still be running.
        /// </summary>
        internal async void SaveDataTableInstitute(string bic, string protocol, string dns, string path, int port, string hostId, string partnerId, string userid, string bankName, string bankOrt, string ebicsVersion)
        {
            var i = _dataSetClientConfig.DataTableInstitute.Where(k => k.BIC == bic).ToArray();

            DataTableInstitute row = null;
            bool isNewEntry = false;
            if (i.Length == 0)
            {
                isNewEntry = true;
                row = new DataTableInstitute();
                row.BIC = bic;
                row.InitState = 0;
                row.UseCertsAsKeys = false;
                row.MyAuthCertId = null;
                row.MyCryptCertId = null;
                row.MySignCertId = null;
            }
            else
            {
                row = i[0];
            }

            row.Protokoll = protocol;
            row.Port = port;
            // DNS is lower-cased and trimmed, the path and IDs only trimmed; name, place, protocol
            // and version are stored as given.
            row.DNS = dns.ToLower().Trim();
            row.Path = path.Trim();
            row.HostID = hostId.Trim();
            row.PartnerID = partnerId.Trim();
            row.UserID = userid.Trim();
            row.Name = bankName;
            row.Ort = bankOrt;
            row.EbicsVersion = ebicsVersion;

            if (isNewEntry)
            {
                _dataSetClientConfig.DataTableInstitute.Add(row);
            }

            await SaveConfigData();
        }

        /// <summary>
        /// Copies the first institute row into the outputs. Returns false, with every output at 0
        /// or the empty string, when there is no institute row.
        /// </summary>
        internal bool GetContractParameters(out string bic, out string protocol, out string dns, out string path, out int port, out string hostId, out string partnerId, out string userid, out int initState, out string ebicsVersion)
        {
            port = initState = 0;
            bic = protocol = dns = path = hostId = partnerId = userid = ebicsVersion = string.Empty;

            if (_dataSetClientConfig.DataTableInstitute == null || _dataSetClientConfig.DataTableInstitute.Count == 0)
            {
                return false;
            }

            port = _dataSetClientConfig.DataTableInstitute[0].Port;
            bic = _dataSetClientConfig.DataTableInstitute[0].BIC;
            protocol = _dataSetClientConfig.DataTableInstitute[0].Protokoll;
            dns = _dataSetClientConfig.DataTableInstitute[0].DNS;
            path = _dataSetClientConfig.DataTableInstitute[0].Path;
            hostId = _dataSetClientConfig.DataTableInstitute[0].HostID;
            partnerId = _dataSetClientConfig.DataTableInstitute[0].PartnerID;
            userid = _dataSetClientConfig.DataTableInstitute[0].UserID;
            initState = _dataSetClientConfig.DataTableInstitute[0].InitState;
            ebicsVersion = _dataSetClientConfig.DataTableInstitute[0].EbicsVersion;
            return true;
        }

        /// <summary>
        /// Raises the init state without touching certificates.
        /// </summary>
        internal async Task<int> SaveInitstate(int newState)
        {
            return await SaveInitstate(newState, null, null, null);
        }

        /// <summary>
        /// The stored init state only rises: a lower or equal newState is replaced by the stored
        /// value and returned, e.g. stored 3 and newState 2 return 3 with no save. With a
        /// certificate, one certificate record serves all three roles: the auth id is reused or
        /// created, the crypt and sign ids are set to it, and UseCertsAsKeys is switched on.
        /// Without an institute row nothing changes and newState comes back as passed.
        /// </summary>
        internal async Task<int> SaveInitstate(int newState, string certPublicKey, string certPrivateKey, string pwdCertPrivateKey)
        {
            bool doSave = false;

            if (_dataSetClientConfig.DataTableInstitute == null || _dataSetClientConfig.DataTableInstitute.Count == 0)
            {
                return newState;
            }

            if (_dataSetClientConfig.DataTableInstitute[0].InitState >= newState)
            {
                newState = _dataSetClientConfig.DataTableInstitute[0].InitState;
            }
            else
            {
                _dataSetClientConfig.DataTableInstitute[0].InitState = newState;
                doSave = true;
            }

            // Without a certificate the dataset is saved only when the state changed.
            if (certPublicKey == null)
            {
                if (doSave)
                {
                    await SaveConfigData();
                }

                return newState;
            }

            string guid = string.Empty;
            if (string.IsNullOrEmpty(_dataSetClientConfig.DataTableInstitute[0].MyAuthCertId))
            {
                _dataSetClientConfig.DataTableInstitute[0].MyAuthCertId = guid = Guid.NewGuid().ToString();
            }
            else
            {
                guid = _dataSetClientConfig.DataTableInstitute[0].MyAuthCertId;
            }

            _dataSetClientConfig.DataTableInstitute[0].UseCertsAsKeys = true;

            SaveCertRecord(guid, certPublicKey, certPrivateKey, pwdCertPrivateKey);

            _dataSetClientConfig.DataTableInstitute[0].MyCryptCertId = guid;
            _dataSetClientConfig.DataTableInstitute[0].MySignCertId = guid;

            // With a certificate the save happens even if the state did not rise.
            await SaveConfigData();
            return newState;
        }

        /// <summary>
        /// Inserts or updates the certificate row with the given id, storing both file names, the
        /// password (null becomes empty) and the blob read from the certificate loaded from
        /// certPrivateKey. A new row is added only after the blob was read, so a failing load adds
        /// no row; the caller does the saving.
        /// </summary>
        private void SaveCertRecord(string guid, string certPublicKey, string certPrivateKey, string pwdCertPrivateKey)
        {
            bool createNewEntry = false;
            DataTableMyCerts row = null;
            var sel = _dataSetClientConfig.DataTableMyCerts.Where(c => c.Id == guid).ToArray();
            if (sel.Length < 1)
            {
                createNewEntry = true;
                row = new DataTableMyCerts();
                row.Id = guid;
            }
            else
            {
                row = sel[0];
            }

            row.FilenamePublic = certPublicKey;
            row.FilenamePrivate = certPrivateKey;
            row.PwdPrivate = string.IsNullOrEmpty(pwdCertPrivateKey) ? string.Empty : pwdCertPrivateKey;

            var cert = ebicsJob.ValnerelSpecificPlatform.CryptoManager.GetX509Certificate(certPrivateKey);
            cert.SetPassword(pwdCertPrivateKey);
            row.Bazooga = cert.GetBazoogaString();

            if (createNewEntry)
            {
                _dataSetClientConfig.DataTableMyCerts.Add(row);
            }
        }

        /// <summary>
        /// Builds the German bank summary: name and place, BIC and host ID, then the versions and
        /// received time of the first bank key row for the first institute's host, whether accepted
        /// or not. The acceptance time is added only for an accepted key with a stored time.
        /// Returns the empty string without an institute row, or the summary ending in a not-found
        /// notice when no key row exists.
        /// </summary>
        internal string GetBankDaten4TextBox()
        {
            if (_dataSetClientConfig.DataTableInstitute == null || _dataSetClientConfig.DataTableInstitute.Count == 0)
            {
                return string.Empty;
            }

            var keys = _dataSetClientConfig.DataTablePartnerKeys.Where(k => k.HostID == _dataSetClientConfig.DataTableInstitute[0].HostID).ToArray();

            string ret = _dataSetClientConfig.DataTableInstitute[0].Name + ", " + _dataSetClientConfig.DataTableInstitute[0].Ort + "\r\n";
            ret += "BIC: " + _dataSetClientConfig.DataTableInstitute[0].BIC + "\r\n";
            ret += "Host ID: " + _dataSetClientConfig.DataTableInstitute[0].HostID + "\r\n";

            if (keys.Length == 0)
            {
                ret += "*** keine Schlüssel gefunden ***";
                return ret;
            }

            var key = keys[0];

            ret += "Authentifikationssignatur: " + key.VersionAuth + "\r\n";
            ret += "Verschlüsselung: " + key.VersionCrypt + "\r\n";
            ret += "Empfangsdatum: " + key.TsReceived.ToString("dd.MM.yyyy HH:mm:ss") + "\r\n";
            if (key.Accepted && !string.IsNullOrEmpty(key.TsAccespted))
            {
                ret += "Schlüssel akzeptiert: " + key.TsAccespted + "\r\n";
            }

            return ret;
        }

        /// <summary>
        /// Gives the auth and crypt key hashes as single uppercase lines with CreateHash's CRLFs
        /// removed. The return value is the first matching key row's Accepted flag, but it is also
        /// false when there is no institute or key row, in which case both hashes stay empty.
        /// </summary>
        internal bool GetSchluesselDaten4TextBox(out string cryptoHash, out string authHash)
        {
            cryptoHash = string.Empty;
            authHash = string.Empty;

            var banks = _dataSetClientConfig.DataTableInstitute.Select(i => i).ToArray();
            if (banks.Length == 0)
            {
                return false;
            }

            var bank = banks[0];

            var keys = _dataSetClientConfig.DataTablePartnerKeys.Where(k => k.HostID == bank.HostID).ToArray();
            if (keys.Length == 0)
            {
                return false;
            }

            string hash;
            var key = keys[0];

            hash = CreateHash(ToHexString(Convert.FromBase64String(key.ExponentAuthB64), false), ToHexString(Convert.FromBase64String(key.ModulusAuthB64), false));
            authHash = hash.ToUpper().Replace("\r\n", "");

            hash = CreateHash(ToHexString(Convert.FromBase64String(key.ExponentCryptB64), false), ToHexString(Convert.FromBase64String(key.ModulusCryptB64), false));
            cryptoHash = hash.ToUpper().Replace("\r\n", "");

            return key.Accepted;
        }

        /// <summary>
        /// Builds display text with a heading per key that names its version, followed by the
        /// uppercase hash with CreateHash's line breaks kept. isKeyAccepted stays false when no
        /// institute or key row exists.
        /// </summary>
        internal string GetSchluesselDaten4TextBox(out bool isKeyAccepted)
        {
            isKeyAccepted = false;

            var banks = _dataSetClientConfig.DataTableInstitute.Select(i => i).ToArray();
            if (banks.Length == 0)
            {
                return string.Empty;
            }

            var bank = banks[0];

            var keys = _dataSetClientConfig.DataTablePartnerKeys.Where(k => k.HostID == bank.HostID).ToArray();
            if (keys.Length == 0)
            {
                return "*** keine Schlüssel gefunden ***";
            }

            string ret = string.Empty;
            string hash;
            var key = keys[0];

            hash = CreateHash(ToHexString(Convert.FromBase64String(key.ExponentAuthB64), false), ToHexString(Convert.FromBase64String(key.ModulusAuthB64), false));
            ret = string.Format("Hashwert Schlüssel Authentifikation {0}:\r\n", key.VersionAuth) + hash.ToUpper() + "\r\n\r\n";

            hash = CreateHash(ToHexString(Convert.FromBase64String(key.ExponentCryptB64), false), ToHexString(Convert.FromBase64String(key.ModulusCryptB64), false));
            ret = ret + string.Format("Hashwert Schlüssel Verschlüsselung {0}:\r\n", key.VersionCrypt) + hash.ToUpper();

            isKeyAccepted = key.Accepted;

            return ret;
        }

        /// <summary>
        /// Drops leading '0' characters of both hex strings, joins them with one space, hashes that
        /// text with the crypto manager's Sha256 object, and returns the digest as lowercase hex
        /// pairs, each followed by a blank, broken into lines of 48 characters.
        /// </summary>
        private string CreateHash(string exponent, string modulus)
        {
            // Example: exponent hex 010001 becomes 10001.
            while (exponent[0] == '0')
            {
                exponent = exponent.Substring(1);
            }

            while (modulus[0] == '0')
            {
                modulus = modulus.Substring(1);
            }

            string original = string.Format("{0} {1}", exponent, modulus);
            var hash = ebicsJob.ValnerelSpecificPlatform.CryptoManager.Sha256();
            string sig = ToHexString(hash.ComputeHash(original), true);
            // 48 characters hold 16 bytes at three characters each; a 32-byte digest of 96
            // characters is split once, into two lines.
            InsertCrLf(ref sig, 48);
            return sig;
        }

        /// <summary>
        /// Inserts CRLF after every zeilenLanege characters of the original text. Nothing is added
        /// at the end, and a string no longer than one line is left alone. Example with length 48
        /// and 96 characters: CRLF goes in at 48, i becomes 50, and 50 + 48 reaches the new length
        /// 98, so the loop ends.
        /// </summary>
        private void InsertCrLf(ref string targetString, int zeilenLanege)
        {
            int i = 0;
            while (true)
            {
                if (i + zeilenLanege >= targetString.Length)
                {
                    break;
                }

                i += zeilenLanege;
                targetString = targetString.Insert(i, "\r\n");
                // Skips the two inserted characters so the next line is measured from its own
                // start.
                i += 2;
            }
        }

        /// <summary>
        /// Writes each byte as two lowercase hex digits, plus a blank after each byte when
        /// withBlanks is set. Example: 0x3C gives 3c, or 3c followed by a blank; with blanks the
        /// result also ends in a blank.
        /// </summary>
        private static string ToHexString(byte[] bytes, bool withBlanks)
        {
            int blockSize = withBlanks ? 3 : 2;
            char[] hexDigits = { '0', '1', '2', '3', '4', '5', '6', '7', '8', '9', 'a', 'b', 'c', 'd', 'e', 'f' };
            int sizeBytes = bytes.Length;

            char[] chars = new char[bytes.Length * blockSize];
            for (int i = 0; i < sizeBytes; i++)
            {
                int b = bytes[i];
                chars[i * blockSize] = hexDigits[b >> 4];
                chars[i * blockSize + 1] = hexDigits[b & 0xF];

                if (withBlanks)
                    chars[i * blockSize + 2] = ' ';
            }

            return new string(chars);
        }

        /// <summary>
        /// Wrapper around AcceptKeyTask for callers that do not await; as async void it returns at
        /// the first pending await, and the caller cannot wait for the save.
        /// </summary>
        internal async void AcceptKey()
        {
            await AcceptKeyTask();
        }

        /// <summary>
        /// Marks the first bank key row for the first institute's host as accepted with the local
        /// time and saves, after which GetBancsPublicKeys can return it. Throws when there is no
        /// institute or no key row. An already accepted key keeps its first acceptance time and is
        /// not saved again.
        /// </summary>
        private async Task AcceptKeyTask()
        {
            var banks = _dataSetClientConfig.DataTableInstitute.Select(i => i).ToArray();
            if (banks.Length == 0)
            {
                throw new Exception("Kann kein Institut finden.");
            }

            var bank = banks[0];

            var keys = _dataSetClientConfig.DataTablePartnerKeys.Where(k => k.HostID == bank.HostID).ToArray();
            if (keys.Length == 0)
            {
                throw new Exception("Kann keine öffentlichen Schlüssel des Instituts finden.");
            }

            var key = keys[0];

            if (!key.Accepted)
            {
                key.Accepted = true;
                key.TsAccespted = DateTime.Now.ToString("dd.MM.yyyy HH:mm:ss");

                await SaveConfigData();
            }
        }

        /// <summary>
        /// Copies the first institute row for the caller's database record; with no institute row,
        /// initState stays -1 and the strings stay empty. contractFile is the same fixed value in
        /// every case.
        /// </summary>
        internal void GetData4ValnerelDb(out string contractFile, out string bic, out string partnerId, out string userId, out int initState, out string ebicsVersion)
        {
            contractFile = "Hugo.Txt";
            bic = partnerId = userId = ebicsVersion = string.Empty;
            initState = -1;

            var banks = _dataSetClientConfig.DataTableInstitute.Select(i => i).ToArray();
            if (banks.Length == 0)
            {
                return;
            }

            var bank = banks[0];

            bic = bank.BIC;
            partnerId = bank.PartnerID;
            userId = bank.UserID;
            initState = bank.InitState;
            ebicsVersion = bank.EbicsVersion;
        }

        /// <summary>
        /// Builds the H3K order data first and then signs exactly that string, so the signature
        /// covers the XML as returned in orderData.
        /// </summary>
        internal void CreateXmlAllKeyVersions(string privateKeyFile, string privateKeyFilePwd, IX509Certificate certificate, string partnerId, string userId, string ebicsXmlns, out string orderData, out string userSignatureData)
        {
            CreateH3KRequestOrderDataXml(certificate, partnerId, userId, ebicsXmlns, out orderData);
            Sign(privateKeyFile, privateKeyFilePwd, orderData, partnerId, userId, out userSignatureData);
        }

        /// <summary>
        /// Signs the order data with the private key file and password through the crypto service,
        /// then wraps the Base64 signature into a signature document with version A005 and the
        /// partner and user IDs.
        /// </summary>
        private void Sign(string privateKeyFile, string privateKeyFilePwd, string orderData, string partnerId, string userId, out string userSignatureData)
        {
            // -- calculate signature value
            var signature = ebicsJob.ValnerelSpecificPlatform.CryptoManager.GetCryptoService().Sign(privateKeyFile, privateKeyFilePwd, orderData);

            // -- add value to signature
            Crypto.Sign userSignature = new Crypto.Sign(null, null, null);
            userSignatureData = userSignature.CreateSignatureDataDocument(SignatureVersion, Convert.ToBase64String(signature), partnerId, userId);
        }

        /// <summary>
        /// Writes a ds:X509Data element holding the certificate in Base64, in the XML Signature
        /// namespace.
        /// </summary>
        private void GetCertificateInfo(IX509Certificate certificate, ref System.Xml.XmlWriter writer)
        {
            writer.WriteStartElement("ds", "X509Data", xmlnsDs);
            writer.WriteElementString("ds", "X509Certificate", xmlnsDs, certificate.GetCertificateBase64());
            writer.WriteEndElement();
        }

        /// <summary>
        /// Writes the H3K request order data: the one certificate is placed in all three info
        /// blocks, tagged with signature version A005, authentication version X002 and encryption
        /// version E002, followed by the partner and user IDs.
        /// </summary>
        private void CreateH3KRequestOrderDataXml(IX509Certificate certificate, string partnerId, string userId, string ebicsXmlns, out string orderData)
        {
            orderData = string.Empty;

            var settings = new XmlWriterSettings();
            // Line breaks inside written content come out as CRLF.
            settings.NewLineChars = "\r\n";
            settings.NewLineHandling = NewLineHandling.Replace;

            StringBuilder SB = new StringBuilder();
            var writer = XmlWriter.Create(SB, settings);

            writer.WriteStartDocument();
            writer.WriteStartElement("H3KRequestOrderData", ebicsXmlns);

            writer.WriteStartElement("SignatureCertificateInfo");
            GetCertificateInfo(certificate, ref writer);
            writer.WriteElementString("SignatureVersion", SignatureVersion);
            writer.WriteEndElement();

            writer.WriteStartElement("AuthenticationCertificateInfo");
            GetCertificateInfo(certificate, ref writer);
            writer.WriteElementString("AuthenticationVersion", "X002");
            writer.WriteEndElement();

            writer.WriteStartElement("EncryptionCertificateInfo");
            GetCertificateInfo(certificate, ref writer);
            writer.WriteElementString("EncryptionVersion", "E002");
            writer.WriteEndElement();

            writer.WriteElementString("PartnerID", partnerId);
            writer.WriteElementString("UserID", userId);

            writer.WriteEndElement();   // </H3KRequestOrderData>
            writer.WriteEndDocument();
            // Disposing flushes the writer; reading the StringBuilder before this could miss
            // buffered output.
            writer.Dispose();

            // A writer over a StringBuilder declares utf-16 because the text is held as UTF-16;
            // the replacement makes the declaration read utf-8.
            orderData = SB.ToString().Replace("\"utf-16\"", "\"utf-8\"");
        }

        #endregion METHODS
    }
}

/*
 * Runs one CyberIbis banking contract through login, batch item execution and logout against the
 * bank chosen by the contract's bank id. SetData must run first, because it builds the login
 * manager from the contract and from the connection parameters that GetSellazaParams builds out of
 * proxy settings, a built-in bank table and optional per-bank config overrides. ExecLogin logs in
 * through that manager, saves any new password to the contract, registers the supported session
 * types on success and keeps the login result. That kept result decides IsLoginRequiredTask and
 * supplies the security token to the session handlers that ExecuteBatchLogItem creates per item
 * type. ExecLogout sends a request to the bank's logout page.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Threading.Tasks;
using Sellaza.Welletro.Valnerel.CommModule.Common;
using Sellaza.Welletro.Valnerel.CommModule.Contracts.BankProtocols;
using Sellaza.Welletro.Valnerel.CommModule.Contracts.BankProtocols.CyberIbis;
using Sellaza.Welletro.Valnerel.CommModule.Contracts.Common.IO;
using Sellaza.Welletro.Valnerel.CommModule.Jobs.Common.Login;
using Sellaza.Welletro.Valnerel.DataContracts;
using Sellaza.Welletro.Valnerel.InternalContracts;
using XHelper.ServiceContracts;
using XHelper.ServiceContracts.Data;

namespace Sellaza.Welletro.Valnerel.CommModule.Jobs.CyberIbis
{
    /// <summary>
    /// Job for CyberIbis contracts on top of JobBase; the base class supplies the logger, intra
    /// service, batch log DTOs and the session bookkeeping used here.
    /// </summary>
    public class CyberIbisBaseJob : JobBase
    {
        /// <summary>
        /// The reference never changes, but ExecLogin writes a new Password into this object and
        /// saves it, so every later handler sees the updated password.
        /// </summary>
        readonly CyberIbisContractDTO _cyberIbisContractDto;
        /// <summary>
        /// Null until SetData runs; calling ExecLogin before SetData dereferences null and throws a
        /// NullReferenceException.
        /// </summary>
        LoginManager _loginManager;
        /// <summary>
        /// Null until ExecLogin finishes, then holds its result whatever the status; the download
        /// handlers cast it to CyberIbisLoginResult to read the security token.
        /// </summary>
        BaseLoginResult _loginResult;

        /// <summary>
        /// Only stores the contract; the login manager cannot be built yet because it needs the
        /// values that SetData hands to the base class.
        /// </summary>
        public CyberIbisBaseJob(IHelperManager specificPlatform, CyberIbisContractDTO cyberIbisContractDTO) : base(specificPlatform)
        {
            _cyberIbisContractDto = cyberIbisContractDTO;
        }

        /// <summary>
        /// The base SetData must run first, since the login manager reads ValnerelIntraService,
        /// LanguageCode and ContractDetailDto from what it stores.
        /// </summary>
        public override async Task SetData(IValnerelIntraService valnerelIntraService, IValnerelLogManager valnerelLogger, BatchLogDTO batchLogDto, BatchLogItemDTO batchLogItem, ContractDetailDTO contractDetailDto, string languageCode, LogType logType)
        {
            await base.SetData(valnerelIntraService, valnerelLogger, batchLogDto, batchLogItem, contractDetailDto, languageCode, logType);

            // GetSellazaParams runs here, so the bank table and config file are read when the
            // login manager is created.
            _loginManager = new LoginManager(_cyberIbisContractDto, ValnerelIntraService, valnerelLogger, logType, SpecificPlatform, LanguageCode, GetSwCode(), GetSwVersion(), GetSellazaParams());
        }

        /// <summary>
        /// Builds a fresh parameter set on every call and reads the config file each time; SetData,
        /// ExecLogout and GetSessionHandler each call it again instead of keeping one copy.
        /// </summary>
        CyberIbisParams GetSellazaParams()
        {
            // When the proxy settings are initialized, all three proxy values come from them;
            // otherwise each value is read from the WinHttpProxy section of the client config
            // file, defaulting to an empty string.
            var ps = new ProxySettings(SpecificPlatform);

            var ret = new CyberIbisParams
            {
                HttpProxy = ps.IsInitialized ? ps.GetFullProxyIp() : SpecificPlatform.ConfigManager.GetProfileValue("WinHttpProxy", "Proxy", string.Empty, @".\isclnt.config.txt"),
                HttpProxyUser = ps.IsInitialized ? ps.ProxyUser : SpecificPlatform.ConfigManager.GetProfileValue("WinHttpProxy", "WinHttpSetCredentialsU", string.Empty, @".\isclnt.config.txt"),
                HttpProxyPassword = ps.IsInitialized ? ps.ProxyPassword : SpecificPlatform.ConfigManager.GetProfileValue("WinHttpProxy", "WinHttpSetCredentialsP", string.Empty, @".\isclnt.config.txt"),
                UserAgent = Constants.UserAgent
            };

            // TryParse leaves bankId at 0 when BankId is null, empty or not a number; no case
            // below matches 0, so such a contract falls into the default branch.
            int.TryParse(ContractDetailDto.BankId, out var bankId);

            ret.BankId = bankId;
            // Each known id sets all four bank values: name, short name, a Url with host and path
            // but no scheme and ending in a slash, and the bank's CyberIbis id. For example,
            // BankId "6977" gives CyberIbisId 196 and the shared host used by most entries. The
            // trailing slash matters because ExecLogout appends the page name directly to Url.
            switch (ret.BankId)
            {
                case 790:
                    ret.BankName = "Berner Kantonalbank";
                    ret.ShortName = "BEKB";
                    ret.Url = "banking.bekb.ch/cyberibis/";
                    ret.CyberIbisId = 5;
                    break;
                case 789:
                    ret.BankName = "Banque Cantonale du Jura";
                    ret.ShortName = "BCJU";
                    ret.Url = "banking.bcju.ch/cyberibis/";
                    ret.CyberIbisId = 7;
                    break;
                case 6977:
                    ret.BankName = "Clientis Bank Thur";
                    ret.ShortName = "BAT";
                    ret.Url = "bank1.netbanking.ch/cyberibis/";
                    ret.CyberIbisId = 196;
                    break;
                case 6980:
                    ret.BankName = "Clientis Biene - Bank im Rheintal";
                    ret.ShortName = "BBR";
                    ret.Url = "bank1.netbanking.ch/cyberibis/";
                    ret.CyberIbisId = 157;
                    break;
                case 6450:
                    ret.BankName = "Clientis Bank Huttwil";
                    ret.ShortName = "BIH";
                    ret.Url = "bank1.netbanking.ch/cyberibis/";
                    ret.CyberIbisId = 154;
                    break;
                case 6434:
                    ret.BankName = "Clientis Bank im Thal";
                    ret.ShortName = "BIT";
                    ret.Url = "bank1.netbanking.ch/cyberibis/";
                    ret.CyberIbisId = 172;
                    break;
                case 6964:
                    ret.BankName = "Bank in Zuzwil";
                    ret.ShortName = "BIZ";
                    ret.Url = "bank1.netbanking.ch/cyberibis/";
                    ret.CyberIbisId = 123;
                    break;
                case 6250:
                    ret.BankName = "Clientis Banque Jura Laufon";
                    ret.ShortName = "BJL";
                    ret.Url = "bank1.netbanking.ch/cyberibis/";
                    ret.CyberIbisId = 112;
                    break;
                case 6588:
                    ret.BankName = "Clientis Bank Leerau";
                    ret.ShortName = "BLK";
                    ret.Url = "bank1.netbanking.ch/cyberibis/";
                    ret.CyberIbisId = 133;
                    break;
                case 6858:
                    ret.BankName = "Clientis BS Bank Schaffhausen";
                    ret.ShortName = "BSB";
                    ret.Url = "bank1.netbanking.ch/cyberibis/";
                    ret.CyberIbisId = 127;
                    break;
                case 6888:
                    ret.BankName = "Clientis Bezirkssparkasse Uster";
                    ret.ShortName = "BSU";
                    ret.Url = "bank1.netbanking.ch/cyberibis/";
                    ret.CyberIbisId = 162;
                    break;
                case 6808:
                    ret.BankName = "Clientis Bank Sparhafen Zürich";
                    ret.ShortName = "BSZ";
                    ret.Url = "bank1.netbanking.ch/cyberibis/";
                    ret.CyberIbisId = 187;
                    break;
                case 6955:
                    ret.BankName = "Clientis Bank Toggenburg";
                    ret.ShortName = "CBT";
                    ret.Url = "bank1.netbanking.ch/cyberibis/";
                    ret.CyberIbisId = 147;
                    break;
                case 6182:
                    ret.BankName = "Caisse d'Epargne du District de Cossonay";
                    ret.ShortName = "CCO";
                    ret.Url = "bank1.netbanking.ch/cyberibis/";
                    ret.CyberIbisId = 179;
                    break;
                case 6240:
                    ret.BankName = "Clientis Caisse d'Epargne du District de Courtelary";
                    ret.ShortName = "CEC";
                    ret.Url = "bank1.netbanking.ch/cyberibis/";
                    ret.CyberIbisId = 139;
                    break;
                case 6163:
                    ret.BankName = "Clientis Caisse d'Epargne de la Ville de Fribourg";
                    ret.ShortName = "CEF";
                    ret.Url = "bank1.netbanking.ch/cyberibis/";
                    ret.CyberIbisId = 119;
                    break;
                case 6156:
                    ret.BankName = "Clientis Caisse d'Epargne de Prez, Corserey et Noréaz";
                    ret.ShortName = "CEP";
                    ret.Url = "bank1.netbanking.ch/cyberibis/";
                    ret.CyberIbisId = 153;
                    break;
                case 6168:
                    ret.BankName = "Caisse d'Epargne de Siviriez";
                    ret.ShortName = "CES";
                    ret.Url = "bank1.netbanking.ch/cyberibis/";
                    ret.CyberIbisId = 150;
                    break;
                case 6575:
                    ret.BankName = "Clientis Bank Küttingen-Erlinsbach";
                    ret.ShortName = "CKE";
                    ret.Url = "bank1.netbanking.ch/cyberibis/";
                    ret.CyberIbisId = 171;
                    break;
                case 6180:
                    ret.BankName = "Clientis Crédit Mutuel de la Vallée S.A.";
                    ret.ShortName = "CMV";
                    ret.Url = "bank1.netbanking.ch/cyberibis/";
                    ret.CyberIbisId = 181;
                    break;
                case 8397:
                    ret.BankName = "DC Bank";
                    ret.ShortName = "DCB";
                    ret.Url = "banking.dcbank.ch/cyberibis/";
                    ret.CyberIbisId = 74;
                    break;
                case 6935:
                    ret.BankName = "Clientis Ersparnisanstalt Oberuzwil";
                    ret.ShortName = "EAO";
                    ret.Url = "bank1.netbanking.ch/cyberibis/";
                    ret.CyberIbisId = 193;
                    break;
                case 6670:
                    ret.BankName = "Clientis EB Entlebucher Bank";
                    ret.ShortName = "EBS";
                    ret.Url = "bank1.netbanking.ch/cyberibis/";
                    ret.CyberIbisId = 194;
                    break;
                case 6387:
                    ret.BankName = "Ersparniskasse Affoltern i. E.";
                    ret.ShortName = "EKA";
                    ret.Url = "bank1.netbanking.ch/cyberibis/";
                    ret.CyberIbisId = 125;
                    break;
                case 6835:
                    ret.BankName = "Clientis Ersparniskasse Schaffhausen";
                    ret.ShortName = "EKS";
                    ret.Url = "bank1.netbanking.ch/cyberibis/";
                    ret.CyberIbisId = 143;
                    break;
                case 6807:
                    ret.BankName = "GRB Glarner Regionalbank";
                    ret.ShortName = "GRB";
                    ret.Url = "bank1.netbanking.ch/cyberibis/";
                    ret.CyberIbisId = 169;
                    break;
                case 6875:
                    ret.BankName = "Leihkasse Stammheim";
                    ret.ShortName = "LKS";
                    ret.Url = "bank1.netbanking.ch/cyberibis/";
                    ret.CyberIbisId = 144;
                    break;
                case 6830:
                    ret.BankName = "Lienhardt & Partner Privatbank Zürich AG";
                    ret.ShortName = "LPZ";
                    ret.Url = "bank1.netbanking.ch/cyberibis/";
                    ret.CyberIbisId = 164;
                    break;
                case 6327:
                    ret.BankName = "Obersimmentalische Volksbank";
                    ret.ShortName = "OVZ";
                    ret.Url = "bank1.netbanking.ch/cyberibis/";
                    ret.CyberIbisId = 198;
                    break;
                case 6828:
                    ret.BankName = "Clientis Regiobank Männedorf";
                    ret.ShortName = "RBM";
                    ret.Url = "bank1.netbanking.ch/cyberibis/";
                    ret.CyberIbisId = 191;
                    break;
                case 6342:
                    ret.BankName = "SB Saanen Bank";
                    ret.ShortName = "SBS";
                    ret.Url = "bank1.netbanking.ch/cyberibis/";
                    ret.CyberIbisId = 195;
                    break;
                case 6666:
                    ret.BankName = "Sparkasse Engelberg";
                    ret.ShortName = "SKE";
                    ret.Url = "bank1.netbanking.ch/cyberibis/";
                    ret.CyberIbisId = 173;
                    break;
                case 6824:
                    ret.BankName = "Clientis Sparkasse Horgen AG";
                    ret.ShortName = "SKH";
                    ret.Url = "bank1.netbanking.ch/cyberibis/";
                    ret.CyberIbisId = 189;
                    break;
                case 6886:
                    ret.BankName = "Clientis Sparkasse Küsnacht ZH";
                    ret.ShortName = "SKK";
                    ret.Url = "bank1.netbanking.ch/cyberibis/";
                    ret.CyberIbisId = 190;
                    break;
                case 6428:
                    ret.BankName = "Clientis Sparkasse Oftringen";
                    ret.ShortName = "SKO";
                    ret.Url = "bank1.netbanking.ch/cyberibis/";
                    ret.CyberIbisId = 188;
                    break;
                case 6633:
                    ret.BankName = "Sparkasse Schwyz";
                    ret.ShortName = "SKS";
                    ret.Url = "bank1.netbanking.ch/cyberibis/";
                    ret.CyberIbisId = 166;
                    break;
                case 8396:
                    ret.BankName = "Spar- und Leihkasse Gürbental SLG";
                    ret.ShortName = "SLG";
                    ret.Url = "banking.slguerbetal.ch/cyberibis/";
                    ret.CyberIbisId = 41;
                    break;
                case 6363:
                    ret.BankName = "Spar + Leihkasse Münsingen";
                    ret.ShortName = "SLM";
                    ret.Url = "bank1.netbanking.ch/cyberibis/";
                    ret.CyberIbisId = 126;
                    break;
                case 6374:
                    ret.BankName = "Spar- und Leihkasse Riggisberg";
                    ret.ShortName = "SLR";
                    ret.Url = "bank1.netbanking.ch/cyberibis/";
                    ret.CyberIbisId = 197;
                    break;
                case 6814:
                    ret.BankName = "Clientis Sparcassa 1816";
                    ret.ShortName = "SPC";
                    ret.Url = "bank1.netbanking.ch/cyberibis/";
                    ret.CyberIbisId = 142;
                    break;
                case 6186:
                    ret.BankName = "Clientis Sparkasse Sense";
                    ret.ShortName = "SSB";
                    ret.Url = "bank1.netbanking.ch/cyberibis/";
                    ret.CyberIbisId = 120;
                    break;
                case 6380:
                    ret.BankName = "Spar + Leihkasse Steffisburg";
                    ret.ShortName = "STE";
                    ret.Url = "bank1.netbanking.ch/cyberibis/";
                    ret.CyberIbisId = 168;
                    break;
                case 6850:
                    ret.BankName = "Clientis Sparkasse Zürcher Oberland";
                    ret.ShortName = "SZO";
                    ret.Url = "bank1.netbanking.ch/cyberibis/";
                    ret.CyberIbisId = 161;
                    break;
                case 6866:
                    ret.BankName = "Clientis Spar- und Leihkasse Thayngen";
                    ret.ShortName = "THA";
                    ret.Url = "bank1.netbanking.ch/cyberibis/";
                    ret.CyberIbisId = 152;
                    break;
                case 6690:
                    ret.BankName = "Clientis Triba Partner Bank";
                    ret.ShortName = "TPB";
                    ret.Url = "bank1.netbanking.ch/cyberibis/";
                    ret.CyberIbisId = 165;
                    break;
                case 6950:
                    ret.BankName = "Vadian Bank";
                    ret.ShortName = "VAD";
                    ret.Url = "banking.vadianbank.ch/cyberibis/";
                    ret.CyberIbisId = 58;
                    break;
                case 8821:
                    ret.BankName = "Voralberger Landes- und Hypothekenbank";
                    ret.ShortName = "VLH";
                    ret.Url = "bank1.netbanking.ch/cyberibis/";
                    ret.CyberIbisId = 129;
                    break;
                case 8328:
                    ret.BankName = "Caisse d'Epargne de Vuisternens - dt - Romont";
                    ret.ShortName = "VUI";
                    ret.Url = "bank1.netbanking.ch/cyberibis/";
                    ret.CyberIbisId = 140;
                    break;
                case 6877:
                    ret.BankName = "ZLB Zürcher Landbank";
                    ret.ShortName = "ZLB";
                    ret.Url = "bank1.netbanking.ch/cyberibis/";
                    ret.CyberIbisId = 146;
                    break;
                default:
                    // unknown bank
                    ret.BankName = $"Bank mit BC {ContractDetailDto.BankId}";
                    ret.ShortName = ret.BankName;
                    ret.Url = $"banking.bc{ContractDetailDto.BankId}.ch/cyberibis/";
                    ret.CyberIbisId= 0;
                    break;
            }

            // The config section is the raw BankId string, so an override can also supply Url and
            // CyberIbisId for a bank that is not in the table above.
            var bankIdSection = ContractDetailDto.BankId;
            // The flag defaults to "N" when missing and is upper-cased before the comparison, so
            // "y" and "Y" both enable the override.
            if (SpecificPlatform.ConfigManager.GetProfileValue(bankIdSection, "OverwriteParameters", "N", @"IsClnt.Config.txt").ToUpper() == "Y")
            {
                // Once the flag is set, Url is replaced even when the URL key is missing, which
                // leaves it empty instead of keeping the table value.
                ret.Url = SpecificPlatform.ConfigManager.GetProfileValue(bankIdSection, "URL", string.Empty, @"IsClnt.Config.txt");

                var cyberIbisId = SpecificPlatform.ConfigManager.GetProfileValue(bankIdSection, "CyberIbisId", string.Empty, @"IsClnt.Config.txt");
                // int.Parse throws when the value is empty or not a number, so a section with the
                // flag set must also contain a numeric CyberIbisId.
                ret.CyberIbisId = int.Parse(cyberIbisId);
            }
            return ret;
        }

        /// <summary>
        /// This job type always reports that user interaction is required.
        /// </summary>
        public override ExecStateDTO UserInteractionRequired => ExecStateDTO.Required;

        /// <summary>
        /// Software code and version are passed to the LoginManager constructor in SetData.
        /// </summary>
        override internal string GetSwCode() => "VALNEREL";

        override internal string GetSwVersion() => "2.1.50.0";

        /// <summary>
        /// Needs SetData to have run first. Returns only the status and result of the login, while
        /// the full login result is kept in _loginResult for IsLoginRequiredTask and the session
        /// handlers.
        /// </summary>
        public override async Task<ExeResult> ExecLogin(BatchLogItemDTO item)
        {
            // A new GUID per call is put into every log line of this login, so the entry and exit
            // lines of one attempt can be matched.
            var logGuid = Guid.NewGuid().ToString();
            await ValnerelLogger.DebugTask(LogType, "LogGuid = \"{0}\" Entered CyberIbisBaseJob.ExecLogin: BatchLogDTO.Id = \"{1}\" CyberIbisContractDTO.Number = \"{2}\"", logGuid, BatchLogDto.Id, _cyberIbisContractDto.Contract.Number);

            // The item is stored on the job before the login call, so the login manager gets the
            // same item that later saves use.
            BatchLogItemDto = item;

            var loginResult = await _loginManager.LoginTask(logGuid, _cyberIbisContractDto.Password, _cyberIbisContractDto.Contract, BatchLogDto, BatchLogItemDto, null, null);

            // The new password is written back and saved before the status check, so it is kept
            // even when the login status is not IspOk.
            if (!string.IsNullOrEmpty(loginResult.NewPassword))
            {
                _cyberIbisContractDto.Password = loginResult.NewPassword;
                await ValnerelLogger.DebugTask(LogType, "LogGuid = \"{0}\"  Call ValnerelIntraService.SaveContractExt", logGuid);
                await ValnerelIntraService.SaveContract(_cyberIbisContractDto);
            }

            // Supported sessions are registered only after a successful login.
            if (loginResult.Status == ExeStatus.IspOk)
            {
                await SaveSessions(logGuid);
            }

            await ValnerelLogger.DebugTask(LogType, "LogGuid = \"{0}\" Exit FinnovaStandardJob.ExecLogin:  ExeStatus = \"{1}\"", logGuid, loginResult.Status);
            // Kept for every status, so after a failed login IsLoginRequiredTask also returns
            // false.
            _loginResult = loginResult;
            return new ExeResult
            {
                Status = loginResult.Status,
                Result = loginResult.Result
            };
        }

        /// <summary>
        /// Registers exactly the three session types that GetSessionHandler can build a handler
        /// for.
        /// </summary>
        async Task SaveSessions(string logGuid)
        {
            var supportedSessionTypes = new List<int>();
            supportedSessionTypes.Add((int)SessionTypeDTO.DTAAvoUpload);
            supportedSessionTypes.Add((int)SessionTypeDTO.MT940Download);
            supportedSessionTypes.Add((int)SessionTypeDTO.BESRDownload);

            await SaveSessions(supportedSessionTypes, logGuid, LogType);
        }

        /// <summary>
        /// A login is needed until ExecLogin has stored a login result.
        /// </summary>
        public override async Task<bool> IsLoginRequiredTask()
        {
            // Depends only on whether ExecLogin has completed, not on the login status it stored.
            return _loginResult == null;
        }

        public override async Task ExecLogout()
        {
            var url = $"https://{GetSellazaParams().Url}logout.jspa";
            var requestEncoding = Encoding.GetEncoding("ISO-8859-1");
            var webRequestPar = new XHttpWebRequestPar
            {
                Method = HttpMethod.GET,
                Url = url,
                Accept = "*/*",
                ContentType = "text/plain; charset=ISO-8859-15",
                Message = string.Empty,
                RequestEncoding = requestEncoding,
                ResponseEncoding = requestEncoding,
            };
            await SpecificPlatform.HttpWebRequest.Post(webRequestPar);
        }

        /// <summary>
        /// Needs a prior ExecLogin for the download types, because their handlers read the stored
        /// login result. It marks the item active, runs the handler for its type, marks the session
        /// inactive when the handler asks for it, then updates and saves the item.
        /// </summary>
        public override async Task ExecuteBatchLogItem(BatchLogItemDTO item)
        {
            // The missing item is logged as fatal before the exception is thrown, so it shows up
            // in the log even when the caller swallows the exception.
            if (item == null)
            {
                await ValnerelLogger.FatalTask(LogType,"ArgumentNullException in CyberIbisBaseJob.ExecuteBatchLogItem: BatchLogItemDTO is mandatory!");
                throw new ArgumentNullException(nameof(item), "BatchLogItemDTO is mandatory!");
            }

            // Like ExecLogin, each call gets its own GUID for its log lines and for the error text
            // of unsupported types.
            var logGuid = Guid.NewGuid().ToString();
            await ValnerelLogger.DebugTask(LogType,
                "LogGuid = \"{0}\" Entered CyberIbisBaseJob.ExecuteBatchLogItem: BatchLogDTO.Id = \"{1}\" BatchLogItemDTO.Id = \"{2}\" BatchLogItemDTO.Type = \"{3}\"",
                logGuid, BatchLogDto.Id, item.Id, item.Type);

            BatchLogItemDto = item;
            // Start time and Active state are set on the shared item before the handler runs, so
            // any save during the handler sees them.
            BatchLogItemDto.StartedAt = DateTime.Now;
            BatchLogItemDto.State = ItemExecStateDTO.Active;

            var result = new ExeResult();
            result.Status = ExeStatus.IspTerminate;
            result.Result.ResultCode = 99;
            result.Result.ResultDescription = string.Empty;
            // A new handler is built for every item, which rebuilds the connection parameters and
            // reads the config file again.
            var sessionHandler = GetSessionHandler(item.Type);
            if (sessionHandler != null)
            {
                result = await sessionHandler.ExecuteTask(logGuid, ContractDetailDto, BatchLogItemDto);
                // The session is set inactive only when both conditions hold: the handler asks for
                // it and the result code is 1.
                if (sessionHandler.SetSessionInactive && result.Result.ResultCode == 1)
                {
                    await SetSessionInactive(item.Type);
                }
            }
            else
            {
                // An item type with no handler ends as IspFatalError with result code 9, and the
                // description carries the log GUID so it can be matched to this fatal log line.
                await ValnerelLogger.FatalTask(LogType, "LogGuid = \"{0}\" Message = \"Not supported SessionTypeDTO!\"", logGuid);
                result = new ExeResult();
                result.Status = ExeStatus.IspFatalError;
                result.Result.ResultCode = 9;
                result.Result.ResultDescription = $"LogGuid = \"{logGuid}\" Not supported SessionTypeDTO!";
            }

            // Both branches reach UpdateState and SaveTask; if the handler throws, the exception
            // propagates and the item is neither updated nor saved here.
            UpdateState(item, result);
            await SaveTask(item, LogType);
            await ValnerelLogger.DebugTask(LogType, "LogGuid = \"{0}\" Exit CyberIbisBaseJob.ExecuteBatchLogItem: BatchLogItemDTO.State = \"{1}\" BatchLogItemDTO.DetailInfo = \"{2}\"", logGuid, item.State, item.DetailInfo);
        }

        /// <summary>
        /// Returns null for any type other than the three registered by SaveSessions, and the
        /// caller treats null as an unsupported type.
        /// </summary>
        ISessionHandler GetSessionHandler(SessionTypeDTO type)
        {
            switch (type)
            {
                case SessionTypeDTO.MT940Download:
                    // The direct cast needs _loginResult to be a CyberIbisLoginResult. A null
                    // result passes the cast but throws a NullReferenceException when
                    // SecurityToken is read, and any other type throws an InvalidCastException.
                    // The BESR case below has the same requirement.
                    return new SessionTypes.Mt940DownloadHandler(SpecificPlatform, ValnerelIntraService, ValnerelLogger, LogType, GetSellazaParams(), type, _cyberIbisContractDto, ((CyberIbisLoginResult)_loginResult).SecurityToken);
                case SessionTypeDTO.BESRDownload:
                    return new SessionTypes.BesrDownloadHandler(SpecificPlatform, ValnerelIntraService, ValnerelLogger, LogType, GetSellazaParams(), type, _cyberIbisContractDto, ((CyberIbisLoginResult)_loginResult).SecurityToken);
                case SessionTypeDTO.DTAAvoUpload:
                    // Unlike the download handlers, this one takes the intra service before the
                    // platform and gets the whole login result through "as", so it receives null
                    // instead of an exception when no CyberIbisLoginResult is stored.
                    return new SessionTypes.DtaUploadHandler( ValnerelIntraService,  SpecificPlatform,  ValnerelLogger, LogType,  GetSellazaParams(), _loginResult as CyberIbisLoginResult );

                default: return null;
            }
        }
    }
}

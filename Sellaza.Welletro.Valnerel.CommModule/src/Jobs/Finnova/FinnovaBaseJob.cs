/*
 * Runs batch items for Finnova-platform banks and builds the connection settings those runs use.
 * SetData first runs the base setup and then fills FinnovaParams from a built-in table keyed by
 * the contract's bank number, with optional per-bank overrides read from isclnt.config.txt.
 * ExecuteBatchLogItem marks the item running, asks GetSessionHandler for a fresh handler that
 * matches the item's session type, runs it with the shared FinnovaParams, and then records and
 * saves the outcome. SaveFinnovaSessions registers the same nine session types that
 * GetSessionHandler can serve, so derived jobs such as FinnovaSoftCertJob call it once a login has
 * succeeded. SetData must run before ExecuteBatchLogItem, because handlers are built from the
 * FinnovaParams field and the ContractDetailDto that SetData provides.
 */
using System;
using System.Collections.Generic;
using System.Runtime.ExceptionServices;
using System.Threading.Tasks;
using XHelper.ServiceContracts;
using CommProtocols_Finnova = Sellaza.Welletro.Valnerel.CommModule.Contracts.BankProtocols.Finnova;
using CommProtocols = Sellaza.Welletro.Valnerel.CommModule.Contracts.BankProtocols;
using CommIO = Sellaza.Welletro.Valnerel.CommModule.Contracts.Common.IO;
using IntraService = Sellaza.Welletro.Valnerel.InternalContracts;
using DataContracts = Sellaza.Welletro.Valnerel.DataContracts;

namespace Sellaza.Welletro.Valnerel.CommModule.Jobs.Finnova
{
    /// <summary>
    /// Base for jobs that talk to the Finnova online-banking platform. It resolves the bank's
    /// connection settings once in SetData and hands them to every session handler it creates.
    /// </summary>
    public abstract class FinnovaBaseJob : JobBase
    {
        /// <summary>
        /// Set by SetData. Handlers built before SetData has run receive null here.
        /// </summary>
        protected CommProtocols_Finnova.FinnovaParams FinnovaParams;

        /// <summary>
        /// Only passes the platform helper to JobBase. FinnovaParams stays null until SetData runs,
        /// so a derived job must not create handlers or login managers in its constructor.
        /// </summary>
        protected FinnovaBaseJob(IHelperManager specificPlatform)
            : base(specificPlatform)
        {
        }

        /// <summary>
        /// Derived jobs override this method again and call it first. FinnovaSoftCertJob, for
        /// example, passes base.FinnovaParams to its login manager right after this call returns,
        /// so FinnovaParams must be filled by the time this method completes.
        /// </summary>
        public override async Task SetData(
            IntraService.IValnerelIntraService valnerelIntraService,
            CommIO.IValnerelLogManager valnerelLogger,
            DataContracts.BatchLogDTO batchLog,
            DataContracts.BatchLogItemDTO batchLogItem,
            DataContracts.ContractDetailDTO contractDetailDto,
            string languageCode,
            CommIO.LogType logType)
        {
            // The base call must come first: GetFinnovaParams reads ContractDetailDto, which the
            // base SetData assigns.
            await base.SetData(valnerelIntraService, valnerelLogger, batchLog, batchLogItem, contractDetailDto, languageCode, logType);
            // The software code and version come from the two overrides below. If GetFinnovaParams
            // throws, the exception leaves SetData before this assignment, so FinnovaParams keeps
            // its earlier value, which is null on a first call.
            this.FinnovaParams = await this.GetFinnovaParams(this.GetSwCode(), this.GetSwVersion());
        }

        /// <summary>
        /// Runs one batch item through the handler for its session type, then records the outcome
        /// on the item and saves it. An unsupported type is not thrown. It is saved as a fatal
        /// result with code 9.
        /// </summary>
        public override async Task ExecuteBatchLogItem(DataContracts.BatchLogItemDTO item)
        {
            // The null check runs before anything is changed or saved. A null item therefore
            // leaves the job's current item and the batch log untouched, and the caller receives
            // the exception.
            if (item == null)
            {
                // The fatal log line is awaited before the throw, so the failure is recorded even
                // if the caller swallows the ArgumentNullException.
                await ValnerelLogger.FatalTask(LogType, "ArgumentNullException in FinnovaBaseJob.ExecuteBatchLogItem: BatchLogItemDTO is mandatory!");
                throw new ArgumentNullException("item", "BatchLogItemDTO is mandatory!");
            }
            // This per-call id ties together every log line of this item, including those written
            // by the handler.
            string logGuid = Guid.NewGuid().ToString();
            // BatchLogDto comes from the base SetData. The entry line records the batch id, item
            // id and session type, so a run can be traced from its LogGuid alone.
            await ValnerelLogger.DebugTask(LogType, "LogGuid = \"{0}\" Entered FinnovaBaseJob.ExecuteBatchLogItem: BatchLogDTO.Id = \"{1}\" BatchLogItemDTO.Id = \"{2}\" BatchLogItemDTO.Type = \"{3}\"", logGuid, BatchLogDto.Id, item.Id, item.Type);

            // Makes the incoming item the job's current item. The handler below receives it
            // through BatchLogItemDto, while UpdateState and SaveTask receive item directly.
            BatchLogItemDto = item;
            // The start time is local time from DateTime.Now, not UTC.
            BatchLogItemDto.StartedAt = DateTime.Now;
            // Running is only the in-progress state. The final state is written later by
            // UpdateState from the result, on both the handler path and the unsupported-type path.
            BatchLogItemDto.State = DataContracts.ItemExecStateDTO.Running;

            // Starts as a terminate result with code 99. When a handler is found, its result
            // replaces this value completely.
            CommProtocols.ExeResult result = new CommProtocols.ExeResult();
            // Status, ResultCode and ResultDescription are written straight onto the new object,
            // so this relies on the ExeResult constructor supplying a non-null Result. The
            // unsupported-type branch makes the same assumption.
            result.Status = CommProtocols.ExeStatus.IspTerminate;
            result.Result.ResultCode = 99;
            result.Result.ResultDescription = String.Empty;

            // A new handler instance is built for every item, and each one captures the
            // FinnovaParams that SetData produced. A handler therefore never sees settings from a
            // different contract.
            CommProtocols.ISessionHandler handler = GetSessionHandler(item.Type);
            if (handler != null)
            {
                // The LogGuid is passed to the handler so its log lines share this item's id.
                // ContractDetailDto is the one stored by the base SetData.
                result = await handler.ExecuteTask(logGuid, ContractDetailDto, BatchLogItemDto);

                // The session is marked inactive only when the handler asks for it and reports
                // result code 1. Other codes keep the session active.
                if (handler.SetSessionInactive && result.Result.ResultCode == 1)
                {
                    // Only the item's own session type is passed. Worked cases: a handler with
                    // SetSessionInactive true that returns code 1 deactivates the type. The same
                    // handler returning code 0 leaves it active. A handler with SetSessionInactive
                    // false never deactivates anything, whatever code it returns.
                    await SetSessionInactive(item.Type);
                }
            }
            else
            {
                // Unlike the null-item case, this path does not throw. The item still goes through
                // UpdateState and SaveTask below.
                await ValnerelLogger.FatalTask(LogType, "LogGuid = \"{0}\" Message = \"Not supported SessionTypeDTO!\"", logGuid);

                // A fresh ExeResult replaces the default one, so none of the default's values
                // carry over into the fatal result.
                result = new CommProtocols.ExeResult();
                result.Status = CommProtocols.ExeStatus.IspFatalError;
                result.Result.ResultCode = 9;
                // The LogGuid is embedded in the saved description, so an operator looking at the
                // stored item can find the matching log lines.
                result.Result.ResultDescription = String.Format("LogGuid = \"{0}\" Not supported SessionTypeDTO!", logGuid);
            }

            // State is updated and saved on both paths, so a missing handler still leaves the item
            // in a final, persisted state.
            UpdateState(item, result);
            // Saving uses the job's LogType. The item passed here is the same reference that was
            // assigned to BatchLogItemDto.
            await SaveTask(item, this.LogType);
            // The exit line reports State and DetailInfo as they stand after UpdateState and
            // SaveTask. It is written only if neither call throws.
            await ValnerelLogger.DebugTask(LogType, "LogGuid = \"{0}\" Exit MiroTroBankingBaseJob.ExecuteBatchLogItem: BatchLogItemDTO.State = \"{1}\" BatchLogItemDTO.DetailInfo = \"{2}\"", logGuid, item.State, item.DetailInfo);
        }

        /// <summary>
        /// Maps a session type to a new handler instance. Any type not listed, including
        /// IsabelFilesUpload and LsvFilesUpload's neighbours not named here, returns null, which
        /// the caller treats as unsupported.
        /// </summary>
        private CommProtocols.ISessionHandler GetSessionHandler(DataContracts.SessionTypeDTO type)
        {
            // Starting from null means any session type without a case below comes back as null.
            // ExecuteBatchLogItem turns that into the code 9 fatal result.
            CommProtocols.ISessionHandler returnValue = null;
            // The switch has no default branch. To support a new session type, add a case here and
            // add the same type in SaveFinnovaSessions, so that registration and dispatch stay
            // matched.
            switch (type)
            {
                // The upload handlers take ValnerelIntraService before SpecificPlatform, while
                // every download handler below takes SpecificPlatform first. Keep that argument
                // order when adding a case of either kind.
                case DataContracts.SessionTypeDTO.DtaFilesUpload:
                    returnValue = new SessionTypes.DtaUploadHandler(ValnerelIntraService, SpecificPlatform, ValnerelLogger, LogType, FinnovaParams);
                    break;
                case DataContracts.SessionTypeDTO.PainFilesUpload:
                    returnValue = new SessionTypes.PainUploadHandler(ValnerelIntraService, SpecificPlatform, ValnerelLogger, LogType, FinnovaParams);
                    break;
                // LsvFilesUpload is served here and is registered last in SaveFinnovaSessions.
                case DataContracts.SessionTypeDTO.LsvFilesUpload:
                    returnValue = new SessionTypes.LSVUploadHandler(ValnerelIntraService, SpecificPlatform, ValnerelLogger, LogType, FinnovaParams);
                    break;
                // Handler class names do not match the enum names here: the Camt53 type is served
                // by Mt940DownloadHandler, and Camt5354 and Camt56 likewise map to Esr and Mt571
                // handlers.
                case DataContracts.SessionTypeDTO.Camt53FilesDownload:
                    // All four download handlers in this group receive the same five arguments, in
                    // the same order.
                    returnValue = new SessionTypes.Mt940DownloadHandler(SpecificPlatform, ValnerelIntraService, ValnerelLogger, LogType, FinnovaParams);
                    break;
                case DataContracts.SessionTypeDTO.Camt5354FilesDownload:
                    returnValue = new SessionTypes.EsrDownloadHandler(SpecificPlatform, ValnerelIntraService, ValnerelLogger, LogType, FinnovaParams);
                    break;
                case DataContracts.SessionTypeDTO.Camt56FilesDownload:
                    returnValue = new SessionTypes.Mt571DownloadHandler(SpecificPlatform, ValnerelIntraService, ValnerelLogger, LogType, FinnovaParams);
                    break;
                case DataContracts.SessionTypeDTO.EdocFilesDownload:
                    returnValue = new SessionTypes.EDocDownloadHandler(SpecificPlatform, ValnerelIntraService, ValnerelLogger, LogType, FinnovaParams);
                    break;
                // Both CAMT types share one downloader class. Only the request keyword passed as
                // the last argument tells them apart.
                case DataContracts.SessionTypeDTO.Camt53GetFilesDownload:
                    // CAMTDownloader takes one extra argument, the request keyword. This case
                    // passes "CAMT053GET".
                    returnValue = new SessionTypes.CAMTDownloader(SpecificPlatform, ValnerelIntraService, ValnerelLogger, LogType, FinnovaParams, "CAMT053GET");
                    break;
                case DataContracts.SessionTypeDTO.Camt54FilesDownload:
                    // The same downloader class with "CAMT054FILE" serves the Camt54 session type.
                    returnValue = new SessionTypes.CAMTDownloader(SpecificPlatform, ValnerelIntraService, ValnerelLogger, LogType, FinnovaParams, "CAMT054FILE");
                    break;
            }

            // The result is either a newly constructed handler or null. No instance is cached or
            // reused between calls.
            return returnValue;
        }

        /// <summary>
        /// SetData passes this value to GetFinnovaParams as vendorApplication.
        /// </summary>
        internal override string GetSwCode()
        {
            // A fixed string, the same for every bank and contract.
            return "MELBETRA VALNEREL";
        }

        /// <summary>
        /// SetData passes this value to GetFinnovaParams as vendorVersion.
        /// </summary>
        internal override string GetSwVersion()
        {
            // Read from the module's shared constants, so every job in the module reports the same
            // version.
            return CommModule.Common.Constants.SoftwareVersion;
        }

        /// <summary>
        /// Builds connection settings for the contract's bank number. It starts from the built-in
        /// table, then applies overrides from the bank's section in isclnt.config.txt when
        /// OverwriteParameters is Y. Any exception is logged and rethrown with its original stack
        /// trace.
        /// </summary>
        protected async Task<CommProtocols_Finnova.FinnovaParams> GetFinnovaParams(string vendorApplication, string vendorVersion)
        {
            try
            {
                // Fields that the code below does not set keep whatever the FinnovaParams
                // constructor gives them. For example, IsInUseXsaLogin is set only for bank 445,
                // and IsBcValid is set only in the default branch.
                CommProtocols_Finnova.FinnovaParams returnValue = new CommProtocols_Finnova.FinnovaParams();
                // HTTPS is the default. Only the test institute 445 turns it off in the table,
                // though the config override can change it for any bank.
                returnValue.IsHttps = true;

                int bankId = 0;
                // A BankId that is null, empty or not a number makes TryParse fail and leaves
                // bankId at 0, which falls to the default branch. Leading zeros are accepted, so
                // "0763" parses to 763 and selects the Appenzeller Kantonalbank entry.
                int.TryParse(this.ContractDetailDto.BankId, out bankId);
                returnValue.BankId = bankId;

                // Case order has no effect in a switch. Each bank number selects at most one
                // entry, and numbers without a case go to the default.
                switch (returnValue.BankId)
                {
                    // The test institute is the only entry that changes more than the name, short
                    // name and URL. It also sets IsHttps and IsInUseXsaLogin.
                    case 445:
                        {
                            returnValue.BankName = "Finnova Test V2";
                            returnValue.BankShortName = "finnova";
                            returnValue.Url = "ebanking-int.finnova.ch";
                            returnValue.IsHttps = false;
                            // Only this entry sets the XSA login flag. Every other bank keeps the
                            // value from the FinnovaParams constructor.
                            returnValue.IsInUseXsaLogin = true;
                            break;
                        }
                    // A typical entry sets only BankName, BankShortName and Url, leaving IsHttps
                    // true. A new bank can be added the same way, with Url as a bare host name
                    // without scheme or path.
                    case 763:
                        {
                            returnValue.BankName = "Appenzeller Kantonalbank";
                            returnValue.BankShortName = "AIKB";
                            returnValue.Url = "inba.appkb.ch";
                            break;
                        }
                    case 765:
                        {
                            returnValue.BankName = "Banque Cantonale du Valais";
                            returnValue.BankShortName = "BCVS";
                            returnValue.Url = "e-banking.bcvs.ch";
                            break;
                        }
                    case 766:
                        {
                            returnValue.BankName = "Banque Cantonale Neuchâteloise";
                            returnValue.BankShortName = "BCN";
                            returnValue.Url = "netbanking.bcn.ch";
                            break;
                        }
                    case 768:
                        {
                            returnValue.BankName = "Banque Cantonale de Fribourg";
                            returnValue.BankShortName = "FRKB";
                            returnValue.Url = "inba.bcf.ch";
                            break;
                        }
                    case 773:
                        {
                            returnValue.BankName = "Glarner Kantonalbank";
                            returnValue.BankShortName = "GLKB";
                            returnValue.Url = "ebanking.glkb.ch";
                            break;
                        }
                    case 774:
                        {
                            returnValue.BankName = "Graubündner Kantonalbank";
                            returnValue.BankShortName = "GRKB";
                            returnValue.Url = "e-banking.gkb.ch";
                            break;
                        }
                    case 777:
                        {
                            returnValue.BankName = "Schwyzer Kantonalbank";
                            returnValue.BankShortName = "SZKB";
                            returnValue.Url = "wwwsec.szkb.ch";
                            break;
                        }
                    case 779:
                        {
                            returnValue.BankName = "Nidwaldner Kantonalbank";
                            returnValue.BankShortName = "NWKB";
                            returnValue.Url = "inba.nkb.ch";
                            break;
                        }
                    case 780:
                        {
                            returnValue.BankName = "Obwaldner Kantonalbank";
                            returnValue.BankShortName = "OWKB";
                            returnValue.Url = "internetbank.owkb.ch";
                            break;
                        }
                    case 782:
                        {
                            returnValue.BankName = "Schaffhauser Kantonalbank";
                            returnValue.BankShortName = "SHKB";
                            returnValue.Url = "wwwsec.shkb.ch";
                            break;
                        }
                    case 785:
                        {
                            returnValue.BankName = "Urner Kantonalbank";
                            returnValue.BankShortName = "URKB";
                            returnValue.Url = "wwwsec.urkb.ch";
                            break;
                        }
                    case 788:
                        {
                            returnValue.BankName = "Banque Cantonale de Geneve";
                            returnValue.BankShortName = "GEKB";
                            returnValue.Url = "netbanking.bcge.ch";
                            break;
                        }
                    case 787:
                        {
                            returnValue.BankName = "Zuger Kantonalbank";
                            returnValue.BankShortName = "ZGKB";
                            returnValue.Url = "wwwsec.ebanking.zugerkb.ch";
                            break;
                        }
                    case 6180:
                        {
                            returnValue.BankName = "Crédit Mutuel de la Vallée SA";
                            returnValue.BankShortName = "CMV";
                            returnValue.Url = "wwwsec.cmvsa.ch";
                            break;
                        }
                    case 6182:
                        {
                            returnValue.BankName = "Caisse d'Epargne du District de Cossonay";
                            returnValue.BankShortName = "CCO";
                            returnValue.Url = "wwwsec.cedc.ch";
                            break;
                        }
                    case 6186:
                        {
                            returnValue.BankName = "Sparkasse Sense";
                            returnValue.BankShortName = "SSB";
                            returnValue.Url = "wwwsec.sks.clientis.ch";
                            break;
                        }
                    case 6240:
                        {
                            returnValue.BankName = "Caisse d'Epargne CEC SA";
                            returnValue.BankShortName = "CEC";
                            returnValue.Url = "wwwsec.cec.clientis.ch";
                            break;
                        }
                    case 6250:
                        {
                            returnValue.BankName = "Banque Romande Valiant SA";
                            returnValue.BankShortName = "BRV";
                            returnValue.Url = "wwwsec.brv.valiant.ch";
                            break;
                        }
                    case 6300:
                        {
                            returnValue.BankName = "Valient Bank AG";
                            returnValue.BankShortName = "VAB";
                            returnValue.Url = "wwwsec.valiant.ch";
                            break;
                        }
                    case 6313:
                        {
                            returnValue.BankName = "Bernerland Bank AG";
                            returnValue.BankShortName = "BLB";
                            returnValue.Url = "wwwsec.bernerlandbank.ch";
                            break;
                        }
                    case 6342:
                        {
                            returnValue.BankName = "SB Saanen Bank";
                            returnValue.BankShortName = "SBS";
                            returnValue.Url = "wwwsec.saanenbank.ch";
                            break;
                        }
                    case 6363:
                        {
                            returnValue.BankName = "Spar + Leihkasse Münsingen AG";
                            returnValue.BankShortName = "SLM";
                            returnValue.Url = "wwwsec.bankslm.ch";
                            break;
                        }
                    case 6374:
                        {
                            returnValue.BankName = "Spar- und Leihkasse Riggisberg";
                            returnValue.BankShortName = "SLR";
                            returnValue.Url = "wwwsec.slr.ch";
                            break;
                        }
                    case 6380:
                        {
                            returnValue.BankName = "Spar + Leihkasse Steffisburg";
                            returnValue.BankShortName = "STE";
                            returnValue.Url = "wwwsec.ste.valiant.ch";
                            break;
                        }
                    case 6382:
                        {
                            returnValue.BankName = "Burgerliche Ersparniskasse Bern Genossenschaft";
                            returnValue.BankShortName = "BEB";
                            returnValue.Url = "wwwsec.burgerliche-ek-bern.ch";
                            break;
                        }
                    case 6387:
                        {
                            returnValue.BankName = "Ersparniskasse Affoltern i.E.";
                            returnValue.BankShortName = "EKA";
                            returnValue.Url = "wwwsec.ekaffoltern.ch";
                            break;
                        }
                    case 6428:
                        {
                            returnValue.BankName = "Clientis Sparkasse Oftringen";
                            returnValue.BankShortName = "SKO";
                            returnValue.Url = "wwwsec.sko.clientis.ch";
                            break;
                        }
                    case 6434:
                        {
                            returnValue.BankName = "Clientis Bank im Thal";
                            returnValue.BankShortName = "BIT";
                            returnValue.Url = "wwwsec.bankimthal.clientis.ch";
                            break;
                        }
                    case 6450:
                        {
                            returnValue.BankName = "Bank Oberaargau AG";
                            returnValue.BankShortName = "CBH";
                            returnValue.Url = "wwwsec.bankoberaargau.clientis.ch";
                            break;
                        }
                    case 6575:
                        {
                            returnValue.BankName = "Clientis Bank Küttigen-Erlinsbach";
                            returnValue.BankShortName = "CKE";
                            returnValue.Url = "wwwsec.cke.clientis.ch";
                            break;
                        }
                    case 6588:
                        {
                            returnValue.BankName = "Clientis Bank Leerau";
                            returnValue.BankShortName = "BLK";
                            returnValue.Url = "wwwsec.bankleerau.ch";
                            break;
                        }
                    case 6633:
                        {
                            returnValue.BankName = "Sparkasse Schwyz";
                            returnValue.BankShortName = "SKS";
                            returnValue.Url = "wwwsec.sparkasse.ch";
                            break;
                        }
                    case 6666:
                        {
                            returnValue.BankName = "Sparkasse Engelberg AG";
                            returnValue.BankShortName = "SKE";
                            returnValue.Url = "wwwsec.skenet.ch";
                            break;
                        }
                    case 6670:
                        {
                            returnValue.BankName = "Clientis EB Entlebucher Bank AG";
                            returnValue.BankShortName = "EBS";
                            returnValue.Url = "wwwsec.eb.clientis.ch";
                            break;
                        }
                    case 6690:
                        {
                            returnValue.BankName = "Clientis Triba Partner Bank AG";
                            returnValue.BankShortName = "TPB";
                            returnValue.Url = "wwwsec.triba.ch";
                            break;
                        }
                    case 6807:
                        {
                            returnValue.BankName = "GRB Glarner Regionalbank";
                            returnValue.BankShortName = "GRB";
                            returnValue.Url = "wwwsec.glarner-regionalbank.ch";
                            break;
                        }
                    case 6814:
                        {
                            returnValue.BankName = "Sparcassa 1816 Genossenschaft";
                            returnValue.BankShortName = "SPC";
                            returnValue.Url = "wwwsec.spc.clientis.ch";
                            break;
                        }
                    case 6824:
                        {
                            returnValue.BankName = "Bank Zimmerberg AG";
                            returnValue.BankShortName = "SKH";
                            returnValue.Url = "wwwsec.bankzimmerberg.ch";
                            break;
                        }
                    case 6828:
                        {
                            returnValue.BankName = "Regiobank Männedorf AG";
                            returnValue.BankShortName = "RBM";
                            returnValue.Url = "wwwsec.rbm.ch";
                            break;
                        }
                    case 6830:
                        {
                            returnValue.BankName = "Lienhardt & Partner Privatbank Zürich AG";
                            returnValue.BankShortName = "LPZ";
                            returnValue.Url = "wwwsec.lienhardt.ch";
                            break;
                        }
                    case 6835:
                        {
                            returnValue.BankName = "Ersparniskasse Schaffhausen";
                            returnValue.BankShortName = "EKS";
                            returnValue.Url = "wwwsec.ersparniskasse.ch";
                            break;
                        }
                    case 6850:
                        {
                            returnValue.BankName = "Clientis Zürcher Regionalbank Genossenschaft";
                            returnValue.BankShortName = "ZRB";
                            returnValue.Url = "wwwsec.zrb.clientis.ch";
                            break;
                        }
                    case 6858:
                        {
                            returnValue.BankName = "Clientis BS Bank Schaffhausen";
                            returnValue.BankShortName = "BSB";
                            returnValue.Url = "wwwsec.bsb.clientis.ch";
                            break;
                        }
                    case 6866:
                        {
                            returnValue.BankName = "Clientis Spar- und Leihkasse Thayngen";
                            returnValue.BankShortName = "THA";
                            returnValue.Url = "wwwsec.thayngen.clientis.ch";
                            break;
                        }
                    case 6873:
                        {
                            returnValue.BankName = "Sparkasse Wiesendangen";
                            returnValue.BankShortName = "SKW";
                            returnValue.Url = "wwwsec.sparkasse-wiesendangen.ch";
                            break;
                        }
                    case 6875:
                        {
                            returnValue.BankName = "Leihkasse Stammheim";
                            returnValue.BankShortName = "LKS";
                            returnValue.Url = "wwwsec.leihkasse-stammheim.ch";
                            break;
                        }
                    case 6877:
                        {
                            returnValue.BankName = "ZLB Zürcher Landbank";
                            returnValue.BankShortName = "ZLB";
                            returnValue.Url = "wwwsec.zuercherlandbank.ch";
                            break;
                        }
                    case 6888:
                        {
                            returnValue.BankName = "Bank BSU Genossenschaft";
                            returnValue.BankShortName = "BSU";
                            returnValue.Url = "wwwsec.bankbsu.ch";
                            break;
                        }
                    // Both bank numbers share one entry and one host.
                    case 6900:
                    case 6910:
                        {
                            returnValue.BankName = "acrevis Bank AG";
                            returnValue.BankShortName = "ACR";
                            returnValue.Url = "wwwsec.acrevis.ch";
                            break;
                        }
                    case 6920:
                        {
                            returnValue.BankName = "Alpha RHEINTAL Bank AG";
                            returnValue.BankShortName = "ARB";
                            returnValue.Url = "wwwsec.alpharheintalbank.ch";
                            break;
                        }
                    case 6935:
                        {
                            returnValue.BankName = "Clientis Bank Oberuzwil AG";
                            returnValue.BankShortName = "CBO";
                            returnValue.Url = "wwwsec.oberuzwil.clientis.ch";
                            break;
                        }
                    case 6955:
                        {
                            returnValue.BankName = "Clientis Bank Toggenburg AG";
                            returnValue.BankShortName = "CBT";
                            returnValue.Url = "wwwsec.cbt.clientis.ch";
                            break;
                        }
                    case 6964:
                        {
                            returnValue.BankName = "Bank in Zuzwil";
                            returnValue.BankShortName = "BIZ";
                            returnValue.Url = "wwwsec.bankbiz.ch";
                            break;
                        }
                    case 6977:
                        {
                            returnValue.BankName = "Clientis Bank Thur Genossenschaft";
                            returnValue.BankShortName = "BAT";
                            returnValue.Url = "wwwsec.bankthur.clientis.ch";
                            break;
                        }
                    case 6980:
                        {
                            returnValue.BankName = "Biene Bank im Rheintal Genossenschaft";
                            returnValue.BankShortName = "BBR";
                            returnValue.Url = "wwwsec.bienebank.clientis.ch";
                            break;
                        }
                    case 8255:
                        {
                            returnValue.BankName = "Volksbank Bodensee AG";
                            returnValue.BankShortName = "VVB";
                            returnValue.Url = "wwwsec.volksbank.ch";
                            break;
                        }
                    case 8327:
                        {
                            returnValue.BankName = "Caisse d'Epargne d'Aubonne";
                            returnValue.BankShortName = "CEA";
                            returnValue.Url = "wwwsec.ceanet.ch";
                            break;
                        }
                    case 8389:
                        {
                            returnValue.BankName = "Bezirks-Sparkasse Dielsdorf";
                            returnValue.BankShortName = "BSD";
                            returnValue.Url = "wwwsec.sparkasse-dielsdorf.ch";
                            break;
                        }
                    case 8390:
                        {
                            returnValue.BankName = "Alternative Bank ABS";
                            returnValue.BankShortName = "ABS";
                            returnValue.Url = "wwwsec.abs.ch";
                            break;
                        }
                    case 8391:
                        {
                            returnValue.BankName = "WIR Bank Genossenschaft";
                            returnValue.BankShortName = "WIR";
                            returnValue.Url = "wwwsec.wir.ch";
                            break;
                        }
                    case 8393:
                        {
                            returnValue.BankName = "Ersparniskasse des Amtsbezirks Interlaken";
                            returnValue.BankShortName = "EKI";
                            returnValue.Url = "wwwsec.eki.ch";
                            break;
                        }
                    case 8394:
                        {
                            returnValue.BankName = "BANK EEK";
                            returnValue.BankShortName = "EEK";
                            returnValue.Url = "wwwsec.eek.ch";
                            break;
                        }
                    case 8395:
                        {
                            returnValue.BankName = "SLK Bucheggberg";
                            returnValue.BankShortName = "BUC";
                            returnValue.Url = "wwwsec.slbucheggberg.ch";
                            break;
                        }
                    case 8398:
                        {
                            returnValue.BankName = "VZ Depotbank AG";
                            returnValue.BankShortName = "VZD";
                            returnValue.Url = "wwwsec.vzdepotbank.ch";
                            break;
                        }
                    // This host starts with "banking." rather than the "wwwsec." prefix used by
                    // most entries. Hosts are taken as written and are not built from a pattern.
                    case 8401:
                        {
                            returnValue.BankName = "Migros Bank AG";
                            returnValue.BankShortName = "MB";
                            returnValue.Url = "banking.migrosbank.ch";
                            break;
                        }
                    case 8518:
                        {
                            returnValue.BankName = "Bank aek Genossenschaft";
                            returnValue.BankShortName = "AKS";
                            returnValue.Url = "wwwsec.bankgantrisch.ch";
                            break;
                        }
                    case 8519:
                        {
                            returnValue.BankName = "Ersparniskasse Rüeggisberg";
                            returnValue.BankShortName = "EKR";
                            returnValue.Url = "wwwsec.ekr.ch";
                            break;
                        }
                    case 8521:
                        {
                            returnValue.BankName = "Bank Brienz Oberhasli";
                            returnValue.BankShortName = "BBO";
                            returnValue.Url = "wwwsec.bbobank.ch";
                            break;
                        }
                    case 8704:
                        {
                            returnValue.BankName = "AEK Thun";
                            returnValue.BankShortName = "AEK";
                            returnValue.Url = "wwwsec.aekbank.ch";
                            break;
                        }
                    case 8733:
                        {
                            returnValue.BankName = "Bank Thalwil";
                            returnValue.BankShortName = "BKT";
                            returnValue.Url = "wwwsec.bankthalwil.ch";
                            break;
                        }
                    case 8784:
                        {
                            returnValue.BankName = "SLK Frutigen";
                            returnValue.BankShortName = "SLF";
                            returnValue.Url = "wwwsec.slfrutigen.ch";
                            break;
                        }
                    case 8785:
                        {
                            returnValue.BankName = "Regiobank Solothurn";
                            returnValue.BankShortName = "RSO";
                            returnValue.Url = "wwwsec.regiobank.ch";
                            break;
                        }
                    case 8821:
                        {
                            returnValue.BankName = "Vorarlberger Landes- und Hypothekenbank";
                            returnValue.BankShortName = "VLH";
                            returnValue.Url = "wwwsec.hypobank.ch";
                            break;
                        }

                    default:
                        {
                            returnValue.BankName = String.Format("Finnova Institut {0}", returnValue.BankId);
                            returnValue.BankShortName = "FINNOVA";
                            returnValue.Url = String.Format("www.{0}.onba.finnova.ch", returnValue.BankId);
                            // Listed banks keep the constructor's IsBcValid, so only generated
                            // entries are marked here. The config override below does not change
                            // this flag.
                            returnValue.IsBcValid = false;
                            break;
                        }
                }

                // Will be set per Bank/Institut in isclnt.config.txt! 
                if (SpecificPlatform.ConfigManager.GetProfileValue(returnValue.BankId.ToString(), "OverwriteParameters", "N", ".\\isclnt.config.txt").ToUpper() == "Y")
                {
                    // Each key falls back to the table value, so a section can override just the
                    // keys it lists.
                    returnValue.BankShortName = SpecificPlatform.ConfigManager.GetProfileValue(returnValue.BankId.ToString(), "ShortName", returnValue.BankShortName, ".\\isclnt.config.txt");
                    // Like the table entries, the URL key holds a host name. If the key is
                    // missing, the table or default-branch host is kept.
                    returnValue.Url = SpecificPlatform.ConfigManager.GetProfileValue(returnValue.BankId.ToString(), "URL", returnValue.Url, ".\\isclnt.config.txt");

                    // The default passed in is the current IsHttps value written as "Y" or "N". A
                    // section without an HTTPS key therefore keeps the table setting, so bank 445
                    // stays at "N" and false.
                    string isHttps = SpecificPlatform.ConfigManager.GetProfileValue(returnValue.BankId.ToString(), "HTTPS", returnValue.IsHttps ? "Y" : "N", ".\\isclnt.config.txt");
                    // Only an exact "Y" enables HTTPS. "y" or "yes" disables it, unlike
                    // OverwriteParameters, which is upper-cased before the compare.
                    returnValue.IsHttps = isHttps == "Y" ? true : false;

                    // StartDate is stored exactly as written, with no date parsing or checking. It
                    // is an empty string when the key is absent, and it is assigned only when
                    // overrides are enabled.
                    string sd = SpecificPlatform.ConfigManager.GetProfileValue(returnValue.BankId.ToString(), "StartDate", string.Empty, ".\\isclnt.config.txt");
                    returnValue.StartDate = sd;

                    // The default "0" means a section without WithOld sets WithOld to false.
                    string wo = SpecificPlatform.ConfigManager.GetProfileValue(returnValue.BankId.ToString(), "WithOld", "0", ".\\isclnt.config.txt");
                    // Only "1" enables WithOld. Any other value, including "true", disables it.
                    returnValue.WithOld = wo == "1" ? true : false;
                }

                // Always false, whatever the bank or config.
                returnValue.isNewChallenge = false;
                // The returned object is new on every call. SetData stores it in FinnovaParams,
                // and every handler and login manager built afterwards receives it.
                return returnValue;
            }
            catch (Exception ex)
            {
                // Capture keeps the original stack trace, so the rethrow reports where the failure
                // happened rather than this catch.
                ExceptionDispatchInfo capturedException = ExceptionDispatchInfo.Capture(ex);
                // Capture is given the caught exception, so both checks pass in practice and the
                // block below runs.
                if (capturedException != null && capturedException.SourceException != null)
                {
                    // The exception is logged before it is rethrown, so the log keeps it even if a
                    // caller higher up catches and ignores it.
                    await ValnerelLogger.FatalExceptionTask(this.LogType, capturedException.SourceException, "Exception in FinnovaBaseJob.GetFinnovaParams");
                    // Rethrows the original exception object with its original stack, so callers
                    // of SetData see the real exception type and not a wrapper.
                    capturedException.Throw();
                }
            }
            // Reached only if the exception could not be rethrown. Callers would then receive null
            // params.
            return null;
        }

        /// <summary>
        /// Registers the session types this login makes available for the batch. bankId is not used
        /// in this method.
        /// </summary>
        protected async Task SaveFinnovaSessions(string logGuid, string bankId)
        {
            // The list holds session type enum values cast to int, uploads as well as downloads,
            // in the form that SaveSessions expects.
            List<int> downloadSessions = new List<int>();

            // These are the same nine session types that GetSessionHandler maps to handlers. A
            // type added in one place and missed in the other would either be rejected with code 9
            // or never be offered for the batch.
            downloadSessions.Add((int)DataContracts.SessionTypeDTO.DtaFilesUpload);
            downloadSessions.Add((int)DataContracts.SessionTypeDTO.PainFilesUpload);
            downloadSessions.Add((int)DataContracts.SessionTypeDTO.Camt53FilesDownload);
            downloadSessions.Add((int)DataContracts.SessionTypeDTO.Camt5354FilesDownload);
            downloadSessions.Add((int)DataContracts.SessionTypeDTO.Camt56FilesDownload);
            downloadSessions.Add((int)DataContracts.SessionTypeDTO.EdocFilesDownload); 
            downloadSessions.Add((int)DataContracts.SessionTypeDTO.Camt53GetFilesDownload);
            downloadSessions.Add((int)DataContracts.SessionTypeDTO.Camt54FilesDownload);
            // Only types that GetSessionHandler can serve are registered here.
            downloadSessions.Add((int)DataContracts.SessionTypeDTO.LsvFilesUpload);

            // The caller's LogGuid is passed on, so the registration's log lines match the login
            // that triggered it. FinnovaSoftCertJob calls this method only when its login status
            // is IspOk.
            await this.SaveSessions(downloadSessions, logGuid, this.LogType);
        }
    }
}

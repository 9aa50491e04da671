/*
 * Base class for communication jobs that run one batch log and its items. Derived classes supply
 * the state shown to the user, login, logout and per-item execution; this class holds the shared
 * state and works with the intra service, logger and file manager. SetData has to run first,
 * because it fills the service, logger, batch log, current item, contract, language and log type
 * fields that later calls read. Start, the attended and unattended setters, and Terminate change
 * the batch log state and persist it through SaveTask. Other helpers manage the item's attached
 * files and the contract's sessions, and build the XML detail text stored on items.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Runtime.ExceptionServices;
using System.Threading.Tasks;
using Sellaza.Welletro.Valnerel.CommModule.Common.Util;
using Sellaza.Welletro.Valnerel.CommModule.Contracts.BankProtocols;
using Sellaza.Welletro.Valnerel.CommModule.Contracts.Common.IO;
using Sellaza.Welletro.Valnerel.DataContracts;
using Sellaza.Welletro.Valnerel.InternalContracts;
using Sellaza.Welletro.Valnerel.ServiceContracts;
using XHelper.ServiceContracts;

namespace Sellaza.Welletro.Valnerel.CommModule.Jobs
{
    public abstract class JobBase : IDisposable
    {
        /// <summary>
        /// Set by the public Dispose so that a second call does nothing and ConfirmLog runs at most
        /// once through that path.
        /// </summary>
        private bool _disposed;

        /// <summary>
        /// Returned by GetJobFilenameDefault: the file format extension and default file name for a
        /// session type.
        /// </summary>
        public struct GetFileDefRc
        {
            public string Extension;
            public string FileName;
        }

        /// <summary>
        /// Returned by GetSourceFile; an empty FileName and Guid.Empty mean no attached file had
        /// the requested format.
        /// </summary>
        public struct GetSourceFileRc
        {
            public string FileName;
            public Guid   FileId;
        }

        /// <summary>
        /// The only field set by the constructor; AddFile2BatchLogItem and CheckBatchLogItemFileIds
        /// use its FileManager for disk access.
        /// </summary>
        protected readonly IHelperManager SpecificPlatform;
        /// <summary>
        /// This field and the ones below stay null or default until SetData runs. ConfirmLog treats
        /// a null service as "nothing to confirm".
        /// </summary>
        protected          IValnerelIntraService ValnerelIntraService;
        protected          IValnerelLogManager ValnerelLogger;
        protected          BatchLogItemDTO BatchLogItemDto;
        protected          BatchLogDTO BatchLogDto;
        protected          ContractDetailDTO ContractDetailDto;
        protected          string LanguageCode;
        protected          LogType LogType;

        /// <summary>
        /// Start writes this value to BatchLogDto.State as the initial state of a run.
        /// </summary>
        public abstract ExecStateDTO UserInteractionRequired { get; }

        abstract internal string GetSwCode();

        abstract internal string GetSwVersion();

        public abstract Task<ExeResult> ExecLogin(BatchLogItemDTO item);

        public abstract Task<bool> IsLoginRequiredTask();

        public abstract Task ExecLogout();

        public abstract Task ExecuteBatchLogItem(BatchLogItemDTO item);

        protected JobBase(IHelperManager specificPlatform)
        {
            SpecificPlatform = specificPlatform;
        }

        /// <summary>
        /// The finalizer passes false, so ConfirmLog and its service calls never run during
        /// finalization.
        /// </summary>
        ~JobBase()
        {
            Dispose(false);
        }

        public void Dispose()
        {
            if (!_disposed)
            {
                // Dispose(true) blocks until ConfirmLog has finished; a failure from it surfaces
                // here wrapped in an AggregateException by Wait. In that case _disposed is not set
                // and SuppressFinalize is not called.
                Dispose(true);
                GC.SuppressFinalize(this);

                _disposed = true;
            }
        }

        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                //
                // Confirm log.
                //
                Task.Run(async () => await ConfirmLog()).Wait();
            }
        }

        /// <summary>
        /// Returns a completed task, so awaiting it is cheap. Overrides can still do more work.
        /// </summary>
        public virtual Task SetData(IValnerelIntraService valnerelIntraService, IValnerelLogManager valnerelLogger, BatchLogDTO batchLogDto,
            BatchLogItemDTO batchLogItem, ContractDetailDTO contractDetailDto, string languageCode,
            LogType logType)
        {
            ValnerelIntraService  = valnerelIntraService;
            ValnerelLogger        = valnerelLogger;
            BatchLogDto      = batchLogDto;
            BatchLogItemDto  = batchLogItem;
            ContractDetailDto = contractDetailDto;

            if (!String.IsNullOrEmpty(languageCode))
            {
                // Only the first character is compared, and it is compared case-sensitively. For
                // example "english" becomes "en", while "English" or "Fr" fall to the default
                // "de", as a null or empty code does.
                switch (languageCode.Substring(0, 1))
                {
                    case "f":
                        LanguageCode = "fr";
                        break;
                    case "e":
                        LanguageCode = "en";
                        break;
                    case "i":
                        LanguageCode = "it";
                        break;
                    default:
                        LanguageCode = "de";
                        break;
                }
            }
            else
            {
                LanguageCode = "de";
            }

            LogType = logType;
            return Task.FromResult(0);
        }

        /// <summary>
        /// Unlike the overload below, this one returns silently when no service is set, logs under
        /// LogType.Application, and does not catch exceptions from UpdateFile.
        /// </summary>
        public async Task ConfirmLog()
        {
            if (ValnerelIntraService == null)
                return;

            await ValnerelLogger.DebugTask(LogType.Application,
                "Call ValnerelIntraService.UpdateFile: BatchLogDTO.Id = \"{0}\" BatchLogDTO.LogId = \"{1}\"",
                BatchLogDto.Id, BatchLogDto.LogId);
            await ValnerelIntraService.UpdateFile(BatchLogDto.LogId);
        }

        /// <summary>
        /// Confirms the batch log file through UpdateFile. A null service only writes debug lines,
        /// and any exception from the call is logged as fatal and then swallowed, so Terminate
        /// always goes on to save the final state.
        /// </summary>
        public async Task ConfirmLog(LogType logType)
        {
            if (ValnerelIntraService == null)
            {
                await ValnerelLogger.DebugTask(logType, "ValnerelIntraService is NULL");
                await ValnerelLogger.DebugTask(logType, "LogType = \"{0}\"  Exit ConfirmLog", logType);
                return;
            }

            // The exception is captured in the catch block and logged after it. Unlike SaveTask,
            // it is not rethrown here.
            ExceptionDispatchInfo capturedException = null;
            try
            {
                await ValnerelLogger.DebugTask(logType, "Call ValnerelIntraService.UpdateFile: BatchLogItemDTO.LogId = \"{0}\"",
                                    BatchLogDto.LogId);
                await ValnerelIntraService.UpdateFile(BatchLogDto.LogId);
            }
            catch (Exception e)
            {
                capturedException = ExceptionDispatchInfo.Capture(e);
            }

            if (capturedException != null)
            {
                await ValnerelLogger.FatalExceptionTask(logType, capturedException.SourceException,
                        "Exception in ValnerelIntraService.UpdateFile");
            }
        }

        public virtual async Task Start(LogType logType)
        {
            // StartedAt and FinishedAt use local time from DateTime.Now.
            BatchLogDto.State     = UserInteractionRequired;
            BatchLogDto.StartedAt = DateTime.Now;
            await SaveTask(BatchLogDto, logType);
        }

        /// <summary>
        /// The logGuid parameter is not read. The state change is saved right away, and SaveTask
        /// rethrows on failure.
        /// </summary>
        public async Task SetStateAttended(LogType logType, string logGuid)
        {
            BatchLogDto.State = ExecStateDTO.AttendedRun;
            await SaveTask(BatchLogDto, logType);
        }

        public async Task SetStateUnattended(LogType logType, string logGuid)
        {
            BatchLogDto.State = ExecStateDTO.UnattendedRun;
            await SaveTask(BatchLogDto, logType);
        }

        public async Task Terminate(bool isLoginSuccessful, bool failed, LogType logType)
        {
            // Logout runs only after a successful login. A failed login skips it but still
            // confirms the log and sets the final state.
            if (isLoginSuccessful)
            {
                await ExecLogout();
            }

            await ValnerelLogger.DebugTask(logType, "Confirm log");
            await ConfirmLog(logType);

            // A batch log already in Done or Aborted keeps its state and finish time. In that case
            // nothing is saved here.
            if ((BatchLogDto.State == ExecStateDTO.Done) || (BatchLogDto.State == ExecStateDTO.Aborted))
                return;

            // For example failed = true gives Aborted and failed = false gives Done, and the
            // result is saved through SaveTask.
            BatchLogDto.State      = failed ? ExecStateDTO.Aborted : ExecStateDTO.Done;
            BatchLogDto.FinishedAt = DateTime.Now;
            await SaveTask(BatchLogDto, logType);
        }

        /// <summary>
        /// Returns true when a proxy exists and at least one of user id or password is not blank.
        /// For example, a user id "u" with an empty password gives true, while both blank gives
        /// false.
        /// </summary>
        public bool UseHttpLogin()
        {
            if (ContractDetailDto.Proxy == null)
            {
                return false;
            }

            if (String.IsNullOrWhiteSpace(ContractDetailDto.Proxy.Userid)
                  && string.IsNullOrWhiteSpace(ContractDetailDto.Proxy.Password))
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Returns null when UseHttpLogin is false; otherwise the proxy's user id and password are
        /// passed unchanged.
        /// </summary>
        public NetworkCredential GetNetworkCredential()
        {
            if (!UseHttpLogin())
            {
                return null;
            }

            return new NetworkCredential(ContractDetailDto.Proxy.Userid, ContractDetailDto.Proxy.Password);
        }

        /// <summary>
        /// Builds the detail XML and logs rc and text, adding the order id to the log and to an XML
        /// comment when it is not blank. Any exception during formatting makes the method return
        /// the exception message instead of XML.
        /// </summary>
        public string GetDetailInfo(int rc, string errorText, string elleliaAuftragId, LogType logType)
        {
            try
            {
                if (string.IsNullOrWhiteSpace(elleliaAuftragId))
                {
                    ValnerelLogger.InfoTask(logType, "DetailInfo:\r\n" +
                                                "\t\trc: {0},\r\n" +
                                                "\t\ttext: {1}",
                                       rc, errorText);
                    // Format items 2 and 3 are the literal strings "{0}" and "{1}", so the XML
                    // comment keeps the placeholder text unchanged. Items 0 and 1 fill the CDATA
                    // payload: rc 5 with text "x" gives <P0>5</P0> and <P1>x</P1> inside CDATA.
                    return string.Format(@"<?xml version=""1.0"" encoding=""ISO-8859-1""?>" + "\r\n" +
                           @"<!--Cd 48: 'Rückmeldung Kommunkationsmodul: Code: {2} ({3})' -->" + "\r\n" +
                           @"<TCd><Cd>48</Cd><PCt>2</PCt>" +
                           @"<PL><P0><![CDATA[{0}]]></P0><P1><![CDATA[{1}]]></P1></PL></TCd>",
                           rc, errorText, "{0}", "{1}");
                }

                ValnerelLogger.InfoTask(logType, "DetailInfo:\r\n" +
                                        "\t\trc: {0},\r\n" +
                                        "\t\ttext: {1}\r\n" +
                                        "\t\tauftrag-Id: {2}",
                            rc, errorText, elleliaAuftragId);
                return string.Format(  @"<?xml version=""1.0"" encoding=""ISO-8859-1""?>" + "\r\n" +
                                       @"<!--Cd 48: 'Rückmeldung Kommunkationsmodul: Code: {2} ({3})' -->" + "\r\n" +
                                       @"<!--ELLELIA AuftragId: '{4}' -->" + "\r\n" +
                                       @"<TCd><Cd>48</Cd><PCt>2</PCt>" +
                                       @"<PL><P0><![CDATA[{0}]]></P0><P1><![CDATA[{1}]]></P1></PL></TCd>",
                                       rc, errorText, "{0}", "{1}", elleliaAuftragId);
            }
            catch (Exception exc)
            {
                return exc.Message;
            }
        }

        /// <summary>
        /// Static variant without logging or exception handling, producing the same XML as the
        /// blank-order-id branch above.
        /// </summary>
        public static string GetDetailInfo(int rc, string errorText)
        {
            return string.Format(   @"<?xml version=""1.0"" encoding=""ISO-8859-1""?>" + "\r\n" +
                                    @"<!--Cd 48: 'Rückmeldung Kommunkationsmodul: Code: {2} ({3})' -->" + "\r\n" +
                                    @"<TCd><Cd>48</Cd><PCt>2</PCt>" +
                                    @"<PL><P0><![CDATA[{0}]]></P0><P1><![CDATA[{1}]]></P1></PL></TCd>",
                                     rc, errorText, "{0}", "{1}");
        }

        /// <summary>
        /// Prefers a non-empty bank response message as the text and otherwise uses the result
        /// description. The code is always the result code. UpdateState stores this text on the
        /// item.
        /// </summary>
        public static string GetDetailInfo(ExeResult result)
        {
            string tmp = string.Empty;
            if ((result.BankResponse != null) && !string.IsNullOrEmpty(result.BankResponse.Message))
            {
                tmp = result.BankResponse.Message;
            }
            else
            {
                tmp = result.Result.ResultDescription;
            }

            return
                string.Format(@"<?xml version=""1.0"" encoding=""ISO-8859-1""?>" + "\r\n" +
                              @"<!--Cd 48: 'Rückmeldung Kommunkationsmodul: Code: {2} ({3})' -->" + "\r\n" +
                              @"<TCd><Cd>48</Cd><PCt>2</PCt>" +
                              @"<PL><P0><![CDATA[{0}]]></P0><P1><![CDATA[{1}]]></P1></PL></TCd>",
                              result.Result.ResultCode, tmp, "{0}", "{1}");
        }

        /// <summary>
        /// Makes the contract's IsAllowed flags match allowedSessions exactly, then saves the whole
        /// session list once, and only if something changed.
        /// </summary>
        public async Task SaveSessions(List<int> allowedSessions, string logGuid, LogType logType)
        {
            await ValnerelLogger.DebugTask(logType, "Entered SaveSessions");
            await ValnerelLogger.DebugTask(logType, "Iterate thru the list of allowed sessions");

            bool changes = false;
            // The first pass adds each missing type as an active, allowed session and re-allows
            // any existing session that was not allowed. A duplicate value in allowedSessions
            // finds the session added earlier, so it is not added twice.
            foreach (int session in allowedSessions)
            {
                await ValnerelLogger.DebugTask(logType, "AllowedSession = \"{0}\"", session);

                SessionDTO foundSession = ContractDetailDto.Sessions.Find(s => (int)s.Type == session);
                await ValnerelLogger.DebugTask(logType, "FoundSession = \"{0}\"", foundSession != null);

                if (foundSession == null)
                {
                    var newSession = new SessionDTO();
                    newSession.Type     = (SessionTypeDTO)session;
                    newSession.IsActive = true;
                    newSession.IsAllowed = true;
                    newSession.Name      = "???";

                    await ValnerelLogger.DebugTask(logType,
                        "Add AllowedSession =\"{0}\" into ContractDetailDTO.Sessions!",
                                        session);
                    ContractDetailDto.Sessions.Add(newSession);
                    changes = true;
                }
                else if (!foundSession.IsAllowed)
                {
                    await ValnerelLogger.DebugTask(logType,
                        "Change IsAllowed = \"false\" into IsAllowed = \"true\"!");

                    foundSession.IsAllowed = true;
                    changes                = true;
                }
            }

            await ValnerelLogger.DebugTask(logType, "Iterate thru the list ContractDetailDto.Sessions");

            // The second pass turns off IsAllowed for every allowed session whose type is not in
            // allowedSessions. For example, allowed [1, 3] against sessions 1 (allowed), 2
            // (allowed) and 3 (not allowed) re-allows 3 and disallows 2.
            foreach (SessionDTO session in ContractDetailDto.Sessions)
            {
                await ValnerelLogger.DebugTask(logType,
                    "SessionDTO.Type = \"{0}\" SessionDTO.IsAllowed = \"{1}\" SessionDTO.IsActive = \"{2}\"",
                                    session.Type, session.IsAllowed, session.IsActive);
                if (!session.IsAllowed)
                    continue;

                int idx = allowedSessions.FindIndex(s => s == (int)session.Type);
                if (idx == -1)
                {
                    await ValnerelLogger.DebugTask(logType,
                        "SessionDTO.Name = \"{0}\"  SessionDTO.IsAllowed = \"false\"",
                                        session.Name);
                    session.IsAllowed = false;
                    changes           = true;
                }
            }

            if (changes)
            {
                await ValnerelLogger.DebugTask(logType, "Call ValnerelIntraService.SaveContract");
                await ValnerelIntraService.SaveContractSessions(ContractDetailDto.Id, ContractDetailDto.Sessions);
            }

            await ValnerelLogger.DebugTask(logType, "Exit SaveSessions");
        }

        /// <summary>
        /// Returns the first attached file, in FileIds order, whose format matches the extension
        /// ignoring case. Its path comes from the service; if nothing matches, the empty result is
        /// returned and an info line is logged.
        /// </summary>
        public async Task<GetSourceFileRc> GetSourceFile(string extension, LogType logType, string logGuid)
        {
            GetSourceFileRc result = new GetSourceFileRc {FileName = string.Empty, FileId = Guid.Empty};
            string searchedExtension = extension.ToUpper();
            foreach (Guid fileId in BatchLogItemDto.FileIds)
            {
                FileInfoDTO sourceFile = await ValnerelIntraService.GetFileInfo(fileId);
                if (sourceFile.Format.ToUpper() == searchedExtension.ToUpper())
                {
                    result.FileId = fileId;

                    await ValnerelLogger.DebugTask(logType, "LogGuid = \"{0}\" FileId = \"{1}\" Message = \"Call ValnerelIntraService.GetFilePath\"",
                                       logGuid, fileId);

                    string fileName = await ValnerelIntraService.GetFilePath(fileId);
                    result.FileName = fileName;

                    await ValnerelLogger.InfoTask(logType, "LogGuid = \"{0}\" FileName = \"{1}\"",
                                           logGuid, result.FileName);

                    return result;
                }
            }

            await ValnerelLogger.InfoTask(logType, "Extension = {0} Message = \"Cannot find file to send!\"", searchedExtension);
            return result;
        }

        /// <summary>
        /// Uses the enum member's name, upper-cased, as the extension to search for.
        /// </summary>
        public async Task<GetSourceFileRc> GetSourceFile(FileExtension extension, LogType logType, string logGuid)
        {
            string e = extension.ToString().ToUpper();
            return await GetSourceFile(e, logType, logGuid);
        }

        /// <summary>
        /// The default is passed in as "y" or "n" for use when the attribute is absent. Only a
        /// single-character value of 'y' or 'Y' gives true, so "yes", "Y " or an empty value all
        /// give false.
        /// </summary>
        public bool GetAcceptSeq(bool defaultWert)
        {
            string acceptSeq = XmlUtil.GetAttributeValue(BatchLogItemDto.Parameter, "acceptseq", "value",
                                    defaultWert ? "y" : "n");
            if (acceptSeq.Length != 1)
            {
                return false;
            }

            char acceptVal = acceptSeq[0];
            if ((acceptVal == 'Y') || (acceptVal == 'y'))
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Any failure along the steps is logged as fatal under LogType.Application and is not
        /// rethrown to the caller.
        /// </summary>
        public async void AddFile2BatchLogItem(string fileContent, string fileName, string extension, FilePurposeDTO prp)
        {
            try
            {
                // Order: create the record, resolve its path, write the content, attach the id,
                // call UpdateFile, save the item. UpdateFile runs only after the content is on
                // disk. If a step throws or the write fails, the steps already done stay in
                // place, for example a created record that is never attached.
                Guid fileId = await ValnerelIntraService.CreateEmptyFile(
                                        ContractDetailDto.Id,
                                        BatchLogItemDto.Id,
                                        fileName, "recData", fileName, "recData",
                                        extension, prp);

                string archivedFileName = await ValnerelIntraService.GetFilePath(fileId);
                if (!await SpecificPlatform.FileManager.Write(archivedFileName, fileContent))
                    throw new Exception("The content is NOT written!");

                BatchLogItemDto.FileIds.Add(fileId);
                await ValnerelIntraService.UpdateFile(fileId);

                await ValnerelIntraService.SaveBatchLogItem(BatchLogItemDto);
            }
            catch (Exception exc)
            {
                await ValnerelLogger.FatalExceptionTask(LogType.Application, exc, "Cannot attach file to batch item.");
            }
        }

        /// <summary>
        /// Checks each attached file on disk. Missing files, and ids whose lookup throws, are
        /// dropped from FileIds only. Zero-length files are dropped and also deleted through the
        /// service. Every other file gets UpdateFile.
        /// </summary>
        public async void CheckBatchLogItemFileIds()
        {
            try
            {
                // Ids are collected here and removed only after the loop, so FileIds is not
                // changed while the foreach enumerates it.
                Stack<Guid> toDelete = new Stack<Guid>();
                Stack<Guid> toHide = new Stack<Guid>();
                foreach (Guid fileId in BatchLogItemDto.FileIds)
                {
                    try
                    {
                        string fileName = await ValnerelIntraService.GetFilePath(fileId);
                        if (!await SpecificPlatform.FileManager.Exists(fileName))
                        {
                            toDelete.Push(fileId);
                            continue;
                        }

                        var details = await SpecificPlatform.FileManager.GetDetails(fileName);
                        if (details.Size == 0)
                        {
                            toHide.Push(fileId);
                            continue;
                        }

                        await ValnerelIntraService.UpdateFile(fileId);
                    }
                    catch (Exception)
                    {
                        toDelete.Push(fileId);
                    }
                }

                // These removals change FileIds in memory only; the item is not saved in this
                // method.
                while (toDelete.Count > 0)
                {
                    BatchLogItemDto.FileIds.Remove(toDelete.Pop());
                }

                while (toHide.Count > 0)
                {
                    Guid fileId = toHide.Pop();
                    BatchLogItemDto.FileIds.Remove(fileId);
                    await ValnerelIntraService.DeleteFile(fileId);
                }
            }
            catch (Exception exc)
            {
                await ValnerelLogger.FatalExceptionTask(LogType.Application, exc, "Cannot check batch item files.");
            }
        }

        /// <summary>
        /// Checks in a fixed order: bank "700" types, then the listed InterSystem banks, then bank
        /// "230" types, then the common switch. A type that none of them handles falls through to
        /// the next check.
        /// </summary>
        public GetFileDefRc GetJobFilenameDefault(SessionTypeDTO type)
        {
            if (ContractDetailDto.BankId == "700")
            {
                switch (type)
                {
                    case SessionTypeDTO.ElleliaDef211:
                        return new GetFileDefRc {Extension = "EXCH.ELLELIA", FileName = "ExchEllelia.xml"};
                    case SessionTypeDTO.ElleliaDef216:
                        return new GetFileDefRc {Extension = "PTK.DTA.ELLELIA", FileName = "DtaEllelia.xml"};
                    case SessionTypeDTO.ElleliaDef222:
                        return new GetFileDefRc {Extension = "PTK.LSV.ELLELIA", FileName = "LsvEllelia.xml"};
                    case SessionTypeDTO.ElleliaDef239:
                        return new GetFileDefRc {Extension = "PTK.MULTI.ELLELIA", FileName = "MultiEllelia.xml"};
                    case SessionTypeDTO.ElleliaDef221:
                        return new GetFileDefRc {Extension = "EDOC.CONTENT.ELLELIA", FileName = "Content.xml"};
                }
            } else if (ContractDetailDto.Type == ContractTypeDTO.InterSystem)
            {
                if (ContractDetailDto.BankId == "4835"
                    || ContractDetailDto.BankId == "5881"
                )
                {
                    if (type == SessionTypeDTO.RbaCs216)
                    {
                        return new GetFileDefRc {Extension = "PTK.DTA.CS", FileName = "DtaPtk.zip"};
                    }
                }
            }

            if (ContractDetailDto.BankId == "230")
            {
                if (type == SessionTypeDTO.BriritorInd200 ||
                    type == SessionTypeDTO.BriritorInd201 ||
                    type == SessionTypeDTO.BriritorInd211 ||
                    type == SessionTypeDTO.BriritorOld201 ||
                    type == SessionTypeDTO.BriritorOld210)
                {
                    return new GetFileDefRc {Extension = "BRIRITOR.ACK", FileName = "Ack.txt"};
                }
            }

            switch (type)
            {
                case SessionTypeDTO.MT940:
                    return new GetFileDefRc {Extension = "940", FileName = "MT940.txt"};
                case SessionTypeDTO.MT942Vm:
                    return new GetFileDefRc {Extension = "942.VM", FileName = "MT942Vm.txt"};
                case SessionTypeDTO.MT942Int:
                    return new GetFileDefRc {Extension = "942.INT", FileName = "MT942Int.txt"};
                case SessionTypeDTO.ESRBVR:
                case SessionTypeDTO.ESRESR:
                    return new GetFileDefRc {Extension = "ESR", FileName = "ESRBVR.txt"};
                case SessionTypeDTO.MT571:
                    return new GetFileDefRc {Extension = "571", FileName = "MT571.txt"};
                case SessionTypeDTO.MT513:
                    return new GetFileDefRc {Extension = "513", FileName = "MT513.txt"};
                case SessionTypeDTO.MT515:
                    return new GetFileDefRc {Extension = "515", FileName = "MT515.txt"};
                case SessionTypeDTO.MT535:
                    return new GetFileDefRc {Extension = "535", FileName = "MT535.txt"};
                case SessionTypeDTO.MT536:
                    return new GetFileDefRc {Extension = "536", FileName = "MT536.txt"};
                case SessionTypeDTO.MT537:
                    return new GetFileDefRc {Extension = "537", FileName = "MT537.txt"};
            }

            // Fallback built from the enum's numeric value. For example, type value 17 gives
            // extension "SESSION.17" and file name "Session.17.Txt".
            return new GetFileDefRc
            {
                Extension = string.Format("SESSION.{0}", (int)type),
                FileName = string.Format("Session.{0}.Txt", (int)type)
            };
        }

        /// <summary>
        /// The item is saved only when it actually listed the id. The service delete runs in either
        /// case, including for ids that were never attached.
        /// </summary>
        public async Task DeleteFile(Guid fileId)
        {
            if (BatchLogItemDto.FileIds.Contains(fileId))
            {
                BatchLogItemDto.FileIds.Remove(fileId);

                await ValnerelIntraService.SaveBatchLogItem(BatchLogItemDto);
            }

            await ValnerelIntraService.DeleteFile(fileId);
        }

        public string GetOrderNo(BatchLogItemDTO item)
        {
            // For example sequence 3 and id 42 give "3-42".
            return $"{item.Sequence}-{item.Id}";
        }

        public void UpdateState(BatchLogItemDTO item, ExeResult result)
        {
            // FinishedAt and DetailInfo are always set. A status not listed below leaves
            // item.State unchanged.
            item.FinishedAt = DateTime.Now;
            item.DetailInfo = GetDetailInfo(result);

            switch (result.Status)
            {
                case ExeStatus.IspTerminate:
                case ExeStatus.IspFatalError:
                    item.State = ItemExecStateDTO.AbortDone;
                    break;
                case ExeStatus.IspError:
                    item.State = ItemExecStateDTO.Error;
                    break;
                case ExeStatus.IspNoMoreData:
                    item.State = ItemExecStateDTO.Skipped;
                    break;
                case ExeStatus.IspContinue:
                    item.State = ItemExecStateDTO.Done;
                    break;
            }
        }

        /// <summary>
        /// Logs any save failure as fatal and then rethrows it with Throw, which keeps the original
        /// stack trace, so callers such as Start and Terminate see the failure.
        /// </summary>
        public async Task SaveTask(BatchLogItemDTO batchLogItem, LogType logType)
        {
            ExceptionDispatchInfo capturedException = null;
            try
            {
                await ValnerelLogger.DebugTask(logType,
                    "Call ValnerelIntraService.SaveBatchLogItem: BatchLogItemDTO.Id = \"{0}\" BatchLogItemDTO.State = \"{1}\"",
                                batchLogItem.Id, batchLogItem.State);

                await ValnerelIntraService.SaveBatchLogItem(batchLogItem);
            }
            catch (Exception e)
            {
                capturedException = ExceptionDispatchInfo.Capture(e);
            }

            if (capturedException != null)
            {
                await ValnerelLogger.FatalExceptionTask(logType, capturedException.SourceException,
                                                   "Exception in ValnerelIntraService.SaveBatchLogItem");
                capturedException.Throw();
            }
        }

        /// <summary>
        /// Same capture, log and rethrow pattern as the item overload, applied to the batch log
        /// itself.
        /// </summary>
        public async Task SaveTask(BatchLogDTO batchLog, LogType logType)
        {
            ExceptionDispatchInfo capturedException = null;
            try
            {
                await ValnerelLogger.DebugTask(logType,
                        "Call SaveBatchLog: BatchLogDTO.Id = \"{0}\" BatchLogDTO.State = \"{1}\"",
                        batchLog.Id, batchLog.State);

                await ValnerelIntraService.SaveBatchLog(batchLog);
            }
            catch (Exception e)
            {
                capturedException = ExceptionDispatchInfo.Capture(e);
            }

            if (capturedException != null)
            {
                await ValnerelLogger.FatalExceptionTask(logType, capturedException.SourceException,
                                        "Exception in ValnerelIntraService.SaveBatchLog");
                capturedException.Throw();
            }
        }

        /// <summary>
        /// Logs with the LogType field set by SetData, not with a parameter.
        /// </summary>
        protected async Task SetSessionInactive(SessionTypeDTO sessionType)
        {
            await ValnerelLogger.DebugTask(LogType,
                "Enter SetSessionInactive: SessionTypeDTO = \"{0}\" ContractDetailDTO.Id = \"{1}\"",
                                sessionType, ContractDetailDto.Id);

            ExceptionDispatchInfo capturedException = null;
            try
            {
                // SingleOrDefault throws if two sessions share the type; that exception is logged
                // and rethrown below like a save failure.
                SessionDTO selectedSession =
                    ContractDetailDto.Sessions.SingleOrDefault(session => session.Type == sessionType);
                // Only an active session is changed and saved. A missing or already inactive
                // session causes no service call.
                if ((selectedSession != null) && selectedSession.IsActive)
                {
                    await ValnerelLogger.DebugTask(LogType,
                            "Change active session into inactive SessionDTO.Name = \"{0}\"",
                                    selectedSession.Name);
                    selectedSession.IsActive = false;

                    await ValnerelLogger.DebugTask(LogType,"Call ValnerelIntraService.SaveContract");
                    await ValnerelIntraService.SaveSession(ContractDetailDto.Id, selectedSession);
                }
            }
            catch (Exception e)
            {
                capturedException = ExceptionDispatchInfo.Capture(e);
            }

            if (capturedException != null)
            {
                await ValnerelLogger.FatalExceptionTask(LogType, capturedException.SourceException,
                                            "Exception in SetSessionInactive");
                capturedException.Throw();
            }

            await ValnerelLogger.DebugTask(LogType,"Exit SetSessionInactive");
        }
    }
}

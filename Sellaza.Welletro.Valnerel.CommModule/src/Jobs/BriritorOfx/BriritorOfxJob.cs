/*
 * Adapts the job framework to a Version211 BriritorOfx client held in _briritorOfx. SetData must
 * run first: it turns the caller's language code into a three-letter code, passes that to the base
 * class and then creates the client. ExecLogin, IsLoginRequiredTask, ExecLogout and
 * ExecuteBatchLogItem all hand their work to that client, so calling them before SetData
 * dereferences a null field. A successful login stores a fixed list of session numbers. Running a
 * batch item marks it in progress and saves it, lets the client run it, then applies and saves the
 * result.
 */
using System;
using System.Collections.Generic;
using XHelper.ServiceContracts;
using System.Threading.Tasks;
using Sellaza.Welletro.Valnerel.DataContracts;
using Sellaza.Welletro.Valnerel.CommModule.Contracts.Common.IO;
using Sellaza.Welletro.Valnerel.CommModule.Contracts.BankProtocols;
using Sellaza.Welletro.Valnerel.CommModule.Contracts.BankProtocols.BriritorOfx;
using Sellaza.Welletro.Valnerel.CommModule.Jobs.BriritorOfx.Version211;
using Sellaza.Welletro.Valnerel.CommModule.Common.Util;
using Sellaza.Welletro.Valnerel.InternalContracts;


namespace Sellaza.Welletro.Valnerel.CommModule.Jobs.BriritorOfx
{
    /// <summary>
    /// Provides an implementation of the BRIRITOR OFX job.
    /// </summary>
    public class BriritorOfxJob : JobBase
    {
        #region Private fields

        /// <summary>
        /// Stays null until SetData assigns it. Login, logout and execution all dereference it.
        /// </summary>
        private IBriritorOfx _briritorOfx;

        private readonly BriritorOfxContractDTO _contract;

        #endregion

        #region Initialization

        public BriritorOfxJob(IHelperManager specificPlatform, BriritorOfxContractDTO c)
            : base(specificPlatform)
        { 
            _contract = c;
        }
        
        public override async Task SetData(
            IValnerelIntraService valnerelIntraService,
            IValnerelLogManager valnerelLogger,
            BatchLogDTO batchLog,
            BatchLogItemDTO batchLogItem,
            ContractDetailDTO contractDetailDto,
            string languageCode,
            LogType logType)
        {
            string briritorLanguageCode;
            // Only the first character is checked, and the match is case-sensitive. For example,
            // "fr-CH" gives "f" and so FRA, while "FR" falls to GER. An empty string makes
            // Substring throw, and a null one throws before the switch.
            switch(languageCode.Substring(0, 1))
            {
                case "f":
                {
                    briritorLanguageCode = "FRA";
                    break;
                }
                case "e":
                {
                    briritorLanguageCode = "ENG" ;
                    break; 
                }
                case "i" :
                {
                    briritorLanguageCode = "ITA" ;
                    break; 
                }
                // Every other first letter, including "d" or any upper-case letter, gives GER.
                // BriritorBase.GetLanguageHeaderValue maps GER to de-CH.
                default:
                {
                    briritorLanguageCode = "GER" ;
                    break; 
                }
            }
            // The base class gets the mapped three-letter code, not the caller's original code.
            await base.SetData(
                valnerelIntraService, valnerelLogger, batchLog, batchLogItem, contractDetailDto, briritorLanguageCode, logType);
            // Built after the base call from the base properties rather than the method
            // parameters, together with the mapped code and the software code and version read
            // from the item parameter.
            _briritorOfx = new Version211.BriritorOfx(ValnerelIntraService, SpecificPlatform, ValnerelLogger, LogType,
                ContractDetailDto, briritorLanguageCode, GetSwCode(), GetSwVersion());
        }
        
        #endregion

        #region Property implementatations

        public override ExecStateDTO UserInteractionRequired { get { return ExecStateDTO.RequiredSigning; } }

        #endregion

        #region Header related methods

        internal override string GetSwCode()
        {
            // Takes the value attribute of ubsofxswcode from the item's Parameter, falling back to
            // VALNEREL.
            return XmlUtil.GetAttributeValue(BatchLogItemDto.Parameter,
                "ubsofxswcode", "value", BriritorOfxConstants.SW_CODE_DEFAULT_VALUE);
        }

        internal override string GetSwVersion()
        {
            // Same lookup for ofsofxswversion, falling back to 2.1.50.0.
            return XmlUtil.GetAttributeValue(BatchLogItemDto.Parameter,
                "ofsofxswversion", "value", BriritorOfxConstants.SW_VERSION_DEFAULT_VALUE);
        }

        #endregion  

        #region Login & Logout processes

        public override async Task<ExeResult> ExecLogin(BatchLogItemDTO item)
        {
            await ValnerelLogger.InfoTask(LogType,
                "Entered BriritorOfxJob.ExecLogin: BatchLogDTO.Id = \"{0}\" BatchLogItemDTO.Id = \"{1}\" ContractDetailDto.Number = \"{2}\"",
                BatchLogDto.Id, item.Id, ContractDetailDto.Number);

            // Replaces the job's current item before login, so later base calls work on the item
            // being logged in.
            BatchLogItemDto = item;

            // LOGIN STEP

            // Store login result
            ExeResult loginResult = await _briritorOfx.LoginTask(BatchLogDto, item);
            // Sessions are saved only on success. A failed login result is logged and returned
            // with nothing else stored.
            if(loginResult.Status == ExeStatus.Success)
            {
                await SaveBriritorOfxSessions(string.Empty);
            }
            
            await ValnerelLogger.InfoTask(LogType,
                "Exit BriritorOfxJob.ExecLogin:  Status = \"{0}\" {1}", loginResult.Status, loginResult.Result);

            return loginResult;
        }

        public override async Task<bool> IsLoginRequiredTask()
        {
            return await _briritorOfx.IsLoginRequiredTask();
        }

        public override async Task ExecLogout()
        {
            await _briritorOfx.LogOutTask();
        }
        
        #endregion

        #region Execution methods
        
        public override async Task ExecuteBatchLogItem(BatchLogItemDTO item)
        {
            // Checked before any item field is read for the log message.
            if(item == null)
            {
                await ValnerelLogger.FatalTask(LogType,
                    "ArgumentNullException in BriritorOfxJob.ExecuteBatchLogItem: BatchLogItemDTO is NULL!");
                throw new ArgumentNullException("item", "BatchLogItemDTO is mandatory!");
            }

            // A fresh guid for each execution, handed to the client to tag its work.
            string logGuid = Guid.NewGuid().ToString();

            await ValnerelLogger.InfoTask(LogType,
                "Entered BriritorOfxJob.ExecuteBatchLogItem:  BatchLogDTO.Id = \"{0}\" BatchLogItemDTO.Id = \"{1}\" BatchLogItemDTO.Type = \"{2}\"",
                BatchLogDto.Id, item.Id, item.Type);

            BatchLogItemDto = item;
            // The start time and InProgress state are saved before the client runs.
            BatchLogItemDto.StartedAt = DateTime.Now;
            BatchLogItemDto.State = ItemExecStateDTO.InProgress;
            await ValnerelIntraService.SaveBatchLogItem(BatchLogItemDto);

            ExeResult result = await _briritorOfx.ExecuteTask(logGuid, BatchLogItemDto);
            // The client's result is applied to the item first and then saved. Reversing these two
            // calls would save the item without its outcome.
            UpdateState(item, result);
            await SaveTask(item, LogType);

            await ValnerelLogger.InfoTask(LogType,
                "Exit BriritorOfxJob.ExecuteBatchLogItem: BatchLogItemDTO.State = \"{0}\" BatchLogItemDTO.DetailInfo = \"{1}\"",
                item.State, item.DetailInfo);
        }

        /// <summary>
        /// Save BRIRITOR session information
        /// </summary>
        /// <param name="logGuid">LogGuid</param>
        /// <returns>Task</returns>
        private async Task SaveBriritorOfxSessions(string logGuid)
        {
            // A fixed list, in this order, passed unchanged to SaveSessions together with the
            // given log guid.
            List<int> sessions = new List<int>();
            sessions.Add(200);
            sessions.Add(201);
            sessions.Add(218);
            sessions.Add(243);
            sessions.Add(262);
            sessions.Add(244);
            sessions.Add(261);
            sessions.Add(267);
            sessions.Add(268);
            sessions.Add(130);

            await SaveSessions(sessions, logGuid, LogType);
        }
        
        #endregion
        }
}

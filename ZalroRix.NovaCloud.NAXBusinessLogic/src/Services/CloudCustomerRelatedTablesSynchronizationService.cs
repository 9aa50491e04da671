/*
 * Keeps five customer lookup tables (fees, functions, types, salutations and options) in step
 * between the local database and a remote member synchronization service, for one mandator at a
 * time. Download fetches the remote records, converts them to local entities, merges them with the
 * local rows by DSN and writes the result in one transaction. Upload reads every local row and
 * sends it as an upload DTO, then logs any overall or per-record failure. Both public methods
 * resolve a new service client for each call and dispose it when done. Failures are logged at
 * fatal level and rethrown, so callers see the exception rather than a false result.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ZalroRix.NovaCloud.NAXBusinessLogic.Extensions;
using ZalroRix.NovaCloud.NAXBusinessLogic.Interfaces;
using ZalroRix.NovaCloud.NAXBusinessLogic.Interfaces.Synchronization;
using ZalroRix.NovaCloud.NAXBusinessLogic.Languages;
using ZalroRix.NovaCloud.NAXBusinessLogic.Model;
using ZalroRix.NovaCloud.NAXDatabase.Entities;
using ZalroRix.Shared.Core;
using ZalroRix.Shared.Core.Log;
using ZalroRix.Shared.GUI.Forms;
using Sellaza.Welletro.MakerConnector.Service.DataContracts;
using Sellaza.Welletro.Mitabex.Service.DataContracts.Common;
using Sellaza.Welletro.Mitabex.Service.DataContracts.Synchronization;
using Sellaza.Welletro.Mitabex.Service.ServiceContracts;

namespace ZalroRix.NovaCloud.NAXBusinessLogic.Services
{
    /// <summary>
    /// Builds on ServiceBase, which supplies the ServiceLocator, the AccessDBUnitOfWork property
    /// and the ErrorCodes collection used below.
    /// </summary>
    internal class CloudCustomerRelatedTablesSynchronizationService : ServiceBase, ICloudCustomerRelatedTablesSynchronizationService
    {
        internal CloudCustomerRelatedTablesSynchronizationService(IServiceLocator serviceLocator) :
            base(serviceLocator)
        {
        }

        /// <summary>
        /// Returns true after a successful merge and save, and false only when the service returns
        /// a null response. A non-success status is recorded in ErrorCodes and raised as an
        /// exception. That exception, and any exception from the merge or save, reaches the caller
        /// after being logged.
        /// </summary>
        public bool Download(ITaskInfo taskInfo, Guid mandatorId)
        {
            try
            {
                taskInfo.InfoText = TextCodes.DownloadingCustomerRelatedTables;

                using (var nax = ServiceLocator.Resolve<INovaWCFServices>().Resolve<INaxMemberSynchronizationService>())
                {
                    var response = nax.Methods.DownloadMemberRelatedInformation(mandatorId).Result;

                    // A null response or a null Status skips this check. A response with a null
                    // Status therefore goes on to the merge as if it had succeeded.
                    if (response != null && response.Status != null && response.Status.StatusCode != StatusCode.Success)
                    {
                        // The status code is converted before being added, so ErrorCodes holds the
                        // local return code, not the service's StatusCode.
                        var returnCode = response.Status.StatusCode.ToReturnCode();
                        ErrorCodes.Add(returnCode);
                        throw new Exception($"Download customer related tables failed because of return code: {returnCode}, ErrorMsg: {response.Status.Message ?? string.Empty}");
                    }

                    if (response != null)
                    {
                        // Remote rows are converted first, then the local tables are read. The
                        // merge keeps every local row and adds only the remote rows it treats as
                        // new. For example, local options with DSN 1 and DSN 2, and remote options
                        // with DSN 2 (same Id), DSN 7 and no DSN, merge to DSN 1, DSN 2, DSN 7 and
                        // the undated row. That last row is given a new DSN during the save.
                        var downloadDtos = GetCustomerReleatedHelpTablesDto(response);
                        var customerReleatedHelpTablesDto = GetCustomerReleatedHelpTablesDto();
                        var customerReleatedHelpTablesDtoMerged = MergeCustomerRelatedHelpTables(customerReleatedHelpTablesDto, downloadDtos);

                        return SaveCustomerReleatedHelpTables(customerReleatedHelpTablesDtoMerged);
                    }
                }
            }
            catch (Exception e)
            {
                LogManager.Instance.WriteLogMsg(LogManager.LogLevel.Fatal, LogManager.LogType.EventLog, $"CloudCustomerRelatedTablesSynchronizationService.Download({ mandatorId }, ...) failed", e);
                // A bare throw keeps the original stack trace after the event log entry is
                // written.
                throw;
            }

            // Reached only when the response was null, because every other path returns or throws.
            return false;
        }

        /// <summary>
        /// Returns true only when the status is Success and there are no per-record confirmation
        /// errors. Otherwise it logs what the response reports and returns false. A null response
        /// or a null Status returns false without any log entry.
        /// </summary>
        public bool Upload(ITaskInfo taskInfo, Guid mandatorId)
        {
            try
            {
                taskInfo.InfoText = TextCodes.UploadingCustomerRelatedTables;
                // The local reader never leaves a list null, so the Any calls below cannot fail on
                // a missing table.
                var customerReleatedHelpTablesDto = GetCustomerReleatedHelpTablesDto();

                // Every local row is sent, not just changed ones. An empty table is sent as an
                // empty list rather than null.
                var request = new MemberUploadRelatedInformationRequest
                {
                    MandatorId = mandatorId,
                    MemberFeeUploads = customerReleatedHelpTablesDto.Fees.Any() ? customerReleatedHelpTablesDto.Fees.Select(f => f.ToMemberFeeDto(MemberSyncOperation.Upload)).ToList() : new List<MemberFeeSyncDto>(),
                    MemberFunctionUploads = customerReleatedHelpTablesDto.Functions.Any() ? customerReleatedHelpTablesDto.Functions.Select(f => f.ToMemberFunctionDto(MemberSyncOperation.Upload)).ToList() : new List<MemberFunctionSyncDto>(),
                    MemberOptionUploads = customerReleatedHelpTablesDto.Options.Any() ? customerReleatedHelpTablesDto.Options.Select(o => o.ToMemberOptionDto(MemberSyncOperation.Upload)).ToList() : new List<MemberOptionSyncDto>(),
                    MemberSalutationUploads = customerReleatedHelpTablesDto.Salutations.Any() ? customerReleatedHelpTablesDto.Salutations.Select(s => s.ToMemberSalutationDto(MemberSyncOperation.Upload)).ToList() : new List<MemberSalutationSyncDto>(),
                    MemberTypeUploads = customerReleatedHelpTablesDto.Types.Any() ? customerReleatedHelpTablesDto.Types.Select(t => t.ToMemberTypeDto(MemberSyncOperation.Upload)).ToList() : new List<MemberTypeSyncDto>()
                };

                using (var nax = ServiceLocator.Resolve<INovaWCFServices>().Resolve<INaxMemberSynchronizationService>())
                {
                    var response = nax.Methods.UploadMemberRelatedInformation(request).Result;

                    // With a null Status, the confirmation errors are not inspected at all, even
                    // if the response has some.
                    if (response != null && response.Status != null)
                    {
                        if (response.Status.StatusCode == StatusCode.Success && (response.MemberUploadConfirmationErrors == null || !response.MemberUploadConfirmationErrors.Any()))
                        {
                            return true;
                        }

                        // A failed overall status and the per-record errors are logged
                        // independently, so a single response can produce both kinds of log entry.
                        if (response.Status.StatusCode != StatusCode.Success)
                        {
                            LogManager.Instance.WriteLogMsg(LogManager.LogLevel.Error, LogManager.LogType.File, $"Uploading member related objects failed. ErrorCode: {response.Status.StatusCode}, ErrorMsg: {response.Status.Message ?? string.Empty}");
                        }

                        if (response.MemberUploadConfirmationErrors != null && response.MemberUploadConfirmationErrors.Any())
                        {
                            foreach (var error in response.MemberUploadConfirmationErrors)
                            {
                                // Confirmation errors that have no StatusCode are skipped and
                                // leave no log entry.
                                if (error.StatusCode != null)
                                {
                                    LogManager.Instance.WriteLogMsg(LogManager.LogLevel.Error, LogManager.LogType.File, $"Uploading member related objects failed. Id: {error.Id}, ErrorCode: {error.StatusCode.StatusCode}, ErrorMsg: {error.StatusCode.Message ?? string.Empty}");
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception e)
            {
                LogManager.Instance.WriteLogMsg(LogManager.LogLevel.Fatal, LogManager.LogType.EventLog, $"CloudCustomerRelatedTablesSynchronizationService.Upload({ mandatorId }, ...) failed", e);
                throw;
            }

            return false;
        }

        /// <summary>
        /// Reads all rows of each table through one unit of work, which is disposed at the end of
        /// the block. A null result from GetAll becomes an empty list.
        /// </summary>
        private CustomerReleatedHelpTablesDto GetCustomerReleatedHelpTablesDto()
        {
            var retVal = new CustomerReleatedHelpTablesDto();

            using (var accessDbUnitOfWork = AccessDBUnitOfWork)
            {
                retVal.Fees = accessDbUnitOfWork.Fees.GetAll()?.ToList() ?? new List<CustomerFee>();
                retVal.Functions = accessDbUnitOfWork.Functions.GetAll()?.ToList() ?? new List<CustomerFunction>();
                retVal.Types = accessDbUnitOfWork.Types.GetAll()?.ToList() ?? new List<CustomerType>();
                retVal.Salutations = accessDbUnitOfWork.Salutations.GetAll()?.ToList() ?? new List<CustomerSalutation>();
                retVal.Options = accessDbUnitOfWork.Options.GetAll()?.ToList() ?? new List<CustomerOption>();
            }

            return retVal;
        }

        /// <summary>
        /// Converts each remote collection to local entities. A null or empty collection becomes an
        /// empty list. If the response itself is null, the DTO is returned as constructed, without
        /// these assignments.
        /// </summary>
        private CustomerReleatedHelpTablesDto GetCustomerReleatedHelpTablesDto(MemberRelatedInformationResponse response)
        {
            var retVal = new CustomerReleatedHelpTablesDto();

            if (response != null)
            {
                if (response.Options != null && response.Options.Any())
                {
                    retVal.Options = response.Options.Select(o => o.ToCustomerOption()).ToList();
                }
                else
                {
                    retVal.Options = new List<CustomerOption>();
                }

                if (response.Fees != null && response.Fees.Any())
                {
                    retVal.Fees = response.Fees.Select(f => f.ToCustomerFee()).ToList();
                }
                else
                {
                    retVal.Fees = new List<CustomerFee>();
                }

                if (response.Functions != null && response.Functions.Any())
                {
                    retVal.Functions = response.Functions.Select(f => f.ToCustomerFunction()).ToList();
                }
                else
                {
                    retVal.Functions = new List<CustomerFunction>();
                }

                if (response.Types != null && response.Types.Any())
                {
                    retVal.Types = response.Types.Select(t => t.ToCustomerType()).ToList();
                }
                else
                {
                    retVal.Types = new List<CustomerType>();
                }

                if (response.Salutations != null && response.Salutations.Any())
                {
                    retVal.Salutations = response.Salutations.Select(s => s.ToCustomerSalutation()).ToList();
                }
                else
                {
                    retVal.Salutations = new List<CustomerSalutation>();
                }
            }

            return retVal;
        }

        /// <summary>
        /// Result lists start from the local rows, and remote rows are appended to them. A remote
        /// row counts as new when it has no positive DSN, or when its DSN is not among the local
        /// DSNs. A remote row whose DSN matches a local row is dropped, so the local version wins.
        /// If the two Ids differ, an exception is thrown instead. That exception aborts the whole
        /// download before anything is saved. The same rules are applied to each of the five tables
        /// in turn.
        /// </summary>
        private CustomerReleatedHelpTablesDto MergeCustomerRelatedHelpTables(CustomerReleatedHelpTablesDto localDto, CustomerReleatedHelpTablesDto remoteDto)
        {
            var retVal = new CustomerReleatedHelpTablesDto();

            // Building the lookup requires every local row to have a DSN and no two rows to share
            // one. A null DSN makes Value throw, and a repeated DSN makes ToDictionary throw.
            var localOptions = localDto.Options != null && localDto.Options.Any() ? localDto.Options.ToDictionary(k => k.DSN.Value, v => v) : new Dictionary<int, CustomerOption>();
            retVal.Options = localDto.Options ?? new List<CustomerOption>();
            if (remoteDto.Options != null && remoteDto.Options.Any())
            {
                foreach (var option in remoteDto.Options)
                {
                    // Remote rows without a positive DSN skip the lookup and are always appended.
                    // Each one is later given a fresh DSN by the save.
                    if (option.DSN.HasValue && option.DSN.Value > 0)
                    {
                        // A matching DSN with an equal Id means both sides hold the same record.
                        // Anything else under that DSN is treated as a conflict.
                        if (localOptions.TryGetValue(option.DSN.Value, out var localOption))
                        {
                            if (localOption.Id != option.Id)
                            {
                                throw new Exception($"CustomerOption Id mismatch! Dsn: {localOption.DSN.Value} LocalId: {localOption.Id}, RemoteId: {option.Id}");
                            }

                            continue;
                        }
                    }

                    // Reached for new rows and for rows whose positive DSN is unknown locally.
                    // Those rows keep their remote DSN when saved.
                    retVal.Options.Add(option);
                }
            }

            // Fees follow the same rules as options, keyed on DSN.
            var localFees = localDto.Fees != null && localDto.Fees.Any() ? localDto.Fees.ToDictionary(k => k.DSN.Value, v => v) : new Dictionary<int, CustomerFee>();
            retVal.Fees = localDto.Fees ?? new List<CustomerFee>();
            if (remoteDto.Fees != null && remoteDto.Fees.Any())
            {
                foreach (var fee in remoteDto.Fees)
                {
                    if (fee.DSN.HasValue && fee.DSN.Value > 0)
                    {
                        if (localFees.TryGetValue(fee.DSN.Value, out var localFee))
                        {
                            if (localFee.Id != fee.Id)
                            {
                                throw new Exception($"CustomerFee Id mismatch! Dsn: {localFee.DSN.Value} LocalId: {localFee.Id}, RemoteId: {fee.Id}");
                            }

                            continue;
                        }
                    }

                    retVal.Fees.Add(fee);
                }
            }

            // Functions follow the same rules, keyed on DSN.
            var localFunctions = localDto.Functions != null && localDto.Functions.Any() ? localDto.Functions.ToDictionary(k => k.DSN.Value, v => v) : new Dictionary<int, CustomerFunction>();
            retVal.Functions = localDto.Functions ?? new List<CustomerFunction>();
            if (remoteDto.Functions != null && remoteDto.Functions.Any())
            {
                foreach (var function in remoteDto.Functions)
                {
                    if (function.DSN.HasValue && function.DSN.Value > 0)
                    {
                        if (localFunctions.TryGetValue(function.DSN.Value, out var localFunction))
                        {
                            if (localFunction.Id != function.Id)
                            {
                                throw new Exception($"CustomerFunction Id mismatch! Dsn: {localFunction.DSN.Value} LocalId: {localFunction.Id}, RemoteId: {function.Id}");
                            }

                            continue;
                        }
                    }

                    retVal.Functions.Add(function);
                }
            }

            // Types follow the same rules, keyed on DSN.
            var localTypes = localDto.Types != null && localDto.Types.Any() ? localDto.Types.ToDictionary(k => k.DSN.Value, v => v) : new Dictionary<int, CustomerType>();
            retVal.Types = localDto.Types ?? new List<CustomerType>();
            if (remoteDto.Types != null && remoteDto.Types.Any())
            {
                foreach (var type in remoteDto.Types)
                {
                    if (type.DSN.HasValue && type.DSN.Value > 0)
                    {
                        if (localTypes.TryGetValue(type.DSN.Value, out var localType))
                        {
                            if (localType.Id != type.Id)
                            {
                                throw new Exception($"CustomerType Id mismatch! Dsn: {localType.DSN.Value} LocalId: {localType.Id}, RemoteId: {type.Id}");
                            }

                            continue;
                        }
                    }

                    retVal.Types.Add(type);
                }
            }

            // Salutations follow the same rules, keyed on DSN.
            var localSalutations = localDto.Salutations != null && localDto.Salutations.Any() ? localDto.Salutations.ToDictionary(k => k.DSN.Value, v => v) : new Dictionary<int, CustomerSalutation>();
            retVal.Salutations = localDto.Salutations ?? new List<CustomerSalutation>();
            if (remoteDto.Salutations != null && remoteDto.Salutations.Any())
            {
                foreach (var salutation in remoteDto.Salutations)
                {
                    if (salutation.DSN.HasValue && salutation.DSN.Value > 0)
                    {
                        if (localSalutations.TryGetValue(salutation.DSN.Value, out var localSalutation))
                        {
                            if (localSalutation.Id != salutation.Id)
                            {
                                throw new Exception($"CustomerSalutation Id mismatch! Dsn: {localSalutation.DSN.Value} LocalId: {localSalutation.Id}, RemoteId: {salutation.Id}");
                            }

                            continue;
                        }
                    }

                    retVal.Salutations.Add(salutation);
                }
            }

            return retVal;
        }

        /// <summary>
        /// Writes all five tables inside one transaction and returns true, or logs and rethrows. In
        /// each table, rows whose DSN is missing or below 1 are first given a DSN from the
        /// repository. Every row is then passed to AddOrUpdate. Empty tables are left untouched.
        /// </summary>
        private bool SaveCustomerReleatedHelpTables(CustomerReleatedHelpTablesDto dto)
        {
            try
            {
                using (var accessDbUnitOfWork = AccessDBUnitOfWork)
                {
                    // The transaction is begun before any DSN is drawn. Commit is reached only
                    // after every table has been processed, so an exception in any table skips it.
                    accessDbUnitOfWork.BeginTransaction();

                    if (dto.Fees != null && dto.Fees.Any())
                    {
                        var repo = accessDbUnitOfWork.Fees;
                        // Both a missing DSN and a value of 0 or below count as unassigned. For
                        // example, fees with DSN 3, 0 and null give two rows that need a new DSN.
                        var newFees = dto.Fees.Where(f => !f.DSN.HasValue || f.DSN.Value < 1).ToList();
                        if (newFees != null && newFees.Any())
                        {
                            // DSNs are assigned before AddOrUpdate, so every row passed to the
                            // repository carries a positive DSN.
                            newFees.ForEach(f => f.DSN = repo.GetNextDSN());
                        }

                        dto.Fees.ForEach(f => repo.AddOrUpdate(f));
                    }

                    if (dto.Options != null && dto.Options.Any())
                    {
                        var repo = accessDbUnitOfWork.Options;
                        // Options use the same rule: a missing DSN or a value below 1 gets a new
                        // one.
                        var newOptions = dto.Options.Where(o => !o.DSN.HasValue || o.DSN.Value < 1).ToList();
                        if (newOptions != null && newOptions.Any())
                        {
                            newOptions.ForEach(o => o.DSN = repo.GetNextDSN());
                        }

                        dto.Options.ForEach(o => repo.AddOrUpdate(o));
                    }

                    if (dto.Functions != null && dto.Functions.Any())
                    {
                        var repo = accessDbUnitOfWork.Functions;
                        // Functions use the same rule: a missing DSN or a value below 1 gets a new
                        // one.
                        var newFunctions = dto.Functions.Where(f => !f.DSN.HasValue || f.DSN.Value < 1).ToList();
                        if (newFunctions != null && newFunctions.Any())
                        {
                            newFunctions.ForEach(f => f.DSN = repo.GetNextDSN());
                        }

                        dto.Functions.ForEach(f => repo.AddOrUpdate(f));
                    }

                    if (dto.Types != null && dto.Types.Any())
                    {
                        var repo = accessDbUnitOfWork.Types;
                        // Types use the same rule: a missing DSN or a value below 1 gets a new
                        // one.
                        var newTypes = dto.Types.Where(t => !t.DSN.HasValue || t.DSN.Value < 1).ToList();
                        if (newTypes != null && newTypes.Any())
                        {
                            newTypes.ForEach(t => t.DSN = repo.GetNextDSN());
                        }

                        dto.Types.ForEach(t => repo.AddOrUpdate(t));
                    }

                    if (dto.Salutations != null && dto.Salutations.Any())
                    {
                        var repo = accessDbUnitOfWork.Salutations;
                        // Salutations use the same rule: a missing DSN or a value below 1 gets a
                        // new one.
                        var newSalutations = dto.Salutations.Where(s => !s.DSN.HasValue || s.DSN.Value < 1).ToList();
                        if (newSalutations != null && newSalutations.Any())
                        {
                            newSalutations.ForEach(s => s.DSN = repo.GetNextDSN());
                        }

                        dto.Salutations.ForEach(s => repo.AddOrUpdate(s));
                    }

                    // Pending changes are saved before the transaction is committed, so they are
                    // written as part of it.
                    accessDbUnitOfWork.Save();
                    accessDbUnitOfWork.CommitTransaction();
                    return true;
                }
            }
            catch (System.Exception e)
            {
                // Logged here as well as by Download, so a single failed save produces two event
                // log entries.
                LogManager.Instance.WriteLogMsg(LogManager.LogLevel.Fatal, LogManager.LogType.EventLog, $"SaveCustomerReleatedHelpTables failed", e);
                throw;
            }
        }
    }
}

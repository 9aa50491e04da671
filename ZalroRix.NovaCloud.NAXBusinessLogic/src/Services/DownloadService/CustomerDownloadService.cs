/*
 * Synchronizes customer records from the cloud customer service into the local Access database.
 * DownloadImplementation stores the fetched member sync records in DownloadedObjects.
 * CreateMergeDtos pairs each record with a locally modified customer of the same id and classifies
 * the change. ApplyChangesToLocalDBImplementation writes the chosen merges in one transaction, and
 * ComfirmDownloadsImplementation reports the handled ids back. CreateMergeDtos returns an empty
 * list until DownloadedObjects is filled, and this class adds to ProcessedIds only after a commit.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using AutoMapper;
using ZalroRix.NovaCloud.NAXBusinessLogic.Enums;
using ZalroRix.NovaCloud.NAXBusinessLogic.Extensions;
using ZalroRix.NovaCloud.NAXBusinessLogic.Interfaces;
using ZalroRix.NovaCloud.NAXBusinessLogic.Interfaces.DownloadService;
using ZalroRix.NovaCloud.NAXBusinessLogic.Interfaces.Synchronization;
using ZalroRix.NovaCloud.NAXBusinessLogic.Model;
using ZalroRix.NovaCloud.NAXDatabase.Entities;
using ZalroRix.NovaCloud.NAXDatabase.Interfaces;
using ZalroRix.Shared.Core;
using ZalroRix.Shared.Core.Log;
using ZalroRix.Shared.DAL.Database.Infrastructure.Implementation;
using ZalroRix.Shared.GUI.Forms;
using Sellaza.Welletro.MakerConnector.Service.DataContracts;
using Sellaza.Welletro.Mitabex.Service.DataContracts.Synchronization;

namespace ZalroRix.NovaCloud.NAXBusinessLogic.Services.DownloadService
{
	internal class CustomerDownloadService : AccessDatabaseObjectDownloadServiceBase<Customer>, ICustomerDownloadService
	{
		internal CustomerDownloadService(IServiceLocator serviceLocator, DateTime timeStamp, bool forceSyncAllObjects, INovaCloudSyncHistoryService historyService, ServiceType serviceType) : base(serviceLocator, ObjectType.Customer, timeStamp, forceSyncAllObjects, historyService, serviceType)
		{
		}

		public override bool ApplyChangesToLocalDBImplementation(List<MergeDto> mergeDtos)
		{
			// The dirty id collection is rebuilt from scratch on every apply, so it holds only
			// customers touched by this batch.
			DirtyObjectManager.IdsOfDirtyCustomers.Clear();
			List<Guid> deletedObjectsLocal = new List<Guid>();
			List<SynchronizationConfirmationDTO> list = new List<SynchronizationConfirmationDTO>();
			using (INaxAccessDBUnitOfWork sqlAccessDBUnitOfWork = AccessDBUnitOfWork)
			{
				sqlAccessDBUnitOfWork.BeginTransaction();
				ICustomerRepository customerRepository = sqlAccessDBUnitOfWork.Customers;
				// The query runs only when at least one merge takes the cloud version, so a batch
				// that keeps every local customer skips it.
				if (mergeDtos.Any((MergeDto d) => d.MergeOperation == MergeOperations.TakeFromRemoteDB))
				{
					List<Guid> ids = mergeDtos.Where((MergeDto d) => d.MergeOperation == MergeOperations.TakeFromRemoteDB).Select((MergeDto m) => m.Id).ToList();
					customerRepository.Get(ids);
				}

				// Merges with any other operation are ignored entirely and get no confirmation
				// entry.
				foreach (MergeDto mergeDto in mergeDtos.Where((MergeDto d) => d.MergeOperation == MergeOperations.KeepLocalDB || d.MergeOperation == MergeOperations.TakeFromRemoteDB))
				{
					Customer cloudCustomer = mergeDto.CloudObject as Customer;
					Customer localCustomer = mergeDto.LocalObject as Customer;
					if (cloudCustomer == null && localCustomer == null)
					{
						continue;
					}

					// The local id wins when both sides exist. Either object alone still yields an
					// id, because the case where both are null was skipped above.
					Guid guid = ((localCustomer != null) ? localCustomer.Id : cloudCustomer.Id);
					// Kept-local and taken-remote merges are both confirmed, with the same guid
					// used for MakerId and NovaId.
					list.Add(new SynchronizationConfirmationDTO
					{
						MakerId = guid,
						NovaId = guid
					});
					// Only TakeFromRemoteDB goes past this point. A kept-local customer is
					// confirmed but leaves the local rows untouched.
					if (mergeDto.MergeOperation == MergeOperations.KeepLocalDB || mergeDto.MergeOperation != MergeOperations.TakeFromRemoteDB)
					{
						continue;
					}

					// When both sides deleted the customer, no row remains to delete, so only its
					// dirty marker is queued for removal.
					if (mergeDto.ChangeType == ChangeTypes.DeletedInLocalAndRemoteDB)
					{
						deletedObjectsLocal.Add(guid);
						continue;
					}

					if (mergeDto.ChangeType == ChangeTypes.DeletedRemoteDB || mergeDto.ChangeType == ChangeTypes.ConflictDeletedInRemoteDB)
					{
						// An empty guid is neither deleted nor cleared from the dirty table.
						if (guid != Guid.Empty)
						{
							customerRepository.Delete(guid);
							deletedObjectsLocal.Add(guid);
						}

						continue;
					}

					if (localCustomer != null && cloudCustomer != null)
					{
						// Taking the cloud version settles the local change, so its dirty-table
						// entry is removed.
						deletedObjectsLocal.Add(localCustomer.Id);
						// Cloud values are copied onto the existing local entity, which is then
						// updated rather than replaced.
						cloudCustomer.CopyPropertiesTo(localCustomer, true);
						// A missing or non-positive MEM, for example null or 0, puts the customer
						// into IdsOfDirtyCustomers.
						if (!localCustomer.MEM.HasValue || localCustomer.MEM.Value <= 0)
						{
							DirtyObjectManager.IdsOfDirtyCustomers.Add(localCustomer.Id);
						}

						customerRepository.Update(localCustomer);
					}
					else if (cloudCustomer != null)
					{
						// The cloud copy restores a customer deleted locally, so the pending local
						// deletion marker is cleared.
						if (mergeDto.ChangeType == ChangeTypes.ConflictDeletedInLocalDB)
						{
							deletedObjectsLocal.Add(cloudCustomer.Id);
						}

						if (!cloudCustomer.MEM.HasValue || cloudCustomer.MEM.Value <= 0)
						{
							DirtyObjectManager.IdsOfDirtyCustomers.Add(cloudCustomer.Id);
						}

						customerRepository.AddOrUpdate(cloudCustomer);
					}
				}

				// All dirty markers are removed in one call, and the call is skipped when none
				// were collected.
				if (deletedObjectsLocal.Any())
				{
					sqlAccessDBUnitOfWork.CustomerCloudDirties.DeleteByObjectIds(deletedObjectsLocal);
				}

				// Save runs before CommitTransaction. If anything throws earlier, commit and the
				// ProcessedIds update are both skipped.
				sqlAccessDBUnitOfWork.Save();
				sqlAccessDBUnitOfWork.CommitTransaction();
			}

			// Ids are recorded only after the commit succeeded, so ComfirmDownloadsImplementation
			// sends back only applied work.
			ProcessedIds.AddRange(list);
			return true;
		}

		protected override bool ComfirmDownloadsImplementation(ITaskInfo taskInfo)
		{
			// The error count taken before the call shows whether the failure appended a new code.
			// For example, a count of 2 before and 3 after means ErrorCodes[2] becomes
			// History.ErrorMsg.
			int count = ServiceBase.ErrorCodes.Count;
			try
			{
				return ServiceLocator.Resolve<ICloudCustomersSynchronizationService>().ConfirmDownload(taskInfo, base.NovaMandator.PayMakerMandatorId, base.RangeStartUtc, base.RemoteTimeStampUtc, ProcessedIds);
			}
			catch (Exception ex)
			{
				LogManager.Instance.WriteLogMsg(LogManager.LogLevel.High, LogManager.LogType.Error, ex);
				if (ServiceBase.ErrorCodes.Count > count)
				{
					History.ErrorMsg = Convert.ToString(ServiceBase.ErrorCodes[ServiceBase.ErrorCodes.Count - 1]);
				}

				// Failures are logged and reported as false rather than rethrown.
				return false;
			}
		}

		private List<MemberSyncDto> DownloadedObjects { get; set; }

		protected override bool DownloadImplementation(ITaskInfo taskInfo)
		{
			int count = ServiceBase.ErrorCodes.Count;
			try
			{
				ICloudCustomersSynchronizationService cloudCustomersSynchronizationService = ServiceLocator.Resolve<ICloudCustomersSynchronizationService>();
				// ForceSyncAllObjects selects ForceSync, otherwise SimpleSync. The window runs
				// from RangeStartUtc to RemoteTimeStampUtc.
				DownloadedObjects = cloudCustomersSynchronizationService.Download(taskInfo, base.NovaMandator.PayMakerMandatorId, (ForceSyncAllObjects ? Sellaza.Welletro.MakerConnector.Service.DataContracts.SynchronizationOptionCode.ForceSync : Sellaza.Welletro.MakerConnector.Service.DataContracts.SynchronizationOptionCode.SimpleSync), base.RangeStartUtc, base.RemoteTimeStampUtc);
				return true;
			}
			catch (Exception ex)
			{
				LogManager.Instance.WriteLogMsg(LogManager.LogLevel.High, LogManager.LogType.Error, ex);
				if (ServiceBase.ErrorCodes.Count > count)
				{
					History.ErrorMsg = Convert.ToString(ServiceBase.ErrorCodes[ServiceBase.ErrorCodes.Count - 1]);
				}

				return false;
			}
		}

		protected override List<MergeDto> CreateMergeDtos()
		{
			List<MergeDto> list = new List<MergeDto>();
			// A null or empty download yields an empty list.
			if (DownloadedObjects != null && DownloadedObjects.Any())
			{
				// This set is passed to GetModifiedOrNewCustomersFromLocalDB and read below as the
				// ids deleted locally.
				HashSet<Guid> deletedIdsLocal = new HashSet<Guid>();
				CustomerRelatedReverseLookupTables releatedReverseLookupTables = GetCustomerReleatedReverseLookupTables();
				Dictionary<Guid, Customer> customersFromLocalDbByMakerIds = ToDictionary(GetModifiedOrNewCustomersFromLocalDB(ForceSyncAllObjects, deletedIdsLocal));
				foreach (MemberSyncDto dtoObject in DownloadedObjects)
				{
					Customer localCustomer = TryGetLocallyModifiedObject(dtoObject, customersFromLocalDbByMakerIds);
					// The reverse lookup tables map related records into the local customer. A
					// record that fails to convert yields null and is skipped.
					Customer cloudCustomer = dtoObject.ToCustomer(releatedReverseLookupTables.MemberTypeIdLookup, releatedReverseLookupTables.SalutationIdLookup, releatedReverseLookupTables.FeeIdLookup, releatedReverseLookupTables.FunctionIdLookup);
					if (cloudCustomer == null)
					{
						continue;
					}

					string text = cloudCustomer.ToDisplayText();
					if (string.IsNullOrWhiteSpace(text))
					{
						// Display text falls back to the local customer's text, then to an empty
						// string.
						text = ((localCustomer != null) ? localCustomer.ToDisplayText() : string.Empty);
					}

					// Value throws InvalidOperationException when MemberSyncOperation is null, so
					// each downloaded record must carry an operation.
					ChangeTypes changeTypes = dtoObject.MemberSyncOperation.Value.ToChangeTypes();
					if (localCustomer != null)
					{
						// With a local edit present, a remote delete becomes
						// ConflictDeletedInRemoteDB. Unequal properties, or a Deleted operation,
						// become Conflict. Equal properties keep the remote change type, or become
						// ForceConflict under a forced sync.
						changeTypes = ((changeTypes != ChangeTypes.DeletedRemoteDB) ? ((dtoObject.MemberSyncOperation.Value != Sellaza.Welletro.Mitabex.Service.DataContracts.Synchronization.MemberSyncOperation.Deleted && cloudCustomer.HaveSameProperties(localCustomer, false)) ? ((!ForceSyncAllObjects) ? changeTypes : ChangeTypes.ForceConflict) : ChangeTypes.Conflict) : ChangeTypes.ConflictDeletedInRemoteDB);
					}
					else if (deletedIdsLocal.Contains(cloudCustomer.Id))
					{
						// Deleted on both sides with no local edit, so no merge entry is produced.
						if (changeTypes == ChangeTypes.DeletedRemoteDB)
						{
							continue;
						}

						changeTypes = ChangeTypes.ConflictDeletedInLocalDB;
					}

					MergeDto mergeDto = new MergeDto
					{
						CloudObject = cloudCustomer,
						LocalObject = localCustomer,
						Id = dtoObject.Member.Id,
						NovaId = dtoObject.Member.Id,
						DisplayText = (string.IsNullOrEmpty(text) ? string.Empty : text),
						ObjectType = ObjectType,
						ChangeType = changeTypes,
						MergeOperation = changeTypes.ToDownloadMergeOperation(),
						Differences = ((changeTypes == ChangeTypes.Conflict && localCustomer != null) ? localCustomer.GetDifferences(cloudCustomer, false) : null)
					};
					list.Add(mergeDto);
				}
			}

			return list;
		}

		private Customer TryGetLocallyModifiedObject(MemberSyncDto customerDto, Dictionary<Guid, Customer> locallyModifiedObjectsByIds)
		{
			Customer value = null;
			// Lookup is by the cloud member id, and a missing key gives null.
			if (locallyModifiedObjectsByIds.TryGetValue(customerDto.Member.Id, out value))
			{
				return value;
			}

			return null;
		}

		private CustomerRelatedReverseLookupTables GetCustomerReleatedReverseLookupTables()
		{
			CustomerRelatedReverseLookupTables customerRelatedReverseLookupTables = new CustomerRelatedReverseLookupTables();
			// All four tables are read through one unit of work, which is disposed once the filled
			// tables are returned.
			using (INaxAccessDBUnitOfWork sqlAccessDBUnitOfWork = AccessDBUnitOfWork)
			{
				customerRelatedReverseLookupTables.FeeIdLookup = sqlAccessDBUnitOfWork.Fees.GetDsnByIdLookupTable();
				customerRelatedReverseLookupTables.FunctionIdLookup = sqlAccessDBUnitOfWork.Functions.GetDsnByIdLookupTable();
				customerRelatedReverseLookupTables.MemberTypeIdLookup = sqlAccessDBUnitOfWork.Types.GetDsnByIdLookupTable();
				customerRelatedReverseLookupTables.SalutationIdLookup = sqlAccessDBUnitOfWork.Salutations.GetDsnByIdLookupTable();
				return customerRelatedReverseLookupTables;
			}
		}
	}
}

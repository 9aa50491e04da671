/*
 * Uploads locally changed and deleted payments to the cloud. CreateMergeDtos builds
 * TakeFromLocalDB entries from modified or new payments and from deleted ids found in the sync
 * metadata. UploadImplementation turns those entries into PaymentDTOs, sends them in one call and
 * records the confirmed ids. DeleteMetaDataOfUploadedObjects later uses those ids to remove the
 * matching Payment sync metadata.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.ServiceModel;
using ZalroRix.NovaCloud.NAXBusinessLogic.Enums;
using ZalroRix.NovaCloud.NAXBusinessLogic.Extensions;
using ZalroRix.NovaCloud.NAXBusinessLogic.Interfaces;
using ZalroRix.NovaCloud.NAXBusinessLogic.Interfaces.Synchronization;
using ZalroRix.NovaCloud.NAXBusinessLogic.Interfaces.UploadService;
using ZalroRix.NovaCloud.NAXBusinessLogic.Model;
using ZalroRix.NovaCloud.NAXDatabase.Entities;
using ZalroRix.NovaCloud.NAXDatabase.Enums;
using ZalroRix.NovaCloud.NAXDatabase.Interfaces;

using ZalroRix.Shared.Core.Log;
using ZalroRix.Shared.GUI.Forms;
using Sellaza.Welletro.MakerConnector.Service.DataContracts;
using ZalroRix.Shared.DAL.Database.PmUserData.Entity;
using ZalroRix.Shared.Core;

namespace ZalroRix.NovaCloud.NAXBusinessLogic.Services.UploadService
{
  class PaymentUploadService : ObjectUploadServiceBase<Payment>, IPaymentUploadService
  {
    /// <summary>
    /// Constructor
    /// </summary>
    internal PaymentUploadService(IServiceLocator serviceLocator, DateTime timeStamp, bool forceSyncAllObjects, INovaCloudSyncHistoryService historyService, ServiceType serviceType)
        : base(serviceLocator, ObjectType.Payment, timeStamp, forceSyncAllObjects, historyService, serviceType)
    {
    }

    /// <summary>
    /// Uploads the changed payments to Nova
    /// </summary>
    /// <param name="taskInfo"></param>
    /// <param name="mergeDtos"></param>
    /// <returns></returns>
    protected override bool UploadImplementation(ITaskInfo taskInfo, List<MergeDto> mergeDtos)
    {
      // Upload changed payments
      if (mergeDtos != null)
      {
        // With no TakeFromLocalDB entries there is nothing to send, and the method falls through
        // to return true.
        if (mergeDtos.Any(m => m.MergeOperation == MergeOperations.TakeFromLocalDB))
        {
          var paymentDtos = new List<PaymentDTO>();
          // The lookup table is read once into a local and reused for every payment mapped in the
          // loop.
          var mandatorGuidIdLookupTable = MandatorGuidIDLookupTable;
          foreach (var mergeDto in mergeDtos.Where(m => m.MergeOperation == MergeOperations.TakeFromLocalDB))
          {
            // A missing local object means the payment was deleted locally, as for entries built
            // by the delete step of CreateMergeDtos. It is sent as a Remove carrying only the id.
            var payment = mergeDto.LocalObject as Payment;

            PaymentDTO paymentDto = null;
            if (payment != null)
            {
              paymentDto = ObjectMapper.ToPaymentDto(payment, mandatorGuidIdLookupTable);
              paymentDto.Operation = mergeDto.ChangeType.ToDatabaseOperationType();
            }
            else
            {
              paymentDto = new PaymentDTO
              {
                Operation = DatabaseOperationType.Remove,
                PaymentId = mergeDto.Id
              };
            }
            paymentDtos.Add(paymentDto);
          }

          // Every DTO goes out in a single upload call for the mandator id taken from
          // NovaMandator.
          var novaConfirmations = ServiceLocator.Resolve<ICloudPaymentsSynchronizationService>().Upload(taskInfo, NovaMandator.PayMakerMandatorId, paymentDtos);
          // A null or empty confirmation list counts as failure.
          if (novaConfirmations != null && novaConfirmations.Any())
          {
            UpdateUploadedObjectIds(novaConfirmations);
            // Confirmed ids are recorded even when the counts differ. For example, if 5 payments
            // are sent and 4 confirmations come back, the 4 ids are recorded but the upload
            // returns false.
            return novaConfirmations.Count == mergeDtos.Count(m => m.MergeOperation == MergeOperations.TakeFromLocalDB);
          }
          return false;
        }
      }

      return true;
    }

    protected override void DeleteMetaDataOfUploadedObjects()
    {
      if (UploadedObjectIds.Any())
      {
        using (INaxUnitOfWork uow = UnitOfWork)
        {
          // Only metadata rows for the Payment table, the current mandator and the Nova service
          // type are removed. The using block disposes the unit of work after saving.
          uow.NovaCloudSynMetas.DeleteByObjectIds(SyncTableNames.Payment, UploadedObjectIds, UserContext.Instance.CurrentMandatorId, ServiceType.Nova);
          uow.Save();
        }
      }
    }

    #region Create Merge DTOs after comparison

    /// <summary>
    /// Create merge dtos
    /// </summary>
    /// <returns></returns>
    protected override List<MergeDto> CreateMergeDtos()
    {
      var mergeDtos = new List<MergeDto>();

      // The first metadata entry that needs a database load is used to tell new payments from
      // modified ones and as the source for deletes.
      var meta = SyncMetaDtos.FirstOrDefault(m => m.NeedsDatabaseLoad);  // tracked addes & missing

      // Add and modify
      if (ModifiedOrNewObjects != null && ModifiedOrNewObjects.Any())
      {
        // A forced full sync marks every payment as AddedOrModifiedLocalDB without checking the
        // metadata.
        if (ForceSyncAllObjects)
        {
          foreach (var local in ModifiedOrNewObjects)
          {
            var mergeDto = new MergeDto
            {
              LocalObject = local,
              Id = local.Id,
              NovaId = local.Id,
              DisplayText = local.ToDisplayText(),
              ObjectType = ObjectType,
              ChangeType = ChangeTypes.AddedOrModifiedLocalDB,
              MergeOperation = MergeOperations.TakeFromLocalDB
            };
            mergeDtos.Add(mergeDto);

          }

        }
        else if (meta != null)
        {
          // This branch only runs when the sync is not forced and metadata exists; otherwise
          // modified or new payments get no merge entry.
          foreach (var local in ModifiedOrNewObjects)
          {
            // A payment whose id is listed in NewObjectIds becomes AddedLocalDB. Any other payment
            // becomes AddedOrModifiedLocalDB.
            var changeType = meta.NewObjectIds.Contains(local.Id) ? ChangeTypes.AddedLocalDB : ChangeTypes.AddedOrModifiedLocalDB;
            var mergeDto = new MergeDto
            {
              LocalObject = local,
              Id = local.Id,
              NovaId = local.Id,
              DisplayText = local.ToDisplayText(),
              ObjectType = ObjectType,
              ChangeType = changeType,
              MergeOperation = MergeOperations.TakeFromLocalDB
            };
            mergeDtos.Add(mergeDto);
          }

        }
      }

      // Delete
      if (meta == null)// all deltes that happend before first meta sync will be ignored
        if (SyncMetaDtos.Any(r => r.TableName == SyncTableNames.Payment))
          meta = SyncMetaDtos.First(r => r.TableName == SyncTableNames.Payment);

      // If no entry needed a database load, deletes fall back to the first metadata entry for the
      // Payment table. Without any Payment metadata, deletes are skipped.
      if (meta != null && meta.DeletedObjectIds.Any())
      {
        foreach (Guid deletedId in meta.DeletedObjectIds)
        {
          // The display text comes from the first Delete tracking record for this id in the
          // metadata list.
          NovaCloudChangeTracking latestChange = meta.MetaDataList.FirstOrDefault(m => m.ObjectId == deletedId && m.DatabaseOperation == DatabaseOperations.Delete);
          // With no LocalObject set, UploadImplementation sends this entry as a Remove operation.
          MergeDto mergeDto = new MergeDto
          {
            Id = deletedId,
            NovaId = Guid.Empty,
            DisplayText = latestChange.ToDisplayTextPayment(),
            ObjectType = ObjectType,
            ChangeType = ChangeTypes.DeletedLocalDB,
            MergeOperation = MergeOperations.TakeFromLocalDB
          };
          mergeDtos.Add(mergeDto);
        }
      }
      return mergeDtos;
    }

    #endregion

    protected override List<Payment> GetModifiedOrNewObjectsFromDB(ServiceType serviceType)
    {
      // The forced-sync flag is passed through, so the set of payments read depends on it.
      return GetModifiedOrNewPaymentsFromLocalDB(ForceSyncAllObjects, null);

    }
  }
}

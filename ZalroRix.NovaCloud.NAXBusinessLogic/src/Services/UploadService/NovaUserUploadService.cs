/*
 * Uploads local user changes to the cloud user synchronization service and records the outcome.
 * CreateMergeDtos turns modified or new users into update entries, and turns ids marked as deleted
 * in the sync metadata into delete entries. UploadImplementation converts such entries to UserDTOs
 * and sends them in one call. It then writes any cloud user ids from the confirmations back into
 * the local users and records the confirmed ids. DeleteMetaDataOfUploadedObjects afterwards
 * removes the sync metadata for those confirmed ids.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ZalroRix.NovaCloud.NAXBusinessLogic.Enums;
using ZalroRix.NovaCloud.NAXBusinessLogic.Extensions;
using ZalroRix.NovaCloud.NAXBusinessLogic.Interfaces;
using ZalroRix.NovaCloud.NAXBusinessLogic.Interfaces.UploadService;
using ZalroRix.NovaCloud.NAXBusinessLogic.Model;
using ZalroRix.NovaCloud.NAXDatabase.Entities;
using ZalroRix.NovaCloud.NAXDatabase.Enums;
using ZalroRix.NovaCloud.NAXDatabase.Interfaces;
using ZalroRix.Shared.Core;
using ZalroRix.Shared.GUI.Forms;
using Sellaza.Welletro.MakerConnector.Service.DataContracts;

namespace ZalroRix.NovaCloud.NAXBusinessLogic.Services.UploadService
{
	internal class NovaUserUploadService : ObjectUploadServiceBase<NovaUser>, INovaUserUploadService
	{
        #region  Constructor

        /// <summary>
        /// The base constructor already loads the modified users through
        /// GetModifiedOrNewObjectsFromDB, so that load happens before this empty body runs.
        /// </summary>
        internal NovaUserUploadService(IServiceLocator serviceLocator, DateTime timeStamp, bool forceSyncAllObjects,
            INovaCloudSyncHistoryService historyService, ServiceType serviceType)
            : base(serviceLocator, ObjectType.User, timeStamp, forceSyncAllObjects, historyService, serviceType)
		{
		}

		#endregion

        #region Protected Methods

	    /// <summary>
	    /// Returns true when there is nothing to upload and false when the service returns no
	    /// confirmations. Otherwise it returns true only when the confirmation count equals the
	    /// number of TakeFromLocalDB entries. For example, 5 entries with 4 confirmations gives
	    /// false, but the 4 confirmed ids are still recorded.
	    /// </summary>
	    protected override bool UploadImplementation(ITaskInfo taskInfo, List<MergeDto> mergeDtos)
	    {
	        if (mergeDtos != null && mergeDtos.Any(m => m.MergeOperation == MergeOperations.TakeFromLocalDB))
	        {
	            var newModifiedNovaUsers = new List<NovaUser>();
	            var userDtos = new List<UserDTO>();

                foreach (var mergeDto in mergeDtos.Where(m => m.MergeOperation == MergeOperations.TakeFromLocalDB))
                {
                    // An entry without a NovaUser local object stands for a deleted user, so only
                    // its Id is sent, as MakerId with a Delete operation. Entries with a user are
                    // always sent as updates.
                    var novaUser = mergeDto.LocalObject as NovaUser;
                    UserDTO userDto = null;

                    if (novaUser != null)
                    {
                        newModifiedNovaUsers.Add(novaUser);
                        userDto = novaUser.ToUserDTO();
                        userDto.Operation = DatabaseOperationType.Update;
                    }
                    else
                    {
                        userDto = new UserDTO {Operation = DatabaseOperationType.Delete, MakerId = mergeDto.Id};
                    }

                    userDtos.Add(userDto);
                }

                // All entries go up in one call under PayMakerMandatorId. A null or empty result
                // counts as a failed upload.
                var confirmationDtos = ServiceLocator.Resolve<ICloudUsersSynchronizationService>().Upload(taskInfo, NovaMandator.PayMakerMandatorId, userDtos);
                if (confirmationDtos != null && confirmationDtos.Any())
                {
                    var novaIdById = ToDictionary(confirmationDtos);
                    // Only users whose confirmed cloud id is present, non-empty and different from
                    // the stored NovaUserId are changed and saved.
                    var updateNovaUsers = newModifiedNovaUsers.Where(u => novaIdById.ContainsKey(u.Id) && novaIdById[u.Id] != Guid.Empty && novaIdById[u.Id] != u.NovaUserId).ToList();

                    if (updateNovaUsers.Any())
                    {
                        updateNovaUsers.ForEach(u => { u.NovaUserId = novaIdById[u.Id]; });
                        using (INaxUnitOfWork uow = UnitOfWork)
                        {
                            updateNovaUsers.ForEach(u => uow.NovaUsers.Update(u));
                            uow.Save();
                        }
                    }

                    // Confirmed ids are recorded even when the counts differ, so the base class
                    // can delete metadata for the part that succeeded and retry the rest.
                    UpdateUploadedObjectIds(confirmationDtos);

                    return confirmationDtos.Count == mergeDtos.Count(m => m.MergeOperation == MergeOperations.TakeFromLocalDB);
                }

                return false;
            }

	        return true;
	    }

        /// <summary>
        /// Deletes NovaUser sync metadata only for ids the cloud confirmed, so rows of unconfirmed
        /// users stay for a later run. Nothing happens when no id was confirmed.
        /// </summary>
        protected override void DeleteMetaDataOfUploadedObjects()
        {
            if (UploadedObjectIds.Any())
            {
                using (INaxUnitOfWork uow = UnitOfWork)
                {
                    uow.NovaCloudSynMetas.DeleteByObjectIds(SyncTableNames.NovaUser, UploadedObjectIds);
                    uow.Save();
                }
            }
        }

	    protected override List<MergeDto> CreateMergeDtos()
	    {
	        var result = new List<MergeDto>();
            // Unless ForceSyncAllObjects is set, modified users are listed only when a metadata
            // entry flagged NeedsDatabaseLoad exists.
            var userMetaDto = SyncMetaDtos.FirstOrDefault(m => m.NeedsDatabaseLoad);

            if (ModifiedOrNewObjects != null && ModifiedOrNewObjects.Any())
	        {
	            if (ForceSyncAllObjects)
	            {
                    foreach (NovaUser novaUser in ModifiedOrNewObjects)
	                {
	                    var mergeDto = new MergeDto
	                    {
	                        LocalObject = novaUser,
	                        Id = novaUser.Id,
	                        NovaId = novaUser.NovaUserId,
	                        DisplayText = novaUser.NovaUserName,
	                        ObjectType = ObjectType,
	                        ChangeType = ChangeTypes.AddedOrModifiedLocalDB,
                            MergeOperation = MergeOperations.TakeFromLocalDB
	                    };
                        result.Add(mergeDto);
                    }
                }
	            else if (userMetaDto != null)
	            {
	                foreach (NovaUser novaUser in ModifiedOrNewObjects)
	                {
	                    ChangeTypes changeType = ChangeTypes.AddedOrModifiedLocalDB;

	                    var mergeDto = new MergeDto
	                    {
	                        LocalObject = novaUser,
	                        Id = novaUser.Id,
	                        DisplayText = novaUser.NovaUserName,
	                        NovaId = novaUser.NovaUserId,
	                        ObjectType = ObjectType,
	                        ChangeType = changeType,
                            MergeOperation = MergeOperations.TakeFromLocalDB,
                        };

	                    result.Add(mergeDto);
	                }
                }
	        }

            // Deletions are still read from the NovaUser table metadata when no entry needed a
            // database load.
            if (userMetaDto == null)
            {
                if (SyncMetaDtos.Any(r => r.TableName == SyncTableNames.NovaUser))
                {
                    userMetaDto = SyncMetaDtos.First(r => r.TableName == SyncTableNames.NovaUser);
                }
            }

            if (userMetaDto != null && userMetaDto.DeletedObjectIds.Any())
            {
                foreach (var deletedId in userMetaDto.DeletedObjectIds)
                {
                    // A deleted user's display text comes from AdditionalField1 of its Delete
                    // metadata row. If there is no such row, or the field is empty, the text is
                    // empty.
                    var deleteMeta = userMetaDto.MetaDataList.FirstOrDefault(m => m.ObjectId == deletedId && m.DatabaseOperation == DatabaseOperations.Delete && !string.IsNullOrEmpty(m.AdditionalField1));
                    string displayText = deleteMeta != null ? deleteMeta.AdditionalField1 : string.Empty;

                    // With LocalObject left null, UploadImplementation sends this id as a Delete.
                    var mergeDto = new MergeDto
                    {
                        Id = deletedId,
                        NovaId = Guid.Empty,
                        DisplayText = displayText,
                        ObjectType = ObjectType,
                        ChangeType = ChangeTypes.DeletedLocalDB,
                        MergeOperation = MergeOperations.TakeFromLocalDB
                    };
                    result.Add(mergeDto);
                }
            }

	        return result;
	    }

        /// <summary>
        /// serviceType is not used. This runs from the base constructor, before this class's
        /// constructor body.
        /// </summary>
        protected override List<NovaUser> GetModifiedOrNewObjectsFromDB(ServiceType serviceType)
        {
            return GetModifiedOrNewNovaUsersFromLocalDB(ForceSyncAllObjects);
        }

	
        #endregion
    }
}

/*
 * Uploads locally created, changed or deleted user permissions to the cloud as one object type of
 * a sync run built on ObjectUploadServiceBase. CreateMergeDtos turns the modified or new
 * permissions and the deleted ids from the change-tracking metadata into MergeDtos marked
 * TakeFromLocalDB, each with a display text built from user names. UploadImplementation converts
 * those into PermissionDTOs and sends them through ICloudPermissionsSynchronizationService. Ids
 * the upload returns are recorded with UpdateUploadedObjectIds, and
 * DeleteMetaDataOfUploadedObjects then removes sync metadata for exactly those ids.
 */
using AutoMapper;
using Sellaza.Welletro.MakerConnector.Service.DataContracts;
using Sellaza.Welletro.MakerConnector.Service.ServiceContracts;
using Sellaza.Welletro.SystemAccess.Service.ServiceContracts;
using ZalroRix.NovaCloud.NAXBusinessLogic.Enums;
using ZalroRix.NovaCloud.NAXBusinessLogic.Extensions;
using ZalroRix.NovaCloud.NAXBusinessLogic.Interfaces;
using ZalroRix.NovaCloud.NAXBusinessLogic.Interfaces.UploadService;
using ZalroRix.NovaCloud.NAXBusinessLogic.Model;
using ZalroRix.NovaCloud.NAXDatabase.Entities;
using ZalroRix.NovaCloud.NAXDatabase.Enums;
using ZalroRix.NovaCloud.NAXDatabase.Extensions;
using ZalroRix.Shared.Core;
using ZalroRix.Shared.GUI.Forms;
using System;
using System.Collections.Generic;
using System.Linq;

namespace ZalroRix.NovaCloud.NAXBusinessLogic.Services.UploadService
{
  internal class NovaUserPermissionUploadService :
		ObjectUploadServiceBase<NovaUserPermission>, 
    INovaUserPermissionUploadService
  {
    internal NovaUserPermissionUploadService(
	    IServiceLocator serviceLocator,
	    DateTime timeStamp,
	    bool forceSyncAllObjects,
	    INovaCloudSyncHistoryService historyService,
	    ServiceType serviceType
	  ) : base(
	    serviceLocator,
	    ObjectType.NovaUserPermission,
	    timeStamp,
	    forceSyncAllObjects,
	    historyService,
	    serviceType
    )
    {
    }

    protected override List<ChangeTrackingMetaDto> GetSyncMetaDtos(
	    ServiceType serviceType = ServiceType.NotSet)
    {
      // Ignores the argument and always passes the instance's ServiceType, so metadata is never
      // read for a different service type.
      return base.GetSyncMetaDtos(this.ServiceType);
    }

    protected override bool UploadImplementation(
	    ITaskInfo taskInfo,
	    List<MergeDto> mergeDtos)
    {
	    // A null list counts as success because there is nothing to send.
	    if (mergeDtos == null)
	    {
		    return true;
	    }

      if (mergeDtos.Any(m => m.MergeOperation == MergeOperations.TakeFromLocalDB))
      {
        var novaUserPermissions = new List<NovaUserPermission>();
        var novaUserPermissionDtos = new List<PermissionDTO>();
        var mergeDtosToTakeFromLocalDb = mergeDtos.Where(m => m.MergeOperation == MergeOperations.TakeFromLocalDB);
	      foreach (var mergeDto in mergeDtosToTakeFromLocalDb)
        {
	        var novaUserPermission = mergeDto.LocalObject as NovaUserPermission;

	        PermissionDTO novaUserPermissionDto;
	        // A local object means the permission still exists and is sent as Create, even when
	        // its ChangeType is Modified. The deleted-id entries from CreateMergeDtos have no
	        // LocalObject, so they become a Delete carrying only the id as MakerId.
	        if (novaUserPermission != null)
	        {
		        novaUserPermissions.Add(novaUserPermission);

		        novaUserPermissionDto = novaUserPermission.ToPermissionDto();
		        novaUserPermissionDto.Operation = DatabaseOperationType.Create;
	        }
	        else
	        {
		        novaUserPermissionDto = new PermissionDTO
		        {
			        Operation = DatabaseOperationType.Delete,
			        MakerId = mergeDto.Id
		        };
	        }

	        novaUserPermissionDtos.Add(novaUserPermissionDto);
        }

        var cloudPermissionsSynchronizationService =
	        this.ServiceLocator.Resolve<ICloudPermissionsSynchronizationService>();

        // Uploads under NovaMandator.PayMakerMandatorId, not the current user's mandator.
        var result =  cloudPermissionsSynchronizationService.Upload(
	        taskInfo,
	        NovaMandator.PayMakerMandatorId,
	        ServiceType,
	        novaUserPermissionDtos
        );

        // Erfolgreich übertragene NovaUserPermissions speichern
        if (result != null && result.Any())
        {
          // Partial results are still recorded before the count check. For example, if 5 dtos are
          // sent and 4 come back, the 4 ids are recorded but false is returned. A null or empty
          // result records nothing and returns false.
          UpdateUploadedObjectIds(result);

          return result.Count == mergeDtos.Count(m => m.MergeOperation == MergeOperations.TakeFromLocalDB);
        }

        return false;
      }

      return true;
    }

    protected override void DeleteMetaDataOfUploadedObjects()
    {
      // Skips opening a unit of work when nothing was uploaded. The deletion is limited to the
      // current mandator and this service type.
      if (this.UploadedObjectIds.Any())
        using (var uof = this.UnitOfWork)
        {
          uof.NovaCloudSynMetas.DeleteByObjectIds(
            SyncTableNames.NovaUserPermission,
            UploadedObjectIds,
            UserContext.Instance.CurrentMandatorId,
            ServiceType
          );

          uof.Save();
        }
    }

    protected override List<MergeDto> CreateMergeDtos()
    {
      var mergeDtos = new List<MergeDto>();
      // The first metadata entry needing a database load decides whether each object is classed as
      // Modified or New.
      var metaDto = SyncMetaDtos.FirstOrDefault(m => m.NeedsDatabaseLoad);

			if (ModifiedOrNewObjects != null && ModifiedOrNewObjects.Any())
			{
				// User names are fetched once for all objects. The indexer below throws
				// KeyNotFoundException if a NovaUserId is missing from the returned dictionary.
				var novaUserNamesByNovaUserId = GetNovaUserNames(
					ModifiedOrNewObjects
						.Select(p => p.NovaUserId)
						.ToList()
				);

				// A forced sync marks every object AddedOrModifiedLocalDB without consulting
				// metadata. Otherwise entries are built only when metaDto was found, so without it
				// modified objects produce no MergeDto.
				if (ForceSyncAllObjects)
          ModifiedOrNewObjects.ForEach(p =>
          {
			      var mergeDto = new MergeDto
			      {
				      LocalObject = p,
							Id = p.Id,
				      NovaId = p.NovaUserId,
				      DisplayText = p.ToDisplayText(
					      novaUserNamesByNovaUserId[p.NovaUserId]
				      ),
				      ObjectType = this.ObjectType,
				      MergeOperation = MergeOperations.TakeFromLocalDB,
				      ChangeType = ChangeTypes.AddedOrModifiedLocalDB
			      };

			      mergeDtos.Add(mergeDto);
          });
				else if (metaDto != null)
					foreach (var permission in ModifiedOrNewObjects)
					{
						// Ids listed in ModifiedObjectIds become Modified; all others count as
						// New.
						var changeType = metaDto.ModifiedObjectIds.Contains(permission.Id)
							? ChangeTypes.Modified
							: ChangeTypes.New;

						var mergeDto = new MergeDto
						{
							LocalObject = permission,
							Id = permission.Id,
							NovaId = permission.NovaUserId,
							DisplayText = permission.ToDisplayText(
								novaUserNamesByNovaUserId[permission.NovaUserId]
							),
							ObjectType = this.ObjectType,
							ChangeType = changeType,
							MergeOperation = MergeOperations.TakeFromLocalDB
            };

						mergeDtos.Add(mergeDto);
					}
			}
	      // Wird für DELETED LocalDB Einstellungen benötigt
				if (metaDto == null)
					if (SyncMetaDtos.Any(r => r.TableName == SyncTableNames.NovaUserPermission))
						metaDto = SyncMetaDtos.First(r => r.TableName == SyncTableNames.NovaUserPermission);

				// Falls back to the first metadata entry for the permission table when none needed
				// a database load, so local deletions are still picked up.
				if (metaDto != null && metaDto.DeletedObjectIds.Any())
				{
					var displayTextsOfDeletedPermissions = GetDisplayTextsOfDeletedPermissions(metaDto);

					if (displayTextsOfDeletedPermissions != null)
          {
            foreach (var deletedId in metaDto.DeletedObjectIds)
            {
              string displayText = string.Empty;
              // TryGetValue overwrites displayText with null on a miss, so unnamed deletions get a
              // null display text, not an empty string.
              displayTextsOfDeletedPermissions.TryGetValue(deletedId, out displayText);

              var mergeDto = new MergeDto
              {
                Id = deletedId,
                NovaId = Guid.Empty,
                DisplayText = displayText,
                ObjectType = this.ObjectType,
                MergeOperation = MergeOperations.TakeFromLocalDB,
                ChangeType = ChangeTypes.DeletedLocalDB
              };

              mergeDtos.Add(mergeDto);
            }
          }
        }

			return mergeDtos;
    }

    /// <summary>
    /// Builds "userName: p1,p2" texts keyed by deleted permission ObjectId. It uses only Delete
    /// records whose AdditionalField1 is non-empty (parsed as the user Guid) and whose
    /// AdditionalField2 parses as an int. A non-Guid AdditionalField1 would throw FormatException
    /// at the new Guid calls.
    /// </summary>
    private Dictionary<Guid, string> GetDisplayTextsOfDeletedPermissions(
	    ChangeTrackingMetaDto metaDto
    ) {
			var displayTextsOfDeletedPermissions = new Dictionary<Guid, string>();

			int dummy = 0;
			List<NovaCloudChangeTracking> metaDataList = metaDto.MetaDataList
				.Where(m => m.DatabaseOperation == DatabaseOperations.Delete &&
				            !string.IsNullOrEmpty(m.AdditionalField1) &&
				            !string.IsNullOrEmpty(m.AdditionalField2) &&
				            int.TryParse(m.AdditionalField2, out dummy))
				.ToList();

			if (metaDataList != null && metaDataList.Any())
			{
				var novaUserIds = metaDataList.Select(r => new Guid(r.AdditionalField1)).ToList();
				var userNamesByUserId = GetNovaUserNames(novaUserIds);

				// Users not found among the current names are looked up among deleted-user
				// change-tracking records. Found names are merged in and overwrite any existing
				// key.
				var deletedUserIds = novaUserIds.Where(uId => !userNamesByUserId.ContainsKey(uId)).ToList();
				if (deletedUserIds != null && deletedUserIds.Any())
				{
					var deletedUserNameData = GetDeletedNovaUserNames(deletedUserIds);
					if (deletedUserNameData != null && deletedUserNameData.Any())
					{
						foreach (var keyValue in deletedUserNameData)
						{
							userNamesByUserId[keyValue.Key] = keyValue.Value;
						}
					}
				}
				foreach (var metaData in metaDataList)
				{
					var userId = new Guid(metaData.AdditionalField1);
					// Records whose user appears in neither source are left out, and their
					// MergeDto ends up with a null display text.
					if (userNamesByUserId.ContainsKey(userId))
					{
						// The integer is cast to the Permissions enum. Each value from Split is
						// translated and joined with commas, for example "name: A,B".
						Permissions permission = (Permissions) int.Parse(metaData.AdditionalField2);
						var permissionString = permission.Split().Select(p => p.GetTranslation()).ToList();
						var userName = userNamesByUserId[userId];
						var displayText = $"{userName}: {String.Join(",", permissionString)}";
						displayTextsOfDeletedPermissions[metaData.ObjectId] = displayText;
					}
				}
      }

		  return displayTextsOfDeletedPermissions;
		}

	  /// <summary>
	  /// Maps ObjectId to AdditionalField1 for delete records of the user table. ToDictionary
	  /// throws on duplicate ObjectIds. An empty dictionary is returned when nothing matches.
	  /// </summary>
	  private Dictionary<Guid, string> GetDeletedNovaUserNames(List<Guid> novaUserIds)
	  {
		  using (var repos = this.ReadOnlyRepos)
		  {
			  IEnumerable<NovaCloudChangeTracking> itemsOfUsers =
				  repos.ChangeTrackings.GetByObjectIds(SyncTableNames.NovaUser, DatabaseOperations.Delete, novaUserIds);

			  if (itemsOfUsers != null && itemsOfUsers.Any())
			  {
				  return itemsOfUsers.Where(r => !String.IsNullOrEmpty(r.AdditionalField1))
				              .ToDictionary(u => u.ObjectId, u => u.AdditionalField1);
			  }
		  }
		  return new Dictionary<Guid, string>();
    }

    protected override List<NovaUserPermission> GetModifiedOrNewObjectsFromDB(
	    ServiceType serviceType)
    {
      // ForceSyncAllObjects is passed through, so the query decides whether all permissions or
      // only changed ones are returned.
      return this.GetModifiedOrNewNovaUserPermissionsFromLocalDB(
	      ForceSyncAllObjects,
	      serviceType
      );
    }
  }
}

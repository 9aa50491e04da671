/*
 * Copies data-contract DTOs onto persistence entities obtained from an IEntityProvider. Most
 * converters fetch an entity by the DTO's Id through the matching provider's FindOrCreate,
 * overwrite its scalar fields, and map DTO enums with To<>. References to other entities arrive as
 * Guids: Guid.Empty clears the reference, a different id loads the target with Get, and a matching
 * id leaves the loaded reference as it is. Batch log items also synchronize their attached-file
 * rows, contract details rebuild their sessions, and metadata exchanges store their page and
 * buttons as DataContractSerializer XML text.
 */
namespace Sellaza.Welletro.Valnerel.Implementation.Converters
{
	using System;
	using System.IO;
	using System.Linq;
	using System.Runtime.Serialization;
	using Sellaza.Welletro.Valnerel.EntityContracts;
	using Sellaza.Welletro.Valnerel.EntityContracts.Entities;
	using DataContracts = Sellaza.Welletro.Valnerel.DataContracts;
	using Resources = Sellaza.Welletro.Valnerel.Implementation.Resources;

	internal static class ConvertToEntity
	{
		public static IBatchLog Convert(DataContracts.BatchLogDTO element, Sellaza.Welletro.Valnerel.EntityContracts.IEntityProvider entityProvider)
		{
			IBatchLog entity = entityProvider.BatchLogProvider.FindOrCreate(element.Id);

			entity.StartedAt = element.StartedAt;
			entity.FinishedAt = element.FinishedAt;
			entity.State = element.State.To<ExecState>();
			entity.CallbackUrl = element.CallbackUrl;

			#region ProxyContract

			// Example: a ContractId of Guid.Empty detaches the contract; if the entity already
			// points at a contract with the same id, nothing is reloaded; otherwise the contract
			// is fetched with Get.
			if (element.ContractId.Equals(Guid.Empty))
			{
				entity.ProxyContract = null;
			}
			else if (entity.ProxyContract == null || entity.ProxyContract.Id != element.ContractId)
			{
				if (entityProvider != null)
				{
					entity.ProxyContract = entityProvider.ContractProvider.Get(element.ContractId);
				}
				else
				{
					throw new ArgumentException(Resources.StringResource.ErrorResolveNavAttr);
				}
			}

			#endregion ProxyContract

			#region ProxyLog

			// The same rule as for the contract applies here, with the log resolved as a file
			// reference through FileReferenceProvider.
			if (element.LogId.Equals(Guid.Empty))
			{
				entity.ProxyLog = null;
			}
			else if (entity.ProxyLog == null || entity.ProxyLog.Id != element.LogId)
			{
				if (entityProvider != null)
				{
					entity.ProxyLog = entityProvider.FileReferenceProvider.Get(element.LogId);
				}
				else
				{
					throw new ArgumentException(Resources.StringResource.ErrorResolveNavAttr);
				}
			}

			#endregion ProxyLog

			return entity;
		}

		public static IBatchLogItem Convert(DataContracts.BatchLogItemDTO element, Sellaza.Welletro.Valnerel.EntityContracts.IEntityProvider entityProvider, bool ignoreFiles)
		{
			IBatchLogItem entity = entityProvider.BatchLogItemProvider.FindOrCreate(element.Id);

			entity.StartedAt = element.StartedAt;
			entity.FinishedAt = element.FinishedAt;
			entity.Sequence = element.Sequence;
			entity.Type = element.Type.To<SessionType>();
			entity.State = element.State.To<ItemExecState>();
			entity.TransferId = element.TransferId;
			entity.DetailInfo = element.DetailInfo;
			entity.Parameter = element.Parameter;

			#region ProxyBatchLog

			// The parent batch log follows the same empty, same-id or reload rule.
			if (element.BatchLogId.Equals(Guid.Empty))
			{
				entity.ProxyBatchLog = null;
			}
			else if (entity.ProxyBatchLog == null || entity.ProxyBatchLog.Id != element.BatchLogId)
			{
				if (entityProvider != null)
				{
					entity.ProxyBatchLog = entityProvider.BatchLogProvider.Get(element.BatchLogId);
				}
				else
				{
					throw new ArgumentException(Resources.StringResource.ErrorResolveNavAttr);
				}
			}

			#endregion ProxyBatchLog

			#region Attached Files

			if (entityProvider == null)
			{
				throw new ArgumentException(Resources.StringResource.ErrorResolveNavAttr);
			}

			// With ignoreFiles true, the attachment rows are left untouched.
			if (!ignoreFiles)
			{
				var attachedFileProvider = entityProvider.AttachedFileProvider;

				// Attachments are found through the item's Id used as their parent.
				var existingAttaches = attachedFileProvider.QueryByParentId(element.Id);

				if (element.FileIds != null)
				{
					// Example: existing attachments point at files A and B and FileIds is {B, C}.
					// The first loop creates one attachment for C with a fresh Guid, the second
					// loop deletes the one for A, and B is kept.
					foreach (var uid in element.FileIds)
					{
						if (!existingAttaches.Any(it => it.ProxyFileRef.Id == uid))
						{
							var attached = attachedFileProvider.Create(System.Guid.NewGuid());
							attached.Parent = element.Id;
							attached.ProxyFileRef = entityProvider.FileReferenceProvider.Get(uid);
						}
					}

					// The loop walks a ToList snapshot of the existing attachments while deleting
					// through the provider.
					foreach (var attached in existingAttaches.ToList())
					{
						if (!element.FileIds.Contains(attached.ProxyFileRef.Id))
						{
							attachedFileProvider.Delete(attached.Id);
						}
					}
				}
				else
				{
					// A null FileIds list deletes every existing attachment of the item, unlike
					// ignoreFiles, which keeps them.
					foreach (var attached in existingAttaches.ToList())
					{
						attachedFileProvider.Delete(attached.Id);
					}
				}
			}

			#endregion Attached Files

			return entity;
		}

		/// <summary>
		/// Shared by both contract converters, with ContractDetailDTO passed in as a ContractDTO;
		/// the auth mode comes from the nested AuthMethod's Type.
		/// </summary>
		private static void FillIntoEntity(DataContracts.ContractDTO source, IContract target)
		{
			target.Number = source.Number;
			target.Type = source.Type.To<ContractType>();
			target.AuthMode = source.AuthMethod.Type.To<AuthenticationMode>();
			target.Description = source.Description;
			target.InitState = source.InitState.To<InitState>();
            target.BankId = source.BankId;
            target.BankName = source.BankName;
            target.BankOrt = source.BankOrt;
			target.LastConnection = source.LastConnection;
			target.LastMessage = source.LastMessage;
			target.LastMessageRead = source.LastMessageRead;
		}

		public static IContract Convert(DataContracts.ContractDTO element, Sellaza.Welletro.Valnerel.EntityContracts.IEntityProvider entityProvider)
		{
			IContract entity = entityProvider.ContractProvider.FindOrCreate(element.Id);

			FillIntoEntity(element, entity);

			return entity;
		}

		public static IContract Convert(DataContracts.ContractDetailDTO element, Sellaza.Welletro.Valnerel.EntityContracts.IEntityProvider entityProvider)
		{
			IContract entity = entityProvider.ContractProvider.FindOrCreate(element.Id);

			FillIntoEntity(element, entity);

			#region Sessions

			// A null Sessions list keeps the stored sessions; any non-null list, even an empty
			// one, first deletes all sessions of the contract and then recreates one per DTO.
			if (element.Sessions != null)
			{
				entityProvider.ContractProvider.DeleteAllSessions(element.Id);
				foreach (var session in element.Sessions)
				{
					// The SessionDTO overload always creates a new session with a fresh Guid, so
					// sessions are rebuilt rather than updated.
					var value = Convert(session, entityProvider);
					value.ProxyContract = entity;
				}
			}

			#endregion Sessions

			return entity;
		}

		public static IMetaXchange Convert(DataContracts.MetaXchangeDTO element, Sellaza.Welletro.Valnerel.EntityContracts.IEntityProvider entityProvider, Guid batchLogId)
		{
			var entity = entityProvider.MetaXchangeProvider.FindOrCreate(element.Id);

			#region Id

			entity.Id = element.Id;

			#endregion Id

			#region Semaphore

			entity.Semaphore = element.Semaphore;

			#endregion Semaphore

			#region MetaPage

			// The batch log comes from the batchLogId argument rather than from the DTO, and
			// follows the same empty, same-id or reload rule as the other references.
			if (batchLogId.Equals(Guid.Empty))
			{
				entity.ProxyBatch = null;
			}
			else if (entity.ProxyBatch == null || entity.ProxyBatch.Id != batchLogId)
			{
				if (entityProvider != null)
				{
					entity.ProxyBatch = entityProvider.BatchLogProvider.Get(batchLogId);
				}
				else
				{
					throw new ArgumentException(Resources.StringResource.ErrorResolveNavAttr);
				}
			}

			entity.Tag = element.MetaPage.PageName;
			// Type records the runtime type name of MetaPage, which may be a derived page type,
			// while the serializer below is built for the base MetaDataPageDTO.
			entity.Type = element.MetaPage.GetType().FullName;

			var pageSerializer = new DataContractSerializer(typeof(DataContracts.MetaDataPageDTO));
			using (var str = new MemoryStream())
			{
				pageSerializer.WriteObject(str, element.MetaPage);
				// Rewinding is needed because WriteObject leaves the position at the end of the
				// stream; without it ReadToEnd would return nothing.
				str.Position = 0;
				using (var reader = new StreamReader(str))
				{
					entity.Data = reader.ReadToEnd();
				}
			}

			#endregion MetaPage

			#region Buttons

			// Buttons are serialized the same way into their own string field.
			var buttonSerializer = new DataContractSerializer(typeof(DataContracts.MetaDataButtonsDTO));
			using (var str = new MemoryStream())
			{
				buttonSerializer.WriteObject(str, element.Buttons);
				str.Position = 0;
				using (var reader = new StreamReader(str))
				{
					entity.Buttons = reader.ReadToEnd();
				}
			}

			#endregion Buttons

			return entity;
		}

		public static IProxy Convert(DataContracts.ProxyDTO element, Sellaza.Welletro.Valnerel.EntityContracts.IEntityProvider entityProvider)
		{
			IProxy entity = entityProvider.ProxyProvider.FindOrCreate(element.Id);

			entity.Name = element.Name;
			entity.Host = element.Host;
			// Port is cast to int from the DTO's value.
			entity.Port = (int)element.Port;

			// Credentials are copied only when a user id is given; an empty user id leaves the
			// entity's existing user id and password unchanged.
			if (!string.IsNullOrEmpty(element.Userid))
			{
				entity.Userid = element.Userid;
				entity.Password = element.Password;
			}

			return entity;
		}

		public static ISession Convert(DataContracts.SessionDTO element, Sellaza.Welletro.Valnerel.EntityContracts.IEntityProvider entityProvider)
		{
			// Each call adds a new session with a fresh Guid and clears the archived and deleted
			// flags; no existing session is looked up.
			ISession entity = entityProvider.SessionProvider.Create(Guid.NewGuid());
			entity.IsArchived = false;
			entity.IsDeleted = false;
			entity.Type = element.Type.To<SessionType>();
			entity.IsActive = element.IsActive;
			entity.IsAllowed = element.IsAllowed;
			entity.SequenceNumber = element.SequenceNumber;
			entity.SequenceErrorAt = element.SequenceErrorAt;
			entity.ExpectedSequenceNumber = element.ExpectedSequenceNumber;
			entity.SentSequenceNumber = element.SentSequenceNumber;
			return entity;
		}
	}
}

/*
 * Maps entity interfaces onto data-transfer objects. Every public Convert returns null for a null
 * entity; otherwise it builds a new DTO and copies fields across. Shared private fillers
 * (FillBatchLogDTO, FromEntity, CopyFileReference) copy the common fields, so a base DTO and its
 * derived internal or detailed variant stay in step. State, Type and mode values go through
 * To<T>() to reach their DTO types. Some conversions also call the providers passed in: attached
 * files are queried by parent id, sessions by contract id, and IConfigProvider supplies auth
 * method, hardware token, session group and session name.
 */
namespace Sellaza.Welletro.Valnerel.Implementation.Converters
{
    using System.Collections.Generic;
    using Sellaza.Welletro.Valnerel.DataContracts;
    using Sellaza.Welletro.Valnerel.EntityContracts.Entities;
    using Sellaza.Welletro.Valnerel.EntityContracts.Providers;
    using Sellaza.Welletro.Valnerel.InternalContracts;

    /// <summary>
    /// Defines the <see cref="ConvertFromEntity" />
    /// </summary>
    internal static class ConvertFromEntity
    {
        /// <summary>
        /// The Convert
        /// </summary>
        /// <param name="element">The<see cref="IBatchLog"/></param>
        /// <returns>The <see cref="BatchLogDTO"/></returns>
        public static BatchLogDTO Convert(IBatchLog element)
        {
            if (element == null)
            {
                return null;
            }

            BatchLogDTO item = new BatchLogDTO();
            // BatchLogInternalDTO is also passed to this filler as a BatchLogDTO, so both DTOs get
            // the same base fields from one place.
            FillBatchLogDTO(element, item);

            return item;
        }

        /// <summary>
        /// The FillBatchLogDTO
        /// </summary>
        /// <param name="src">The <see cref="IBatchLog"/></param>
        /// <param name="tgt">The <see cref="BatchLogDTO"/></param>
        private static void FillBatchLogDTO(IBatchLog src, BatchLogDTO tgt)
        {
            tgt.Id = src.Id;
            tgt.CreatedAt = src.CreatedAt;
            tgt.ModifiedAt = src.ModifiedAt;

            // When the contract link is absent, ContractId is simply not assigned, so a missing
            // link never raises a NullReferenceException. LogId below follows the same rule.
            if (src.ProxyContract != null)
            {
                tgt.ContractId = src.ProxyContract.Id;
            }

            tgt.StartedAt = src.StartedAt;
            tgt.FinishedAt = src.FinishedAt;
            // State goes through To<ExecStateDTO>() rather than being assigned directly, because
            // the entity and DTO state types differ.
            tgt.State = src.State.To<ExecStateDTO>();
            tgt.CallbackUrl = src.CallbackUrl;

            if (src.ProxyLog != null)
            {
                tgt.LogId = src.ProxyLog.Id;
            }
        }

        /// <summary>
        /// The ConvertInternal
        /// </summary>
        /// <param name="element">The <see cref="IBatchLog"/></param>
        /// <returns>The <see cref="BatchLogInternalDTO"/></returns>
        public static BatchLogInternalDTO ConvertInternal(IBatchLog element)
        {
            if (element == null)
            {
                return null;
            }

            BatchLogInternalDTO item = new BatchLogInternalDTO();
            FillBatchLogDTO(element, item);

            // Only the internal DTO carries SessionHandle and IdleSemaphore; the public
            // BatchLogDTO never receives them.
            item.SessionHandle = element.SessionHandle;
            item.IdleSemaphore = element.IdleSemaphore;

            return item;
        }

        /// <summary>
        /// The Convert
        /// </summary>
        /// <param name="element">The <see cref="IBatchLogItem"/></param>
        /// <param name="afProvider">The <see cref="IAttachedFileProvider"/></param>
        /// <returns>The <see cref="BatchLogItemDTO"/></returns>
        public static BatchLogItemDTO Convert(IBatchLogItem element, IAttachedFileProvider afProvider)
        {
            if (element == null)
            {
                return null;
            }

            // afProvider is used unconditionally further down, so a non-null element with a null
            // afProvider throws.
            BatchLogItemDTO item = new BatchLogItemDTO();

            item.Id = element.Id;
            item.CreatedAt = element.CreatedAt;
            item.ModifiedAt = element.ModifiedAt;

            if (element.ProxyBatchLog != null)
            {
                item.BatchLogId = element.ProxyBatchLog.Id;
            }

            item.StartedAt = element.StartedAt;
            item.FinishedAt = element.FinishedAt;
            item.Sequence = element.Sequence;
            item.Type = element.Type.To<SessionTypeDTO>();
            item.State = element.State.To<ItemExecStateDTO>();
            item.TransferId = element.TransferId;
            item.DetailInfo = element.DetailInfo;
            item.Parameter = element.Parameter;

            // FileIds is always a new list, so it is empty rather than null when QueryByParentId
            // yields nothing.
            item.FileIds = new List<System.Guid>();

            foreach (IAttachedFile af in afProvider.QueryByParentId(element.Id))
            {
                // Each attached file contributes the id of its ProxyFileRef, in the order the
                // provider returns them.
                item.FileIds.Add(af.ProxyFileRef.Id);
            }

            return item;
        }

        /// <summary>
        /// The FromEntity
        /// </summary>
        /// <param name="source">The <see cref="IContract"/></param>
        /// <param name="target">The <see cref="ContractDTO"/></param>
        /// <param name="cfg">The <see cref="IConfigProvider"/></param>
        private static void FromEntity(IContract source, ContractDTO target, IConfigProvider cfg)
        {
            // Callers already reject a null source, so this guard only matters if FromEntity gains
            // another caller; the target is then left untouched.
            if (source == null)
            {
                return;
            }

            target.Id = source.Id;
            target.Number = source.Number;
            target.Type = source.Type.To<ContractTypeDTO>();
            target.Description = source.Description;
            target.InitState = source.InitState.To<InitStateDTO>();
            target.BankId = source.BankId;
            target.BankName = source.BankName;
            target.BankOrt = source.BankOrt;
            target.LastConnection = source.LastConnection;
            target.LastMessage = source.LastMessage;

            // A blank message is always reported as read: LastMessage "   " gives LastMessageRead
            // = true whatever the entity stores. Only a non-blank message takes the stored flag.
            if (string.IsNullOrWhiteSpace(target.LastMessage))
            {
                target.LastMessageRead = true;
            }
            else
            {
                target.LastMessageRead = source.LastMessageRead;
            }

            // Order matters here. AuthMethod is derived from the already-mapped target.Type plus
            // the mapped AuthMode and BankId, and HardwareToken then reads target.AuthMethod.
            // Swapping these two lines would look up the token with an unset method.
            target.AuthMethod = cfg.GetAuthMethodByType(target.Type, source.AuthMode.To<AuthModeDTO>(), target.BankId);
            target.HardwareToken = cfg.GetHardwareToken(target.AuthMethod, target.BankId);
        }

        /// <summary>
        /// The Convert
        /// </summary>
        /// <param name="element">The <see cref="IContract"/></param>
        /// <param name="configProvider">The <see cref="IConfigProvider"/></param>
        /// <returns>The <see cref="ContractDTO"/></returns>
        public static ContractDTO Convert(IContract element, IConfigProvider configProvider)
        {
            if (element == null)
            {
                return null;
            }

            ContractDTO item = new ContractDTO();
            FromEntity(element, item, configProvider);

            return item;
        }

        /// <summary>
        /// The ConvertDetailed
        /// </summary>
        /// <param name="element">The <see cref="IContract"/></param>
        /// <param name="configProvider">The <see cref="IConfigProvider"/></param>
        /// <param name="sessionProvider">The <see cref="ISessionProvider"/></param>
        /// <returns>The <see cref="ContractDetailDTO"/></returns>
        public static ContractDetailDTO ConvertDetailed(IContract element, IConfigProvider configProvider, ISessionProvider sessionProvider)
        {
            if (element == null)
            {
                return null;
            }

            ContractDetailDTO item = new ContractDetailDTO();
            // ContractDetailDTO is filled through the ContractDTO filler, so the detail view has
            // exactly the same base fields as Convert.
            FromEntity(element, item, configProvider);

            // With a null sessionProvider, Sessions stays unassigned. With a provider that returns
            // no sessions, Sessions is an empty list.
            if (sessionProvider != null)
            {
                item.Sessions = new List<SessionDTO>();

                foreach (ISession s in sessionProvider.QueryByContract(element.Id))
                {
                    // Each session goes through the SessionDTO overload with the same
                    // configProvider, which must therefore be non-null whenever sessions exist.
                    item.Sessions.Add(Convert(s, configProvider));
                }
            }

            return item;
        }

        /// <summary>
        /// The CopyFileReference
        /// </summary>
        /// <param name="src">The <see cref="IFileReference"/></param>
        /// <param name="tgt">The <see cref="FileInfoDTO"/></param>
        private static void CopyFileReference(IFileReference src, FileInfoDTO tgt)
        {
            if (src == null)
            {
                return;
            }

            if (tgt == null)
            {
                return;
            }

            tgt.Id = src.Id;
            tgt.OriginalName = src.OriginalName;
            tgt.OriginalPath = src.OriginalPath;
            tgt.OriginalShortName = src.OriginalShortName;
            tgt.OriginalShortPath = src.OriginalShortPath;
            tgt.OriginalFileSize = src.OriginalFileSize;
            tgt.OriginalLastModified = src.OriginalLastModified;
            tgt.Format = src.Format;
            tgt.CheckSum = src.CheckSum;
            // IsLocked comes from a runtime type test: it is true exactly when the reference
            // object also implements ISecuredFile, not from any stored flag.
            tgt.IsLocked = src is ISecuredFile;
        }

        /// <summary>
        /// The Convert
        /// </summary>
        /// <param name="element">The <see cref="IFileReference"/></param>
        /// <returns>The <see cref="FileInfoDTO"/></returns>
        public static FileInfoDTO Convert(this IFileReference element)
        {
            if (element == null)
            {
                return null;
            }

            FileInfoDTO item = new FileInfoDTO();
            CopyFileReference(element, item);

            return item;
        }

        /// <summary>
        /// The Convert
        /// </summary>
        /// <param name="element">The <see cref="IFileReference"/></param>
        /// <param name="basePath">The <see cref="string"/></param>
        /// <returns>The <see cref="FileInfoInternalDTO"/></returns>
        public static FileInfoInternalDTO Convert(this IFileReference element, string basePath)
        {
            if (element == null)
            {
                return null;
            }

            FileInfoInternalDTO item = new FileInfoInternalDTO();
            CopyFileReference(element, item);

            // The path is basePath, then SubDir, then the id in "N" format (32 hex digits, no
            // hyphens), a dot and OriginalName. For example, "store" + "a1" + id + "report.pdf"
            // gives store/a1/<32 hex>.report.pdf. If SubDir is rooted, Path.Combine drops
            // basePath.
            item.FilePath = System.IO.Path.Combine(
                basePath,
                element.SubDir,
                string.Format(
                    "{0}.{1}",
                    element.Id.ToString("N"),
                    element.OriginalName));

            return item;
        }

        /// <summary>
        /// The Convert
        /// </summary>
        /// <param name="element">The <see cref="IMetaXchange"/></param>
        /// <returns>The <see cref="MetaXchangeDTO"/></returns>
        public static MetaXchangeDTO Convert(IMetaXchange element)
        {
            if (element == null)
            {
                return null;
            }

            MetaXchangeDTO item = new MetaXchangeDTO();
            
            item.Id = element.Id;

            // ContractId falls back to Guid.Empty when either the batch or its contract is
            // missing, so it is always assigned.
            if (element.ProxyBatch == null)
            {
                item.ContractId = System.Guid.Empty;
            }
            else if (element.ProxyBatch.ProxyContract == null)
            {
                item.ContractId = System.Guid.Empty;
            }
            else
            {
                item.ContractId = element.ProxyBatch.ProxyContract.Id;
            }

            item.Semaphore = element.Semaphore;

            // Data and Buttons hold serialized text. Each is written into a MemoryStream through a
            // StreamWriter, flushed and rewound to position 0 before ReadObject reads it. Without
            // the flush the stream would still be empty. Malformed content makes ReadObject throw,
            // and an object of another type yields null because of the "as" cast.
            System.Runtime.Serialization.DataContractSerializer formatter = 
                new System.Runtime.Serialization.DataContractSerializer(typeof(MetaDataPageDTO));

            using (System.IO.Stream stream = new System.IO.MemoryStream())
            {
                using (System.IO.StreamWriter sw = new System.IO.StreamWriter(stream))
                {
                    sw.Write(element.Data);
                    sw.Flush();
                    stream.Position = 0;
                    item.MetaPage = formatter.ReadObject(stream) as MetaDataPageDTO;
                }
            }

            // A new serializer is needed because DataContractSerializer is bound to the single
            // root type given to its constructor.
            formatter = new System.Runtime.Serialization.DataContractSerializer(typeof(MetaDataButtonsDTO));

            using (System.IO.Stream stream = new System.IO.MemoryStream())
            {
                using (System.IO.StreamWriter sw = new System.IO.StreamWriter(stream))
                {
                    sw.Write(element.Buttons);
                    sw.Flush();
                    stream.Position = 0;
                    item.Buttons = formatter.ReadObject(stream) as MetaDataButtonsDTO;
                }
            }

            return item;
        }

        /// <summary>
        /// The Convert
        /// </summary>
        /// <param name="element">The <see cref="IProxy"/></param>
        /// <returns>The <see cref="ProxyDTO"/></returns>
        public static ProxyDTO Convert(IProxy element)
        {
            if (element == null)
            {
                return null;
            }

            // Userid and Password are always set to empty strings; nothing of the entity's
            // credentials is copied. Port is cast to uint.
            ProxyDTO item = new ProxyDTO
            {
                Id = element.Id,
                Name = element.Name,
                Host = element.Host,
                Port = (uint)element.Port,
                Userid = string.Empty,
                Password = string.Empty
            };

            return item;
        }

        /// <summary>
        /// The Convert
        /// </summary>
        /// <param name="element">The <see cref="ISession"/></param>
        /// <param name="configProvider">The <see cref="IConfigProvider"/></param>
        /// <returns>The <see cref="SessionDTO"/></returns>
        public static SessionDTO Convert(ISession element, IConfigProvider configProvider)
        {
            if (element == null)
            {
                return null;
            }

            SessionDTO item = new SessionDTO();

            // Type is mapped first because Group and Name are both looked up by the mapped DTO
            // type, not the entity's type.
            item.Type = element.Type.To<SessionTypeDTO>();
            item.Group = configProvider.GetSessionGroup(item.Type);
            item.Name = configProvider.GetSessionName(item.Type);
            item.IsActive = element.IsActive;
            item.IsAllowed = element.IsAllowed;
            item.SequenceNumber = element.SequenceNumber;
            item.SequenceErrorAt = element.SequenceErrorAt;
            item.ExpectedSequenceNumber = element.ExpectedSequenceNumber;
            item.SentSequenceNumber = element.SentSequenceNumber;

            return item;
        }
    }
}

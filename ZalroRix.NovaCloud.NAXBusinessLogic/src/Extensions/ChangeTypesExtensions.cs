/*
 * Translates a ChangeTypes value into the operation enums used for synchronization: a merge
 * decision for downloads, a database operation and a member sync operation. The last two map each
 * local/remote pair to the same operation, so the direction of a change is lost. Both also throw
 * for any value they do not list, NoChange included.
 */
#region Usings

using ZalroRix.NovaCloud.NAXBusinessLogic.Enums;
using Sellaza.Welletro.MakerConnector.Service.DataContracts;
using Sellaza.Welletro.Mitabex.Service.DataContracts.Synchronization;
using System;

#endregion

namespace ZalroRix.NovaCloud.NAXBusinessLogic.Extensions
{
    public static class ChangeTypesExtensions
    {
        #region Public 

        /// <summary>
        /// Only NoChange and the four remote-side changes are mapped; local-side changes and any
        /// other value fall through to Unknown instead of throwing.
        /// </summary>
        public static MergeOperations ToDownloadMergeOperation(this ChangeTypes changeType)
        {
            switch (changeType)
            {
                case ChangeTypes.NoChange:
                    return MergeOperations.KeepLocalDB;
                
                case ChangeTypes.AddedRemoteDB:
                case ChangeTypes.AddedOrModifiedRemoteDB:
                case ChangeTypes.ModifiedRemoteDB:
                case ChangeTypes.DeletedRemoteDB:
                    return MergeOperations.TakeFromRemoteDB;
            }
            return MergeOperations.Unknown;
        }

        /// <summary>
        /// Added, AddedOrModified, Deleted and Modified each map to the matching operation whether
        /// the change is local or remote; e.g. DeletedRemoteDB and DeletedLocalDB both give Delete.
        /// </summary>
        public static DatabaseOperationType ToDatabaseOperationType(this ChangeTypes changeType)
        {
            switch (changeType)
            {
                case ChangeTypes.AddedLocalDB:
                case ChangeTypes.AddedRemoteDB:
                    return DatabaseOperationType.Add;
                
                case ChangeTypes.AddedOrModifiedLocalDB:
                case ChangeTypes.AddedOrModifiedRemoteDB:
                    return DatabaseOperationType.AddOrModify;

                case ChangeTypes.DeletedLocalDB:
                case ChangeTypes.DeletedRemoteDB:
                    return DatabaseOperationType.Delete;

                case ChangeTypes.ModifiedLocalDB:
                case ChangeTypes.ModifiedRemoteDB:
                    return DatabaseOperationType.Modify;

                default:
                    throw new Exception("Invalid change type");
            }
        }

        /// <summary>
        /// Uses the same grouping as ToDatabaseOperationType but yields MemberSyncOperation, so
        /// both methods accept the same values and throw on the rest.
        /// </summary>
        public static MemberSyncOperation ToMemberSyncOperation(this ChangeTypes changeType)
        {
            switch (changeType)
            {
                case ChangeTypes.AddedLocalDB:
                case ChangeTypes.AddedRemoteDB:
                    return MemberSyncOperation.Add;

                case ChangeTypes.AddedOrModifiedLocalDB:
                case ChangeTypes.AddedOrModifiedRemoteDB:
                    return MemberSyncOperation.AddOrModify;

                case ChangeTypes.DeletedLocalDB:
                case ChangeTypes.DeletedRemoteDB:
                    return MemberSyncOperation.Delete;

                case ChangeTypes.ModifiedLocalDB:
                case ChangeTypes.ModifiedRemoteDB:
                    return MemberSyncOperation.Modify;

                default:
                    throw new Exception("Invalid change type");
            }
        }

        #endregion

    }
}

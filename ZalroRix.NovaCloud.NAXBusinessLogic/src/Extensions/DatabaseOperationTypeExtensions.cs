/*
 * Translates two service operation enums into the local ChangeTypes enum, so remote-database
 * changes and member synchronization changes can be handled as one kind of change. Each method
 * checks three specific values in turn and sends everything else to the deletion case.
 */
namespace ZalroRix.NovaCloud.NAXBusinessLogic.Extensions
{
    using ZalroRix.NovaCloud.NAXBusinessLogic.Enums;

    using Sellaza.Welletro.MakerConnector.Service.DataContracts;
    using Sellaza.Welletro.Mitabex.Service.DataContracts.Synchronization;

    public static class DatabaseOperationTypeExtensions
    {
        public static ChangeTypes ToChangeTypes(this DatabaseOperationType cloudDBOperation)
        {
            if (cloudDBOperation == DatabaseOperationType.AddedOrModifiedRemoteDB)
            {
                return ChangeTypes.AddedOrModifiedRemoteDB;
            }

            if (cloudDBOperation == DatabaseOperationType.AddedRemoteDB)
            {
                return ChangeTypes.AddedRemoteDB;
            }

            if (cloudDBOperation == DatabaseOperationType.ModifiedRemoteDB)
            {
                return ChangeTypes.ModifiedRemoteDB;
            }

            // Any value not matched above falls through to DeletedRemoteDB, not only an explicit
            // delete.
            return ChangeTypes.DeletedRemoteDB;
        }

        /// <summary>
        /// Member operations map onto the same remote-database change kinds; for example
        /// AddedMember becomes AddedRemoteDB and ModifiedMember becomes ModifiedRemoteDB.
        /// </summary>
        public static ChangeTypes ToChangeTypes(this MemberSyncOperation cloudDBOperation)
        {
            if (cloudDBOperation == MemberSyncOperation.AddedOrModifiedMember)
            {
                return ChangeTypes.AddedOrModifiedRemoteDB;
            }

            if (cloudDBOperation == MemberSyncOperation.AddedMember)
            {
                return ChangeTypes.AddedRemoteDB;
            }

            if (cloudDBOperation == MemberSyncOperation.ModifiedMember)
            {
                return ChangeTypes.ModifiedRemoteDB;
            }

            return ChangeTypes.DeletedRemoteDB;
        }
    }
}

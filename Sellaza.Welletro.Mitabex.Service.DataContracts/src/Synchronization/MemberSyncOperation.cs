using System.Runtime.Serialization;

namespace Sellaza.Welletro.Mitabex.Service.DataContracts.Synchronization {
    /// <summary>
    /// Members travel by name; reordering changes only the integer values, and renaming breaks
    /// clients.
    /// </summary>
    [DataContract(Namespace = "Sellaza.Welletro.Mitabex")]
    public enum MemberSyncOperation {
        [EnumMember]
        IsAdded,
        [EnumMember]
        IsModified,
        [EnumMember]
        IsDeleted,
        /// <summary>
        /// This value is separate from IsAdded and IsModified, so receivers must handle it
        /// explicitly.
        /// </summary>
        [EnumMember]
        IsAddedModified,

        // The names NovaCloud (NAXBusinessLogic) uses for these operations; aliases, not part of the data contract. An upload of the
        // related tables sends each entry as added or modified.
        Add = IsAdded, AddedMember = IsAdded, Modify = IsModified, ModifiedMember = IsModified, Delete = IsDeleted, Deleted = IsDeleted,
        AddOrModify = IsAddedModified, AddedOrModifiedMember = IsAddedModified, Upsert = IsAddedModified, Upload = IsAddedModified,
    }
}

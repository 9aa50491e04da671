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
    }
}

using System;

namespace Sellaza.Welletro.Valnerel.EntityContracts.Entities
{
    public interface IEntity
    {
        Guid Id { get; set; }
        byte[] ConcurrencyTimestamp { get; set; }
    }

    /// <summary>
    /// Editable entities add audit fields; the user ids are bare Guids, not references.
    /// </summary>
    public interface IEditableEntity : IEntity
    {
        DateTime CreatedAt { get; set; }
        Guid CreatedByUserId { get; set; }
        DateTime ModifiedAt { get; set; }
        Guid ModifiedByUserId { get; set; }
        bool IsArchived { get; set; }
        bool IsDeleted { get; set; }
    }
}

using System;

namespace Sellaza.Welletro.Common.Database.Entities
{
    /// <summary>
    /// An entity that records who created and last changed it and when, and that can be archived or
    /// marked as deleted. The context fills the stamps when it saves.
    /// </summary>
    public abstract class EditableEntity : Entity
    {
        public DateTime CreatedAt { get; set; }
        public Guid CreatedByUserId { get; set; }
        public DateTime ModifiedAt { get; set; }
        public Guid ModifiedByUserId { get; set; }
        public bool IsArchived { get; set; }
        public bool IsDeleted { get; set; }
    }
}

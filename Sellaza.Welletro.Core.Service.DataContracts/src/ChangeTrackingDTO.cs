using System;
using System.Runtime.Serialization;
using Sellaza.Welletro.Common.DataContracts;

namespace Sellaza.Welletro.Core.Service.DataContracts
{
    #region Using Directives

    #endregion

    /// <summary>
    ///   The class to wrapp an item in order to make it trackable on the client side.
    /// </summary>
    /// <remarks>
    ///   In order to inform the client about a change on an item that can be queried or received at any time,
    ///   even when the client pulled it before.
    /// </remarks>
    [DataContract]
    [KnownType(typeof(UserDTO))]
    [KnownType(typeof(SecurityProfileDTO))]
    [KnownType(typeof(AccountArrangementDTO))]
    public class ChangeTrackingDTO<T> : DataContractBase
        where T : class
    {
        /// <summary>
        /// The context id
        /// </summary>
        private Guid contextId;

        /// <summary>
        /// The mode
        /// </summary>
        private string mode;

        /// <summary>
        /// The time of a change
        /// </summary>
        private DateTime timeStamp;

        /// <summary>
        /// The item
        /// </summary>
        private T item;

        /// <summary>
        /// Gets or sets the context id.
        /// </summary>
        /// <value>The context id.</value>
        [DataMember(IsRequired = false)]
        public Guid ContextId
        {
            get => contextId;
            set
            {
                if (contextId != value)
                {
                    contextId = value;

                    NotifyPropertyChanged(nameof(ContextId));
                }
            }
        }

        /// <summary>
        /// Gets or sets the mode.
        /// </summary>
        /// <value>The mode.</value>
        [DataMember(IsRequired = false)]
        public string Mode
        {
            get => mode;

            set
            {
                // String comparison is ordinal and case-sensitive, so a change in case alone
                // raises a notification.
                if (mode != value)
                {
                    mode = value;

                    NotifyPropertyChanged(nameof(Mode));
                }
            }
        }

        /// <summary>
        /// Gets or sets the time stamp.
        /// </summary>
        /// <value>The time stamp.</value>
        [DataMember(IsRequired = false)]
        public DateTime TimeStamp
        {
            get => timeStamp;
            set
            {
                // The comparison uses ticks only. Two timestamps with the same ticks but a
                // different DateTimeKind count as equal.
                if (timeStamp != value)
                {
                    timeStamp = value;

                    NotifyPropertyChanged(nameof(TimeStamp));
                }
            }
        }

        /// <summary>
        /// Gets or sets the item.
        /// </summary>
        /// <value>The item.</value>
        [DataMember(IsRequired = false)]
        public T Item
        {
            get => item;

            set
            {
                if (item != value)
                {
                    item = value;

                    NotifyPropertyChanged(nameof(Item));
                }
            }
        }

        /// <summary>
        /// This is the only constructor, and it takes a parameter, so code that needs a
        /// parameterless constructor cannot create this type.
        /// </summary>
        public ChangeTrackingDTO(T newItem)
        {
            // Assigning the field bypasses the setter, so no notification is raised during
            // construction.
            item = newItem;
        }
    }
}

using System;
using System.Runtime.Serialization;
using Sellaza.Welletro.Common.DataContracts;

namespace Sellaza.Welletro.Core.Service.DataContracts
{
    #region Using Directives

    #endregion Using Directives

    /// <summary>
    ///   Represents the data contract for an item to be imported in bulk.
    /// </summary>
    /// <typeparam name="TPayload"> The type of the payload. </typeparam>
    [DataContract]
    [KnownType(typeof(MovementDTO))]
    public class BulkItemDTO<TPayload> : DataContractBase
        where TPayload : class
    {
        /// <summary>
        ///   The operation
        /// </summary>
        private Operations operation;

        /// <summary>
        ///   The item
        /// </summary>
        private TPayload item;

        /// <summary>
        /// Id defaults to Guid.Empty until it is set.
        /// </summary>
        private Guid id;

        /// <summary>
        ///   Gets or sets the operation.
        /// </summary>
        /// <value> The operation. </value>
        [DataMember(IsRequired = false)]
        public Operations Operation
        {
            get => operation;

            set
            {
                if (operation != value)
                {
                    operation = value;

                    NotifyPropertyChanged(nameof(Operation));
                }
            }
        }

        /// <summary>
        ///   Gets or sets the item.
        /// </summary>
        /// <value> The item. </value>
        [DataMember(IsRequired = false)]
        public TPayload Item
        {
            get => item;

            set
            {
                // The payload is compared by reference, so replacing it with an equal but
                // different instance still notifies.
                if (item != value)
                {
                    item = value;

                    NotifyPropertyChanged(nameof(Item));
                }
            }
        }

        [DataMember(IsRequired = false)]
        public Guid Id
        {
            get => id;

            set
            {
                if (id != value)
                {
                    id = value;

                    NotifyPropertyChanged(nameof(Id));
                }
            }
        }

        /// <summary>
        ///   Initializes a new instance of the <see cref="BulkItemDTO{TPayload}" /> class.
        /// </summary>
        public BulkItemDTO()
        {
        }

        /// <summary>
        ///   Initializes a new instance of the <see cref="BulkItemDTO{TPayload}" /> class.
        /// </summary>
        /// <param name="newItem"> The newItem. </param>
        public BulkItemDTO(TPayload newItem)
        {
            // The field is assigned directly, so construction raises no change notification.
            item = newItem;
        }
    }
}

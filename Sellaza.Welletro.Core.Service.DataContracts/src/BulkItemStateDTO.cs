using System;
using System.Runtime.Serialization;
using Sellaza.Welletro.Common.DataContracts;

namespace Sellaza.Welletro.Core.Service.DataContracts
{
    #region Using Direcrtives

    #endregion Using Direcrtives

    /// <summary>
    ///   Represents a business object that can be sent out to the client as BulkItemState.
    /// </summary>
    /// <typeparam name="TState"> Generic view state type. </typeparam>
    [DataContract]
    public class BulkItemStateDTO<TState> : DataContractBase
        where TState : Enum
    {
        /// <summary>
        ///   The operation
        /// </summary>
        private Operations operation;

        /// <summary>
        ///   The operationState
        /// </summary>
        private TState operationState;

        /// <summary>
        ///   The itemId
        /// </summary>
        private Guid itemId;

        /// <summary>
        ///   The novaid
        /// </summary>
        private Guid novaId;

        /// <summary>
        ///   The message
        /// </summary>
        private string message;

        /// <summary>
        ///   Gets or sets the operation.
        /// </summary>
        /// <value> The operation. </value>
        [DataMember(IsRequired = true)]
        public Operations Operation
        {
            get => operation;

            set
            {
                if (operation != value)
                {
                    operation = value;

                    // nameof keeps the notification name in step with the property if it is
                    // renamed.
                    NotifyPropertyChanged(nameof(Operation));
                }
            }
        }

        /// <summary>
        ///   Gets or sets the operation state.
        /// </summary>
        /// <value> The operationState. </value>
        [DataMember(IsRequired = false)]
        public TState OperationState
        {
            get => operationState;

            set
            {
                // Any value that differs from the current one is stored, including a subset of
                // the current flags or the zero value.
                // Example: current Read|Write, new Read, changes to Read.
                if (!Equals(operationState, value))
                {
                    operationState = value;

                    NotifyPropertyChanged(nameof(OperationState));
                }
            }
        }

        /// <summary>
        ///   Gets or sets the item identifier.
        /// </summary>
        /// <value> The item identifier. </value>
        [DataMember(IsRequired = true)]
        public Guid ItemId
        {
            get => itemId;

            set
            {
                // ItemId is marked required, so a message without it fails to deserialize.
                if (itemId != value)
                {
                    itemId = value;

                    NotifyPropertyChanged("ItemId");
                }
            }
        }

        /// <summary>
        /// Gets or sets the NovaId.
        /// </summary>
        /// <value>NovaId.</value>
        [DataMember(IsRequired = true)]
        public Guid NovaId
        {
            get => novaId;

            set
            {
                if (novaId != value)
                {
                    novaId = value;

                    NotifyPropertyChanged("NovaId");
                }
            }
        }

        /// <summary>
        /// Gets or sets the message.
        /// </summary>
        /// <value>The message.</value>
        [DataMember(IsRequired = true)]
        public string Message
        {
            get => message;

            set
            {
                // Message is required on the wire, but a null value is still accepted here.
                if (message != value)
                {
                    message = value;

                    NotifyPropertyChanged("Message");
                }
            }
        }
    }
}

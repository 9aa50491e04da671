using System.Runtime.Serialization;
using System;

namespace Sellaza.Welletro.Core.Service.DataContracts
{
    /// <summary>
    /// Contains the properties to describe an order.
    /// </summary>
    [DataContract]
    public class OrderDTO : InstructionDTO
    {
        #region Private fields

        private OrderLifecycleStates lifecycleState;

        #endregion

        #region Public properties

        /// <summary>
        /// Gets or sets a value indicating the lifecycle state of the entity.
        /// </summary>
        [DataMember(IsRequired = true)]
        public OrderLifecycleStates LifecycleState
        {
            get
            {
                return this.lifecycleState;
            }
            set
            {
                if (this.lifecycleState != value)
                {
                    this.lifecycleState = value;
                    NotifyPropertyChanged("LifecycleState");
                }
            }
        }
        #endregion

        #region Public methods

        /// <summary>
        /// Initializes the properties to its default values.
        /// </summary>
        public override void Clear()
        {
            // The base Clear runs first, then LifecycleState is set to InProgress, not to the enum
            // default. Reversing the order would let a base reset that touches this member win.
            base.Clear();
            LifecycleState = OrderLifecycleStates.InProgress;
        }

        /// <summary>
        /// Copies the properties from another instance.
        /// </summary>
        /// <param name="otherOrderDTO">The other instance.</param>
        /// <returns>The updated instance.</returns>
        public virtual OrderDTO CopyFrom(OrderDTO otherOrderDTO)
        {
            // Calls the InstructionDTO overload, so base members are copied before the lifecycle
            // state. A null argument fails in that call.
            base.CopyFrom(otherOrderDTO);
            LifecycleState = otherOrderDTO.LifecycleState;
            return this;
        }

        /// <summary>
        /// Compares an instance with another instance to find out whether they are equal.
        /// </summary>
        /// <param name="obj">The other instance.</param>
        /// <returns>Boolean that indicates if both instances are equal.</returns>
        public override bool Equals(object obj)
        {
            if (ReferenceEquals(this, obj)) return true;
            var other = obj as OrderDTO;
            if (other == null) return false;
            // base.Equals receives obj, not other, so the base type does its own type check on the
            // same object.
            if (!base.Equals(obj)) return false;
            if (!Equals(LifecycleState, other.LifecycleState)) return false;
            return true;
        }

        /// <summary>
        /// The hash code is a properties hash combination.
        /// </summary>
        /// <returns>Hashcode for use e.g. in a dictionary.</returns>
        public override int GetHashCode()
        {
            int hash = base.GetHashCode();
            // One more 397/XOR step is folded onto the base hash. For example, a base hash of 2
            // and a state hash of 1 give 794 ^ 1 = 795.
            hash = hash * 397 ^ LifecycleState.GetHashCode();
            return hash;
        }

        #endregion
    }
}

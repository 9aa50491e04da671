using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Runtime.Serialization;

namespace Sellaza.Welletro.Common.DataContracts
{
    /// <summary>
    /// Base of the service data contracts: change notification for bindings, copy, clear and
    /// visitor double dispatch.
    /// </summary>
    [DataContract]
    public abstract class DataContractBase : INotifyPropertyChanged
    {
        /// <summary>
        /// Raised by the property setters when a value changes.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Raises PropertyChanged for the named property (by default the calling property).
        /// </summary>
        protected void NotifyPropertyChanged([CallerMemberName] string propertyName = null)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        /// <summary>
        /// Creates a new object with the same values; the copy has no change listeners.
        /// </summary>
        public virtual object Copy()
        {
            var copy = (DataContractBase)MemberwiseClone();
            copy.PropertyChanged = null;
            return copy;
        }

        /// <summary>
        /// Resets the values to their defaults.
        /// </summary>
        public virtual void Clear()
        {
        }

        /// <summary>
        /// Double dispatch to a visitor; contracts that can be visited override it.
        /// </summary>
        public virtual void Accept(IDataContractBaseVisitor visitor, object[] args = null)
        {
        }
    }
}

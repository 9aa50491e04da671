using System;
using System.Runtime.Serialization;

namespace Sellaza.Welletro.Common.DataContracts
{
    /// <summary>
    /// Data contract identified by a Guid.
    /// </summary>
    [DataContract]
    public abstract class IdDTO : DataContractBase
    {
        /// <summary>
        /// The Id setter raises the change notification only when the value really changes, so
        /// assigning the same Guid again notifies nothing.
        /// </summary>
        private Guid id;

        [DataMember]
        public Guid Id
        {
            get { return this.id; }
            set
            {
                if (this.id != value)
                {
                    this.id = value;
                    this.NotifyPropertyChanged("Id");
                }
            }
        }

        public override void Clear()
        {
            base.Clear();
            this.Id = Guid.Empty;
        }
    }
}

using System.Runtime.Serialization;
using Sellaza.Welletro.Common.DataContracts;

namespace Sellaza.Welletro.Core.Service.DataContracts
{
    #region Using Statements

    #endregion Using Statements

    /// <summary>
    ///   Data Contracts for change tracking statistics.
    /// </summary>
    [DataContract]
    public class ChangeStatisticsDTO : DataContractBase
    {
        /// <summary>
        /// The change count
        /// </summary>
        private int changeCount;

        /// <summary>
        /// The item count
        /// </summary>
        private int itemCount;

        /// <summary>
        /// Gets or sets the change count.
        /// </summary>
        /// <value>The change count.</value>
        [DataMember(IsRequired = false)]
        public int ChangeCount
        {
            get => changeCount;
            set
            {
                // No range is enforced. Negative counts are stored and notified like any other
                // value.
                if (changeCount != value)
                {
                    changeCount = value;
                    NotifyPropertyChanged(nameof(ChangeCount));
                }
            }
        }

        /// <summary>
        /// Gets or sets the item count.
        /// </summary>
        /// <value>The item count.</value>
        [DataMember(IsRequired = false)]
        public int ItemCount
        {
            get => itemCount;
            set
            {
                // Notification fires only when the value differs, so setting the same count
                // repeatedly stays silent.
                if (itemCount != value)
                {
                    itemCount = value;
                    NotifyPropertyChanged(nameof(ItemCount));
                }
            }
        }
    }
}

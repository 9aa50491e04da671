using System;
using System.Runtime.Serialization;
using Sellaza.Welletro.Common.DataContracts;
using Sellaza.Welletro.DotNetExtensions;
using Sellaza.Welletro.DotNetExtensions.Interfaces;

namespace Sellaza.Welletro.Core.Service.DataContracts
{
    #region Using Statements

    #endregion Using Statements

    /// <summary>
    ///   Represents information about whether some other object has been approved or not.
    /// </summary>
    [DataContract]
    public class ApprovalDTO : DataContractBase, ICloneable, ICopyable, IClearable
    {
        /// <summary>
        ///   The is approved flag
        /// </summary>
        private bool isApproved;

        /// <summary>
        ///   The user id
        /// </summary>
        private Guid userId;

        /// <summary>
        ///   The user name
        /// </summary>
        private string userName;

        /// <summary>
        ///   The picture
        /// </summary>
        private byte[] picture;

        /// <summary>
        ///   The date
        /// </summary>
        private DateTime date;

        /// <summary>
        ///   Initializes a new instance of the <see cref="ApprovalDTO" /> class.
        /// </summary>
        public ApprovalDTO()
        {
        }

        /// <summary>
        ///   Initializes a new instance of the <see cref="ApprovalDTO" /> class.
        /// </summary>
        /// <param name="isApproved"> if set to <c>true</c> [is approved]. </param>
        /// <param name="userId"> The user id. </param>
        /// <param name="userName"> Name of the user. </param>
        /// <param name="picture"> The picture. </param>
        /// <param name="date"> The date. </param>
        public ApprovalDTO(bool isApproved, Guid userId, string userName, byte[] picture, DateTime date)
        {
            // Properties are set instead of fields, so constructing an instance raises change
            // notifications for every non-default value.
            IsApproved = isApproved;
            UserId = userId;
            UserName = userName;
            Picture = picture;
            Date = date;
        }

        /// <summary>
        ///   Gets or sets a value indicating whether this instance is approved.
        /// </summary>
        /// <value>
        ///   <c>true</c> if this instance is approved; otherwise, <c>false</c> .
        /// </value>
        [DataMember]
        public bool IsApproved
        {
            get => isApproved;

            set
            {
                if (isApproved != value)
                {
                    isApproved = value;

                    NotifyPropertyChanged("IsApproved");
                }
            }
        }

        /// <summary>
        ///   Gets or sets the user id.
        /// </summary>
        /// <value> The user id. </value>
        [DataMember]
        public Guid UserId
        {
            get => userId;

            set
            {
                if (userId != value)
                {
                    userId = value;

                    NotifyPropertyChanged("UserId");
                }
            }
        }

        /// <summary>
        ///   Gets or sets the name of the user.
        /// </summary>
        /// <value> The name of the user. </value>
        [DataMember]
        public string UserName
        {
            get => userName;

            set
            {
                if (userName != value)
                {
                    userName = value;

                    NotifyPropertyChanged("UserName");
                }
            }
        }

        /// <summary>
        ///   Gets or sets the picture.
        /// </summary>
        /// <value> The picture. </value>
        [DataMember]
        public byte[] Picture
        {
            get => picture;

            set
            {
                if (picture != value)
                {
                    picture = value;

                    NotifyPropertyChanged("Picture");
                }
            }
        }

        /// <summary>
        ///   Gets or sets the date.
        /// </summary>
        /// <value> The date. </value>
        [DataMember]
        public DateTime Date
        {
            get => date;

            set
            {
                if (date != value)
                {
                    date = value;

                    NotifyPropertyChanged("Date");
                }
            }
        }

        #region ISerializable serialization/deserialization
        /// <summary>
        /// Called when [serializing]. Serializes <see cref="date"/>
        /// </summary>
        /// <param name="context">The context.</param>
        [OnSerializing]
        public void OnSerializing(StreamingContext context)
        {
            // A MinValue or MaxValue date is re-tagged as Utc before it is written.
            // OnDeserializing turns the tagged sentinel back into the plain constant, so the round
            // trip keeps the sentinel.
            if (date == DateTime.MinValue)
                date = new DateTime(DateTime.MinValue.Ticks, DateTimeKind.Utc);
            else if (date == DateTime.MaxValue)
                date = new DateTime(DateTime.MaxValue.Ticks, DateTimeKind.Utc);
        }

        /// <summary>
        /// Called when [deserializing]. Deserializes <see cref="date" />
        /// </summary>
        /// <param name="context">The context.</param>
        [OnDeserialized]
        public void OnDeserializing(StreamingContext context)
        {
            // This reverses OnSerializing. A Utc-kind MinValue or MaxValue becomes the
            // Unspecified constant again, so comparisons with DateTime.MinValue or
            // DateTime.MaxValue still succeed after a round trip.
            if (date == new DateTime(DateTime.MinValue.Ticks, DateTimeKind.Local))
                date = DateTime.MinValue;
            else if (date == new DateTime(DateTime.MaxValue.Ticks, DateTimeKind.Local))
                date = DateTime.MaxValue;
        }
        #endregion ISerializable serialization/deserialization

        #region IEquatable

        /// <summary>
        ///   Determines whether the specified <see cref="object" /> is equal to this instance.
        /// </summary>
        /// <param name="otherObj"> The <see cref="object" /> to compare with this instance. </param>
        /// <returns> <c>true</c> if the specified <see cref="object" /> is equal to this instance; otherwise, <c>false</c> . </returns>
        public override bool Equals(object otherObj)
        {
            var otherApprovalDTO = otherObj as ApprovalDTO;

            if (otherApprovalDTO == null)
            {
                return false;
            }

            // UserName and Picture are left out of equality, so two approvals by the same user at
            // the same time compare equal even if the name or picture differs.
            return otherApprovalDTO.IsApproved.Equals(IsApproved) &&
                    otherApprovalDTO.UserId == UserId &&
                    otherApprovalDTO.Date == Date;
        }

        /// <summary>
        ///   Returns a hash code for this instance.
        /// </summary>
        /// <returns> A hash code for this instance, suitable for use in hashing algorithms and data structures like a hash table. </returns>
        public override int GetHashCode()
        {
            // The hash combines the same three members as Equals, which keeps the two consistent.
            // Mutating them while the object sits in a hash set breaks lookup.
            return IsApproved.GetHashCode() ^ UserId.GetHashCode() ^ Date.GetHashCode();
        }

        #endregion IEquatable

        /// <summary>
        ///   Returns a <see cref="string" /> that represents this instance.
        /// </summary>
        /// <returns> A <see cref="string" /> that represents this instance. </returns>
        public override string ToString()
        {
            // return a default value.
            if (Guids.IsNullOrEmpty(UserId))
            {
                // An empty UserId means no decision has been recorded, so the pending text is
                // returned whatever IsApproved holds.
                return "Ausstehend";
            }

            // The date uses the current culture's format, so the text differs between machines.
            return IsApproved
                ? Strings.Join(", ", "Erfolgt am " + Date.ToString(), UserName)
                : Strings.Join(", ", "Abgelehnt am " + Date.ToString(), UserName);
        }

        #region Clone/Clear/Copy

        /// <summary>
        ///   Creates a new object that is a copy of the current instance.
        /// </summary>
        /// <returns> A new object that is a copy of this instance. </returns>
        public object Clone()
        {
            return Copy();
        }

        /// <summary>
        ///   Creates a new object with the same values as the current instance.
        /// </summary>
        /// <returns> A new object with the same values as the current instance. </returns>
        public override object Copy()
        {
            // The picture array is shared with the copy rather than duplicated, so a change to its
            // bytes shows in both objects.
            return new ApprovalDTO(IsApproved, UserId, UserName, Picture, Date);
        }

        /// <summary>
        ///   Clears this instance.
        /// </summary>
        public virtual void Clear()
        {
            // Each assignment goes through its setter, so Clear raises one notification for every
            // member whose value actually changes.
            IsApproved = false;
            UserId = Guid.Empty;
            UserName = string.Empty;
            Picture = null;
            Date = default(DateTime);
        }

        #endregion Clone/Clear/Copy
    }
}

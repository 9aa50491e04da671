/*
 * Holds a serializable, change-notifying record of who did something and when: a user id, a user
 * name, picture bytes and a date. Each setter raises NotifyPropertyChanged only when the value
 * differs. The serialization hooks give the date's extreme values a UTC kind on the way out and
 * restore the plain extremes on the way in. Copy, Clone and Clear build or reset instances through
 * the same setters.
 */
using System;
using System.Runtime.Serialization;
using Sellaza.Welletro.Common.DataContracts;
using Sellaza.Welletro.DotNetExtensions;
using Sellaza.Welletro.DotNetExtensions.Interfaces;

namespace Sellaza.Welletro.Core.Service.DataContracts
{
#pragma warning disable 1591,1572,1573,1587

    // ----------------------------------------------------------------------
    // History POCO base class
    // ----------------------------------------------------------------------
    [DataContract]
    public class HistoryDTO : DataContractBase, ICloneable, ICopyable, IClearable
    {
        private Guid userId;
        private String userName;
        private byte[] picture;
        private DateTime date;

        [DataMember]
        public Guid UserId
        {
            get { return userId; }
            set
            {
                if (userId != value)
                {
                    {
                        userId = value; 
                        NotifyPropertyChanged("UserId");
                    }
                }
            }
        }

        [DataMember]
        public String UserName
        {
            get { return userName; }
            set
            {
                if (userName != value)
                {
                    {
                        userName = value; 
                        NotifyPropertyChanged("UserName");
                    }
                }
            }
        }

        [DataMember]
        public byte[] Picture
        {
            get { return picture; }
            set
            {
                // Arrays are compared by reference here. Assigning a different array with the same
                // bytes still notifies, while changing bytes inside the current array does not.
                if (picture != value)
                {
                    {
                        picture = value; 
                        NotifyPropertyChanged("Picture");
                    }
                }
            }
        }

        [DataMember]
        public DateTime Date
        {
            get { return date; }
            set
            {
                // DateTime != compares ticks and ignores Kind, so setting a UTC MinValue over an
                // unspecified one raises no notification.
                if (date != value)
                {
                    {
                        date = value; 
                        NotifyPropertyChanged("Date");
                    }
                }
            }
        }

        [OnSerializing]
        public void OnSerializing(StreamingContext context)
        {
            // Writes the field directly, so no change notification fires, and the UTC kind stays
            // on this instance after it is serialized. Equality is unaffected, because DateTime
            // comparison ignores Kind.
            if (this.date == DateTime.MinValue)
            {
                this.date = new DateTime(DateTime.MinValue.Ticks, DateTimeKind.Utc);
            }
            else if (this.date == DateTime.MaxValue)
            {
                this.date = new DateTime(DateTime.MaxValue.Ticks, DateTimeKind.Utc);
            }
        }
        /// <summary>
        /// Marked OnDeserialized, so it runs after the members have been read, despite its name.
        /// Because the comparison ignores Kind, any MinValue or MaxValue read back is reset to the
        /// Unspecified-kind constant.
        /// </summary>
        [OnDeserializedAttribute]
        public void OnDeserializing(StreamingContext context)
        {
            if (this.date == new DateTime(DateTime.MinValue.Ticks, DateTimeKind.Utc))
            {
                this.date = DateTime.MinValue;
            }
            else if (this.date == new DateTime(DateTime.MaxValue.Ticks, DateTimeKind.Utc))
            {
                this.date = DateTime.MaxValue;
            }
        }

                #region CTors

        public HistoryDTO()
        {
        }

        public HistoryDTO(Guid userId, String userName, byte[] picture, DateTime date)
        {
            this.UserId = userId;
            this.UserName = userName;
            this.Picture = picture;
            this.Date = date;
        }

        #endregion CTors

        #region ICloneable members

        public object Clone()
        {
            return Copy();
        }

        #endregion ICloneable members

        #region ICopyable members

        public override object Copy()
        {
            // Passes the same Picture array, so the copy and the original share one byte array.
            return new HistoryDTO(UserId, UserName, Picture, Date);
        }

        #endregion ICopyable members

        #region IClearable members

        public virtual void Clear()
        {
            UserId = Guid.Empty;
            // UserName becomes string.Empty rather than null, while Picture becomes null and Date
            // becomes default(DateTime), which equals DateTime.MinValue.
            UserName = string.Empty;
            Picture = null;
            Date = default(DateTime);
        }

        #endregion IClearable members

    }
}

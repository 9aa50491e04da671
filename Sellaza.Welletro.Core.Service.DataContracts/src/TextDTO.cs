/*
 * Carries a text record as an Id with archive and delete flags, in a data contract whose setters
 * raise NotifyPropertyChanged only on a real change. Clear, CopyFrom and Equals work on those
 * three values. GetHashCode starts from the base hash and then folds in the same three.
 */
namespace Sellaza.Welletro.Core.Service.DataContracts
{
    using Common.DataContracts;
    using System;
    using System.Runtime.Serialization;

    [DataContract]
    public class TextDTO : IdDTO
    {
        private bool isArchived;
        private bool isDeleted;

        [DataMember(IsRequired = false)]
        public bool IsArchived
        {
            get
            {
                return this.isArchived;
            }

            set
            {
                if (this.isArchived != value)
                {
                    this.isArchived = value;
                    this.NotifyPropertyChanged("IsArchived");
                }
            }
        }

        [DataMember(IsRequired = false)]
        public bool IsDeleted
        {
            get
            {
                return this.isDeleted;
            }

            set
            {
                if (this.isDeleted != value)
                {
                    this.isDeleted = value;
                    this.NotifyPropertyChanged("IsDeleted");
                }
            }
        }

        /// <summary>
        /// Goes through the setters, so a flag that is already false raises no notification.
        /// </summary>
        public virtual void Clear()
        {
            this.Id = Guid.Empty;
            this.IsArchived = false;
            this.IsDeleted = false;
        }

        /// <summary>
        /// A null argument throws NullReferenceException on the first read. The method returns this
        /// for chaining.
        /// </summary>
        public virtual TextDTO CopyFrom(TextDTO otherTextDTO)
        {
            this.Id = otherTextDTO.Id;
            this.IsArchived = otherTextDTO.IsArchived;
            this.IsDeleted = otherTextDTO.IsDeleted;

            return this;
        }

        public override bool Equals(object obj)
        {
            // The same reference short-circuits to true. Null or another type gives false through
            // the as-cast.
            if (object.ReferenceEquals(this, obj)) return true;

            TextDTO other = obj as TextDTO;
            if (other == null) return false;

            if (!object.Equals(this.Id, other.Id)) return false;
            if (!object.Equals(this.IsArchived, other.IsArchived)) return false;
            if (!object.Equals(this.IsDeleted, other.IsDeleted)) return false;
            
            return true;
        }

        public override int GetHashCode()
        {
            unchecked
            {
                // unchecked lets the multiply by 397 wrap. At each step a true flag adds 1 and a
                // false flag adds 0; for example, a running 3 meeting IsDeleted true becomes 1191
                // ^ 1 = 1190.
                int result = base.GetHashCode();
                result = (result * 397) ^ this.Id.GetHashCode();
                result = (result * 397) ^ this.IsArchived.GetHashCode();
                result = (result * 397) ^ this.IsDeleted.GetHashCode();


                return result;
            }
        }
    }
}

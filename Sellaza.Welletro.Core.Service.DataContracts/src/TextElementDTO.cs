/*
 * Carries one element of a text as a data contract with change-notifying setters: a sequence
 * number, its content and the TextId it belongs to, plus archive and delete flags. SequenceNr is
 * the only member declared here that is required, so incoming data without it fails to
 * deserialize. Clear and CopyFrom go through the setters, so each real change raises
 * NotifyPropertyChanged. Equals and GetHashCode cover the same six values.
 */
namespace Sellaza.Welletro.Core.Service.DataContracts
{
    using Common.DataContracts;
    using System;
    using System.Runtime.Serialization;

    [DataContract]
    public class TextElementDTO : IdDTO
    {
        private bool isArchived;
        private bool isDeleted;
        /// <summary>
        /// No range check, so negative and duplicate numbers are accepted as they are set.
        /// </summary>
        private int sequenceNr;
        private string content;
        private Guid text; // text containing the textelement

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
        /// IsRequired = true makes deserialization fail when the member is absent. A value of 0 is
        /// still accepted.
        /// </summary>
        [DataMember(IsRequired = true)]
        public int SequenceNr
        {
            get
            {
                return this.sequenceNr;
            }
            set
            {
                if (this.sequenceNr != value)
                {
                    sequenceNr = value;
                    NotifyPropertyChanged("SequenceNr");
                }
            }
        }


        [DataMember(IsRequired = false)]
        public string Content
        {
            get
            {
                return this.content;
            }
            set
            {
                // String != compares content, so an equal string raises no notification; null and
                // an empty string still count as different values.
                if (content != value)
                {
                    content = value;
                    NotifyPropertyChanged("Content");
                }
            }
        }

        [DataMember(IsRequired = false)]
        public Guid TextId
        {
            get
            {
                return this.text;
            }
            set
            {
                if (text != value)
                {
                    text = value;
                    NotifyPropertyChanged("TextId");
                }
            }
        }


        /// <summary>
        /// Content becomes an empty string rather than null, so a cleared element does not Equal
        /// one whose Content is still null.
        /// </summary>
        public virtual void Clear()
        {
            this.Id = Guid.Empty;
            this.IsArchived = false;
            this.IsDeleted = false;
            this.SequenceNr = 0;
            this.Content = "";
            this.TextId = Guid.Empty;
        }

        /// <summary>
        /// Copies the values that Clear resets. A null argument throws NullReferenceException, and
        /// the method returns this for chaining.
        /// </summary>
        public virtual TextElementDTO CopyFrom(TextElementDTO otherTextElementDTO)
        {
            this.Id = otherTextElementDTO.Id;
            this.IsArchived = otherTextElementDTO.IsArchived;
            this.IsDeleted = otherTextElementDTO.IsDeleted;
            this.SequenceNr = otherTextElementDTO.SequenceNr;
            this.Content = otherTextElementDTO.Content;
            this.TextId = otherTextElementDTO.TextId;
            return this;
        }

        public override bool Equals(object obj)
        {
            if (object.ReferenceEquals(this, obj)) return true;

            TextElementDTO other = obj as TextElementDTO;
            if (other == null) return false;

            if (!object.Equals(this.Id, other.Id)) return false;
            if (!object.Equals(this.IsArchived, other.IsArchived)) return false;
            if (!object.Equals(this.IsDeleted, other.IsDeleted)) return false;
            // object.Equals boxes the int and Guid values and compares them by value, not by
            // reference.
            if (!object.Equals(this.SequenceNr, other.SequenceNr)) return false;
            if (!object.Equals(this.Content, other.Content)) return false;
            if (!object.Equals(this.TextId, other.TextId)) return false;
            
            return true;
        }

        public override int GetHashCode()
        {
            unchecked
            {
                // unchecked lets the multiply by 397 wrap instead of throwing on overflow.
                int result = base.GetHashCode();

                result = (result * 397) ^ this.Id.GetHashCode();
                result = (result * 397) ^ this.IsArchived.GetHashCode();
                result = (result * 397) ^ this.IsDeleted.GetHashCode();
                // An int hashes to its own value; for example, a running value of 1 meeting
                // SequenceNr 5 gives 397 ^ 5 = 392.
                result = (result * 397) ^ this.SequenceNr.GetHashCode();
                // A null Content adds 0.
                result = (result * 397) ^ (this.Content != null ? this.Content.GetHashCode() : 0);
                result = (result * 397) ^ this.TextId.GetHashCode();

                return result;
            }
        }
    }
}

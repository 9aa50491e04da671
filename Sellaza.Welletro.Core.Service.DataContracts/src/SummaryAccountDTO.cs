/*
 * Extends AccountDTO with a MandatorId and runs the base version of each operation first. Clear
 * and CopyFrom handle MandatorId after the base call, and Equals and GetHashCode combine the base
 * result with MandatorId.
 */
using System;
using System.Runtime.Serialization;

namespace Sellaza.Welletro.Core.Service.DataContracts {
    [DataContract]
    public class SummaryAccountDTO : AccountDTO {
        private Guid mandatorId;

        #region Properties
        [DataMember(IsRequired = false)]
        public Guid MandatorId {
            get {
                return this.mandatorId;
            }

            set {
                if (this.mandatorId != value) {
                    this.mandatorId = value;
                    this.NotifyPropertyChanged("MandatorId");
                }
            }
        }
        #endregion Properties

        #region Operation(s)
        /// <summary>
        /// Runs the base reset, then resets MandatorId to Guid.Empty.
        /// </summary>
        public override void Clear() {
            base.Clear();
            this.MandatorId = Guid.Empty;
        }

        /// <summary>
        /// Passes the argument to AccountDTO's CopyFrom for the inherited fields and then copies
        /// MandatorId. The base return value is ignored and this is returned.
        /// </summary>
        public virtual SummaryAccountDTO CopyFrom(SummaryAccountDTO otherSummaryAccountDTO) {
            base.CopyFrom(otherSummaryAccountDTO);
            this.MandatorId = otherSummaryAccountDTO.MandatorId;

            return this;
        }
        #endregion Operation(s)

        public override bool Equals(object obj) {
            if (object.ReferenceEquals(this, obj)) return true;

            SummaryAccountDTO other = obj as SummaryAccountDTO;
            if (other == null) return false;

            // Runs only after the type check, so here the base comparison sees only
            // SummaryAccountDTO arguments. MandatorId must also match.
            if (!base.Equals(obj)) return false;
            if (!object.Equals(this.MandatorId, other.MandatorId)) return false;

            return true;
        }

        public override int GetHashCode() {
            unchecked {
                // The base hash is multiplied by 397 and XORed with MandatorId's hash; unchecked
                // lets overflow wrap.
                int result = base.GetHashCode();
                result = (result * 397) ^ this.MandatorId.GetHashCode();

                return result;
            }
        }
    }
}

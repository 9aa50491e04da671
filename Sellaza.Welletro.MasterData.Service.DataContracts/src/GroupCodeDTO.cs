/*
 * Extends CodeDTO with a required group Guid. Each override calls the CodeDTO version first and
 * then handles GroupId, so base members are cleared, copied, compared and hashed before it.
 */
using System;
using System.Runtime.Serialization;
namespace Sellaza.Welletro.MasterData.Service.DataContracts
{
    [DataContract]
    public class GroupCodeDTO : CodeDTO
    {
        #region Local members for properties
        private Guid group;
        #endregion
        #region Properties
        [DataMember(IsRequired = true)]
        public Guid GroupId
        {
            get { return group; }
            set
            {
                if (group != value)
                {
                    group = value;
                    NotifyPropertyChanged("GroupId");
                }
            }
        }
        #endregion
        /// <summary>
        /// Runs base.Clear before resetting GroupId, so base members reset first and the
        /// notification for GroupId comes last.
        /// </summary>
        public override void Clear()
        {
            base.Clear();
            GroupId = Guid.Empty;
        }
        public virtual GroupCodeDTO CopyFrom(GroupCodeDTO otherGroupCodeDTO)
        {
            base.CopyFrom(otherGroupCodeDTO);
            GroupId = otherGroupCodeDTO.GroupId;
            return this;
        }
        public override bool Equals(object obj)
        {
            if (ReferenceEquals(this, obj)) return true;
            GroupCodeDTO other = obj as GroupCodeDTO;
            if (other == null) return false;
            // The CodeDTO comparison runs before GroupId, so a mismatch in any base member returns
            // false without reading GroupId.
            if (!base.Equals(obj)) return false;
            if (!Object.Equals(GroupId, other.GroupId)) return false;
            return true;
        }
        public override int GetHashCode()
        {
            int hashCode = base.GetHashCode();
            hashCode = (hashCode * 397) ^ GroupId.GetHashCode();
            return hashCode;
        }
    }
}

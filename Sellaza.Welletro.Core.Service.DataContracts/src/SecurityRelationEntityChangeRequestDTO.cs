/*
 * Links the Id from IdDTO to one EntityChangeRequestDTO, exposed as a data-contract member whose
 * setter notifies only when != reports a change. Clear, CopyFrom, Equals and GetHashCode all cover
 * only these two members.
 */
using System;
using System.Runtime.Serialization;
using Sellaza.Welletro.Common.DataContracts;

namespace Sellaza.Welletro.Core.Service.DataContracts
{
	[DataContract]
	public class SecurityRelationEntityChangeRequestDTO :
        IdDTO
	{
		private EntityChangeRequestDTO entityChangeRequest;

		[DataMember(IsRequired = false)]
		public EntityChangeRequestDTO EntityChangeRequest
		{
			get { return entityChangeRequest; }
			set
			{
				if (entityChangeRequest != value)
				{
					entityChangeRequest = value;
					NotifyPropertyChanged("EntityChangeRequest");
				}
			}
		}

		public virtual void Clear()
		{
			Id = Guid.Empty;
			// After Clear no request is attached, so code that reads EntityChangeRequest
			// afterwards must handle null.
			EntityChangeRequest = null;
		}

		public virtual SecurityRelationEntityChangeRequestDTO CopyFrom(SecurityRelationEntityChangeRequestDTO source)
		{
			Id = source.Id;
			// Assigns the reference itself, so after CopyFrom both DTOs point to the same
			// EntityChangeRequestDTO object, and a change to its members shows through both.
			EntityChangeRequest = source.EntityChangeRequest;
			return this;
		}

		public override bool Equals(object obj)
		{
			if (this == obj)
				return true;
			SecurityRelationEntityChangeRequestDTO otherSecurityRelationEntityChangeRequestDTO = obj as SecurityRelationEntityChangeRequestDTO;

			if (otherSecurityRelationEntityChangeRequestDTO == null)
				return false;
			if (!object.Equals(Id, otherSecurityRelationEntityChangeRequestDTO.Id))
				return false;
			if (!object.Equals(EntityChangeRequest, otherSecurityRelationEntityChangeRequestDTO.EntityChangeRequest))
				return false;
			return true;
		}

		public override int GetHashCode()
		{
			int result = base.GetHashCode();
			result = (result * 397) ^ Id.GetHashCode();
			result = (result * 397) ^ (EntityChangeRequest != null ? EntityChangeRequest.GetHashCode() : 0);
			return result;
		}
	}
}

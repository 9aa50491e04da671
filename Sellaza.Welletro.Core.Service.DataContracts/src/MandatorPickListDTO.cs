/*
 * A named pick-list entry that adds a description to NamedDTO, with a setter that notifies only on
 * change. Clear, CopyFrom and Equals handle Id, Name and Description directly instead of calling a
 * base version.
 */
using System;
using System.Runtime.Serialization;
using Sellaza.Welletro.Common.DataContracts;

namespace Sellaza.Welletro.Core.Service.DataContracts
{
	[DataContract]
	public class MandatorPickListDTO :
		NamedDTO
	{
		private string description;

		[DataMember(IsRequired = false)]
		public string Description
		{
			get { return description; }
			set
			{
				if (description != value)
				{
					description = value;
					NotifyPropertyChanged("Description");
				}
			}
		}

		public virtual void Clear()
		{
			Id = Guid.Empty;
			Name = "";
			Description = "";
		}

		public virtual MandatorPickListDTO CopyFrom(MandatorPickListDTO otherMandatorDTO)
		{
			// Copies Id and Name through their inherited setters and then Description, and returns
			// this so calls can be chained.
			Id = otherMandatorDTO.Id;
			Name = otherMandatorDTO.Name;
			Description = otherMandatorDTO.Description;
			return this;
		}

		public override bool Equals(object obj)
		{
			if (this == obj)
				return true;
			MandatorPickListDTO otherMandatorDTO = obj as MandatorPickListDTO;

			if (otherMandatorDTO == null)
				return false;
			if (!object.Equals(Id, otherMandatorDTO.Id))
				return false;
			if (!object.Equals(Name, otherMandatorDTO.Name))
				return false;
			if (!object.Equals(Description, otherMandatorDTO.Description))
				return false;
			return true;
		}

		public override int GetHashCode()
		{
			int result = base.GetHashCode();
			result = (result * 397) ^ Id.GetHashCode();
			// A null Name or Description adds 0 to the hash through ?. and ?? 0.
			result = (result * 397) ^ (Name?.GetHashCode() ?? 0);
			result = (result * 397) ^ (Description?.GetHashCode() ?? 0);
			return result;
		}
	}
}

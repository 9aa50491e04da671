/*
 * Holds a string Value paired with a string Tag, keyed by the Id it inherits from IdDTO. Each
 * setter raises NotifyPropertyChanged only when the value really changes, and Clear and CopyFrom
 * both write through those setters. Equals compares Id, Value and Tag one by one.
 */
using System;
using System.Runtime.Serialization;
using Sellaza.Welletro.Common.DataContracts;

namespace Sellaza.Welletro.Core.Service.DataContracts
{
	[DataContract]
	public class EDocumentInfoTagDTO :
		IdDTO
	{
		private string value;
		private string tag;

		[DataMember(IsRequired = false)]
		public string Value
		{
			get { return value; }
			set
			{
				// String != compares contents, so assigning an equal string raises no
				// notification, and null replacing null is no change either.
				if (this.value != value)
				{
					this.value = value;
					NotifyPropertyChanged("Value");
				}
			}
		}

		[DataMember(IsRequired = false)]
		public string Tag
		{
			get { return tag; }
			set
			{
				if (tag != value)
				{
					tag = value;
					NotifyPropertyChanged("Tag");
				}
			}
		}

		public virtual void Clear()
		{
			Id = Guid.Empty;
			Value = string.Empty;
			Tag = string.Empty;
		}

		public virtual EDocumentInfoTagDTO CopyFrom(EDocumentInfoTagDTO otherEDocumentInfoTagDTO)
		{
			Id = otherEDocumentInfoTagDTO.Id;
			Value = otherEDocumentInfoTagDTO.Value;
			Tag = otherEDocumentInfoTagDTO.Tag;
			return this;
		}

		public override bool Equals(object obj)
		{
			if (this == obj)
				return true;
			EDocumentInfoTagDTO otherEDocumentInfoTagDTO = obj as EDocumentInfoTagDTO;

			if (otherEDocumentInfoTagDTO == null)
				return false;
			if (!object.Equals(Id, otherEDocumentInfoTagDTO.Id))
				return false;
			if (!object.Equals(Value, otherEDocumentInfoTagDTO.Value))
				return false;
			if (!object.Equals(Tag, otherEDocumentInfoTagDTO.Tag))
				return false;
			return true;
		}

		public override int GetHashCode()
		{
			// Each step multiplies the running hash by 397 and XORs in the next member's hash, and
			// a null string adds 0. For example, a running value of 1 and a member hash of 5 give
			// 397 ^ 5 = 392.
			int result = base.GetHashCode();
			result = (result * 397) ^ Id.GetHashCode();
			result = (result * 397) ^ (Value != null ? Value.GetHashCode() : 0);
			result = (result * 397) ^ (Tag != null ? Tag.GetHashCode() : 0);
			return result;
		}
	}
}

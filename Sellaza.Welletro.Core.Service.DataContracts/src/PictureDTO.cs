namespace Sellaza.Welletro.Core.Service.DataContracts
{
	using System;
	using System.Runtime.Serialization;
	using Sellaza.Welletro.Common.DataContracts;

	/// <summary>
	/// A picture as a binary, attached to an entity.
	/// </summary>
	[DataContract]
	public class PictureDTO : IdDTO
	{
		#region Private State

		/// <summary>Private IsArchived flag</summary>
		private bool isArchived;
		/// <summary>Private IsDeleted flag</summary>
		private bool isDeleted;
		/// <summary>Private Data state</summary>
		private byte[] data;
		/// <summary>Private ObjectId state</summary>
		private Guid objectId;
		/// <summary>Private ObjectName state</summary>
		private string objectName;
		/// <summary>Private Tag state</summary>
		private string tag;

		#endregion

		/// <summary>
		/// Determines whether this Picture is archived.
		/// </summary>
		[DataMember(IsRequired = false)]
		public bool IsArchived
		{
			get
			{ return this.isArchived; }
			set
			{
				if (this.isArchived == value) return;
				this.isArchived = value;
				this.NotifyPropertyChanged("IsArchived");
			}
		}

		/// <summary>
		/// Sets a value indicating whether this picture is not deleted (<c>false</c>) or deleted(<c>true)</c>.
		/// </summary>
		[DataMember(IsRequired = false)]
		public bool IsDeleted
		{
			get
			{ return this.isDeleted; }
			set
			{
				if (this.isDeleted == value) return;
				this.isDeleted = value;
				this.NotifyPropertyChanged("IsDeleted");
			}
		}

		/// <summary>
		/// Gets or sets the data.
		/// </summary>
		[DataMember(IsRequired = false)]
		public byte[] Data
		{
			get
			{ return this.data; }
			set
			{
				if (this.data == value) return;
				this.data = value;
				this.NotifyPropertyChanged("Data");
			}
		}

		/// <summary>
		/// Gets or sets the id of the entity to which this picture is attached
		/// </summary>
		[DataMember(IsRequired = true)]
		public Guid ObjectId
		{
			get
			{ return this.objectId; }
			set
			{
				if (this.objectId == value) return;
				this.objectId = value;
				this.NotifyPropertyChanged("ObjectId");
			}
		}
		/// <summary>
		/// Gets or sets the name of the Entity, usually the data table, to which this picture is attached
		/// </summary>
		[DataMember(IsRequired = true)]
		public string ObjectName
		{
			get
			{ return this.objectName; }
			set
			{
				if (this.objectName == value) return;
				this.objectName = value;
				this.NotifyPropertyChanged("ObjectName");
			}
		}
		/// <summary>
		/// Gets or sets the tag, a description of the content of this picture
		/// </summary>
		[DataMember(IsRequired = true)]
		public string Tag
		{
			get
			{ return this.tag; }
			set
			{
				if (this.tag == value) return;
				this.tag = value;
				this.NotifyPropertyChanged("Tag");
			}
		}

		/// <summary>
		/// Clears this DTO instance (sets all values to its default values).
		/// </summary>
		public virtual void Clear()
		{
			// Clear does not call a base Clear. Id is reset here directly to Guid.Empty.
			this.Id = new Guid();
			this.IsArchived = false;
			this.IsDeleted = false;
			// Clearing drops the reference to the picture bytes and leaves Data null, not an empty
			// array.
			this.Data = null;
			this.ObjectId = new Guid();
			// The required ObjectName and Tag are cleared to empty strings, not null.
			this.ObjectName = "";
			this.Tag = "";
		}

		/// <summary>
		/// Copies all values from the specified DTO instance to this instance.
		/// </summary>
		/// <param name="otherPictureDTO">The DTO instance to copy values from.</param>
		/// <returns>This instance after copying the values.</returns>
		public virtual PictureDTO CopyFrom(PictureDTO otherPictureDTO)
		{
			this.Id = otherPictureDTO.Id;
			this.IsArchived = otherPictureDTO.IsArchived;
			this.IsDeleted = otherPictureDTO.IsDeleted;
			// The array is shared, not duplicated. Writing into either instance's Data changes
			// both pictures, and later assigning that same array raises no change notification.
			this.Data = otherPictureDTO.Data;
			this.ObjectId = otherPictureDTO.ObjectId;
			this.ObjectName = otherPictureDTO.ObjectName;
			this.Tag = otherPictureDTO.Tag;
			return this;
		}

		/// <summary>
		/// Indicates whether the current object is equal to another object of the same type.
		/// </summary>
		/// <param name="obj">An object to compare with this object.</param>
		/// <returns></returns>
		public override bool Equals(object obj)
		{
			if (ReferenceEquals(this, obj))
				return true;

			var other = obj as PictureDTO;
			if (ReferenceEquals(other, null))
				return false;

			if (!Equals(this.Id, other.Id))
				return false;
			if (!Equals(this.IsArchived, other.IsArchived))
				return false;
			if (!Equals(this.IsDeleted, other.IsDeleted))
				return false;
			// Data is compared by array reference. Two pictures holding identical bytes in
			// separate arrays are therefore not equal.
			if (!Equals(this.Data, other.Data))
				return false;
			if (!Equals(this.ObjectId, other.ObjectId))
				return false;
			if (!Equals(this.ObjectName, other.ObjectName))
				return false;
			if (!Equals(this.Tag, other.Tag))
				return false;
			return true;
		}

		/// <summary>
		/// Serves as a hash function for a particular type.
		/// </summary>
		/// <returns>
		/// A hash code for the current <see cref="T:System.Object"/>.
		/// </returns>
		public override int GetHashCode()
		{
			unchecked
			{
				int hashCode = base.GetHashCode();
				hashCode = (hashCode * 397) ^ this.Id.GetHashCode();
				hashCode = (hashCode * 397) ^ this.IsArchived.GetHashCode();
				hashCode = (hashCode * 397) ^ this.IsDeleted.GetHashCode();
				// The array's hash code follows its reference, not its contents, which matches the
				// reference comparison in Equals.
				hashCode = (hashCode * 397) ^ (this.Data != null ? this.Data.GetHashCode() : 0);
				hashCode = (hashCode * 397) ^ this.ObjectId.GetHashCode();
				hashCode = (hashCode * 397) ^ (this.ObjectName != null ? this.ObjectName.GetHashCode() : 0);
				hashCode = (hashCode * 397) ^ (this.Tag != null ? this.Tag.GetHashCode() : 0);
				return hashCode;
			}
		}
	}
}

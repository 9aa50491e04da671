namespace Sellaza.Welletro.Core.Service.DataContracts
{
	using System;
	using System.Runtime.Serialization;

	using Sellaza.Welletro.Common.DataContracts;

	/// <summary>
	/// A special request to change a database entity that requires confirmation.
	/// </summary>
	[DataContract]
	public class EntityChangeRequestDTO : IdDTO
	{
		#region Private State

		/// <summary>
		/// Private state.
		/// </summary>
		private Operations operation;
		/// <summary>Private RequestUserName state</summary>
		private string requestUserName;
		/// <summary>Private RequestUserId state</summary>
		private Guid requestUserId;
		/// <summary>Private RequestComment state</summary>
		private string requestComment;
		/// <summary>Private RequestDate state</summary>
		private DateTime requestDate;
		/// <summary>Private ConfirmationUserName state</summary>
		private string confirmationUserName;
		/// <summary>Private ConfirmationUserId state</summary>
		private Guid? confirmationUserId;
		/// <summary>Private ConfirmationComment state</summary>
		private string confirmationComment;
		/// <summary>Private ConfirmationDate state</summary>
		private DateTime? confirmationDate;
		/// <summary>Private EntityId state</summary>
		private Guid? entityId;
		/// <summary>Private EntityTable state</summary>
		private string entityTable;
		/// <summary>Private EntityField state</summary>
		private string entityField;

		#endregion

		/// <summary>
		/// Gets or sets the kind of change to be confirmed.
		/// </summary>
		[DataMember(IsRequired = false)]
		public Operations Operation
		{
			get
			{ return this.operation; }
			set
			{
				if (this.operation == value) return;
				this.operation = value;
				this.NotifyPropertyChanged("Operation");
			}
		}

		/// <summary>
		/// Gets or sets the name of the user that requested this change.
		/// </summary>
		[DataMember(IsRequired = false)]
		public string RequestUserName
		{
			get
			{ return this.requestUserName; }
			set
			{
				if (this.requestUserName == value) return;
				this.requestUserName = value;
				this.NotifyPropertyChanged("RequestUserName");
			}
		}

		/// <summary>
		/// Gets or sets the id of the user that requested this change.
		/// </summary>
		[DataMember(IsRequired = false)]
		public Guid RequestUserId
		{
			get
			{ return this.requestUserId; }
			set
			{
				if (this.requestUserId == value) return;
				this.requestUserId = value;
				this.NotifyPropertyChanged("RequestUserId");
			}
		}

		/// <summary>
		/// Gets or sets the comment given from the requesting user.
		/// </summary>
		[DataMember(IsRequired = false)]
		public string RequestComment
		{
			get
			{ return this.requestComment; }
			set
			{
				if (this.requestComment == value) return;
				this.requestComment = value;
				this.NotifyPropertyChanged("RequestComment");
			}
		}

		/// <summary>
		/// Sets the date of the change request from the requesting user.
		/// </summary>
		[DataMember(IsRequired = false)]
		public DateTime RequestDate
		{
			get
			{ return this.requestDate; }
			set
			{
				if (this.requestDate == value) return;
				this.requestDate = value;
				this.NotifyPropertyChanged("RequestDate");
			}
		}

		/// <summary>
		/// Gets or sets the name of the user that has confirmed or rejected the change request.
		/// </summary>
		[DataMember(IsRequired = false)]
		public string ConfirmationUserName
		{
			get
			{ return this.confirmationUserName; }
			set
			{
				if (this.confirmationUserName == value) return;
				this.confirmationUserName = value;
				this.NotifyPropertyChanged("ConfirmationUserName");
			}
		}
		/// <summary>
		/// Gets or sets the id of the user that has confirmed or rejected the change request.
		/// </summary>
		[DataMember(IsRequired = false)]
		public Guid? ConfirmationUserId
		{
			get
			{ return this.confirmationUserId; }
			set
			{
				if (this.confirmationUserId == value) return;
				this.confirmationUserId = value;
				this.NotifyPropertyChanged("ConfirmationUserId");
			}
		}
		/// <summary>
		/// Gets or sets the comments from the confirming user.
		/// </summary>
		[DataMember(IsRequired = false)]
		public string ConfirmationComment
		{
			get
			{ return this.confirmationComment; }
			set
			{
				if (this.confirmationComment == value) return;
				this.confirmationComment = value;
				this.NotifyPropertyChanged("ConfirmationComment");
			}
		}
		/// <summary>
		/// Gets or sets the date of confirmation or rejection of the request.
		/// </summary>
		[DataMember(IsRequired = false)]
		public DateTime? ConfirmationDate
		{
			get
			{ return this.confirmationDate; }
			set
			{
				if (this.confirmationDate == value) return;
				this.confirmationDate = value;
				this.NotifyPropertyChanged("ConfirmationDate");
			}
		}

		/// <summary>
		/// Gets or sets the id of the entity that should have been changed
		/// </summary>
		[DataMember(IsRequired = false)]
		public Guid? EntityId
		{
			get
			{ return this.entityId; }
			set
			{
				if (this.entityId == value) return;
				this.entityId = value;
				this.NotifyPropertyChanged("EntityId");
			}
		}

		/// <summary>
		/// Gets or sets the name of the table that contains the entity that should have been changed.
		/// </summary>
		/// <value>The entity table.</value>
		[DataMember(IsRequired = false)]
		public string EntityTable
		{
			get
			{ return this.entityTable; }
			set
			{
				if (this.entityTable == value) return;
				this.entityTable = value;
				this.NotifyPropertyChanged("EntityTable");
			}
		}

		/// <summary>
		/// Gets or sets the name of the field that contains the value that should have been changed.
		/// </summary>
		[DataMember(IsRequired = false)]
		public string EntityField
		{
			get
			{ return this.entityField; }
			set
			{
				if (this.entityField == value) return;
				this.entityField = value;
				this.NotifyPropertyChanged("EntityField");
			}
		}

		/// <summary>
		/// Clears this DTO instance (sets all values to its default values).
		/// </summary>
		public virtual void Clear()
		{
			this.Id = new Guid();
			this.RequestUserId = new Guid();
			// The request and confirmation strings are cleared to null, not to empty strings as in
			// the other records.
			this.RequestUserName = null;
			this.RequestComment = null;
			// RequestDate is not nullable, so clearing sets it to DateTime.MinValue.
			this.RequestDate = new DateTime();
			// Clear leaves ConfirmationUserId, ConfirmationDate and EntityId holding Guid.Empty
			// and DateTime.MinValue, not null. A cleared request therefore has HasValue true on
			// all three.
			this.ConfirmationUserId = new Guid?(new Guid());
			this.ConfirmationUserName = null;
			this.ConfirmationComment = null;
			this.ConfirmationDate = new DateTime?(new DateTime());
			this.EntityId = new Guid?(new Guid());
			this.EntityTable = null;
			this.EntityField = null;
			// Operation is reset last, to Operations.None.
			this.Operation = Operations.None;
		}

		/// <summary>
		/// Copies all values from the specified DTO instance to this instance.
		/// </summary>
		/// <param name="source">The DTO instance to copy values from.</param>
		/// <returns>This instance after copying the values.</returns>
		public virtual EntityChangeRequestDTO CopyFrom(EntityChangeRequestDTO source)
		{
			// Every field, including Id, is taken from the source. Passing a null source throws
			// NullReferenceException on this first line.
			this.Id = source.Id;
			this.RequestUserId = source.RequestUserId;
			this.RequestUserName = source.RequestUserName;
			this.RequestComment = source.RequestComment;
			this.RequestDate = source.RequestDate;
			this.ConfirmationUserId = source.ConfirmationUserId;
			this.ConfirmationUserName = source.ConfirmationUserName;
			this.ConfirmationComment = source.ConfirmationComment;
			this.ConfirmationDate = source.ConfirmationDate;
			this.EntityId = source.EntityId;
			this.EntityTable = source.EntityTable;
			this.EntityField = source.EntityField;
			this.Operation = source.Operation;
			return this;
		}

		/// <summary>
		/// Determines whether the specified object is equal to the current object.
		/// </summary>
		/// <param name="obj">An object to compare with this object.</param>
		public override bool Equals(object obj)
		{
			if (ReferenceEquals(this, obj))
				return true;

			var other = obj as EntityChangeRequestDTO;
			if (ReferenceEquals(other, null))
				return false;

			if (!Equals(this.Id, other.Id))
				return false;
			if (!Equals(this.RequestUserId, other.RequestUserId))
				return false;
			if (!Equals(this.RequestUserName, other.RequestUserName))
				return false;
			if (!Equals(this.RequestComment, other.RequestComment))
				return false;
			// DateTime equality compares ticks only, so two request dates with the same ticks but
			// a different Kind are equal.
			if (!Equals(this.RequestDate, other.RequestDate))
				return false;
			// Nullable ids and dates are equal when both are null, or when both hold the same
			// value. Null never equals Guid.Empty or DateTime.MinValue.
			if (!Equals(this.ConfirmationUserId, other.ConfirmationUserId))
				return false;
			if (!Equals(this.ConfirmationUserName, other.ConfirmationUserName))
				return false;
			if (!Equals(this.ConfirmationComment, other.ConfirmationComment))
				return false;
			if (!Equals(this.ConfirmationDate, other.ConfirmationDate))
				return false;
			if (!Equals(this.EntityId, other.EntityId))
				return false;
			if (!Equals(this.EntityTable, other.EntityTable))
				return false;
			if (!Equals(this.EntityField, other.EntityField))
				return false;
			if (!Equals(this.Operation, other.Operation))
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
				// ReSharper disable NonReadonlyFieldInGetHashCode
				int hashCode = base.GetHashCode();
				// The fields are folded in the same order as in Equals, each one multiplied by 397
				// and xored. unchecked lets the result wrap around on overflow.
				hashCode = (hashCode * 397) ^ this.Id.GetHashCode();
				hashCode = (hashCode * 397) ^ this.RequestUserId.GetHashCode();
				hashCode = (hashCode * 397) ^ (this.RequestUserName != null ? this.RequestUserName.GetHashCode() : 0);
				hashCode = (hashCode * 397) ^ (this.RequestComment != null ? this.RequestComment.GetHashCode() : 0);
				hashCode = (hashCode * 397) ^ this.RequestDate.GetHashCode();
				// Nullable GetHashCode returns 0 for null and needs no null check. Together with
				// the next lines, this keeps the hash consistent with Equals.
				hashCode = (hashCode * 397) ^ this.ConfirmationUserId.GetHashCode();
				hashCode = (hashCode * 397) ^ (this.ConfirmationUserName != null ? this.ConfirmationUserName.GetHashCode() : 0);
				hashCode = (hashCode * 397) ^ (this.ConfirmationComment != null ? this.ConfirmationComment.GetHashCode() : 0);
				hashCode = (hashCode * 397) ^ this.ConfirmationDate.GetHashCode();
				hashCode = (hashCode * 397) ^ this.EntityId.GetHashCode();
				hashCode = (hashCode * 397) ^ (this.EntityTable != null ? this.EntityTable.GetHashCode() : 0);
				hashCode = (hashCode * 397) ^ (this.EntityField != null ? this.EntityField.GetHashCode() : 0);
				hashCode = (hashCode * 397) ^ this.Operation.GetHashCode();
				return hashCode;
				// ReSharper restore NonReadonlyFieldInGetHashCode
			}
		}
	}
}

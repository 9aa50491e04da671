/*
 * Extends RoleDTO with an employee number, a job title, a decimal level of employment and an
 * optional organization id as data-contract members. Each setter raises NotifyPropertyChanged only
 * when the value changes. Clear, CopyFrom, Equals and GetHashCode each run the RoleDTO version
 * first and then handle these four members.
 */
using System;
using System.Runtime.Serialization;
using Sellaza.Welletro.Common.DataContracts;

namespace Sellaza.Welletro.Core.Service.DataContracts
{
	[DataContract]
	public class EmployeeDTO :
		RoleDTO
	{
		private string employeeNumber;
		private string jobTitle;
		private decimal levelOfEmployment;
		private Guid? organization;

		[DataMember(IsRequired = false)]
		public string EmployeeNumber
		{
			get { return employeeNumber; }
			set
			{
				if (employeeNumber != value)
				{
					employeeNumber = value;
					NotifyPropertyChanged("EmployeeNumber");
				}
			}
		}

		[DataMember(IsRequired = false)]
		public string JobTitle
		{
			get { return jobTitle; }
			set
			{
				if (jobTitle != value)
				{
					jobTitle = value;
					NotifyPropertyChanged("JobTitle");
				}
			}
		}

		[DataMember(IsRequired = false)]
		public decimal LevelOfEmployment
		{
			get { return levelOfEmployment; }
			set
			{
				if (levelOfEmployment != value)
				{
					levelOfEmployment = value;
					NotifyPropertyChanged("LevelOfEmployment");
				}
			}
		}

		[DataMember(IsRequired = false)]
		public Guid? OrganizationId
		{
			get { return organization; }
			set
			{
				// Lifted != on Guid? treats two nulls as equal, and treats null and any Guid,
				// Guid.Empty included, as different.
				if (organization != value)
				{
					organization = value;
					NotifyPropertyChanged("OrganizationId");
				}
			}
		}

		public override void Clear()
		{
			base.Clear();
			EmployeeNumber = "";
			JobTitle = "";
			LevelOfEmployment = 0;
			// Sets Guid.Empty rather than null, so after Clear OrganizationId.HasValue is true and
			// the id compares unequal to null.
			OrganizationId = Guid.Empty;
		}

		public virtual EmployeeDTO CopyFrom(EmployeeDTO otherEmployeeDTO)
		{
			base.CopyFrom(otherEmployeeDTO);
			EmployeeNumber = otherEmployeeDTO.EmployeeNumber;
			JobTitle = otherEmployeeDTO.JobTitle;
			LevelOfEmployment = otherEmployeeDTO.LevelOfEmployment;
			OrganizationId = otherEmployeeDTO.OrganizationId;
			return this;
		}

		public override bool Equals(object obj)
		{
			if (this == obj)
				return true;
			EmployeeDTO otherEmployeeDTO = obj as EmployeeDTO;

			if (otherEmployeeDTO == null)
				return false;

			// The type check above runs first, so base.Equals only ever receives another
			// EmployeeDTO; a plain RoleDTO is rejected before this point.
			if (!base.Equals(obj))
				return false;
			if (!object.Equals(EmployeeNumber, otherEmployeeDTO.EmployeeNumber))
				return false;
			if (!object.Equals(JobTitle, otherEmployeeDTO.JobTitle))
				return false;
			if (!object.Equals(LevelOfEmployment, otherEmployeeDTO.LevelOfEmployment))
				return false;
			if (!object.Equals(OrganizationId, otherEmployeeDTO.OrganizationId))
				return false;
			return true;
		}

		public override int GetHashCode()
		{
			int result = base.GetHashCode();
			result = (result * 397) ^ (EmployeeNumber != null ? EmployeeNumber.GetHashCode() : 0);
			result = (result * 397) ^ (JobTitle != null ? JobTitle.GetHashCode() : 0);
			result = (result * 397) ^ LevelOfEmployment.GetHashCode();
			// A null OrganizationId hashes to 0 through Nullable's GetHashCode, the same as a null
			// string above.
			result = (result * 397) ^ OrganizationId.GetHashCode();
			return result;
		}
	}
}

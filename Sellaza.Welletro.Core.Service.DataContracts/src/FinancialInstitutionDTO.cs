/*
 * Extends OrganizationDTO with three string data-contract members, ClearingNumber, BIC and
 * DefaultDtaId, whose setters notify only on change. Clear, CopyFrom, Equals and GetHashCode call
 * the OrganizationDTO version first and then handle these three members.
 */
using System;
using System.Runtime.Serialization;
using Sellaza.Welletro.Common.DataContracts;

namespace Sellaza.Welletro.Core.Service.DataContracts
{
	[DataContract]
	public class FinancialInstitutionDTO :
		OrganizationDTO
	{
		private string clearingNumber;
		private string bIC;
		private string defaultDtaId;

		/// <summary>
		/// IsRequired = true makes DataContractSerializer reject incoming data that lacks
		/// ClearingNumber with a SerializationException, unlike the optional members.
		/// </summary>
		[DataMember(IsRequired = true)]
		public string ClearingNumber
		{
			get { return clearingNumber; }
			set
			{
				if (clearingNumber != value)
				{
					clearingNumber = value;
					NotifyPropertyChanged("ClearingNumber");
				}
			}
		}

		[DataMember(IsRequired = false)]
		public string BIC
		{
			get { return bIC; }
			set
			{
				if (bIC != value)
				{
					bIC = value;
					NotifyPropertyChanged("BIC");
				}
			}
		}

		[DataMember(IsRequired = false)]
		public string DefaultDtaId
		{
			get { return defaultDtaId; }
			set
			{
				if (defaultDtaId != value)
				{
					defaultDtaId = value;
					NotifyPropertyChanged("DefaultDtaId");
				}
			}
		}

		public override void Clear()
		{
			base.Clear();
			// Resets to empty strings rather than null, so after Clear these members hash as the
			// empty string instead of adding 0.
			ClearingNumber = "";
			BIC = "";
			DefaultDtaId = "";
		}

		public virtual FinancialInstitutionDTO CopyFrom(FinancialInstitutionDTO otherFinancialInstitutionDTO)
		{
			base.CopyFrom(otherFinancialInstitutionDTO);
			ClearingNumber = otherFinancialInstitutionDTO.ClearingNumber;
			BIC = otherFinancialInstitutionDTO.BIC;
			DefaultDtaId = otherFinancialInstitutionDTO.DefaultDtaId;
			return this;
		}

		public override bool Equals(object obj)
		{
			if (this == obj)
				return true;
			FinancialInstitutionDTO otherFinancialInstitutionDTO = obj as FinancialInstitutionDTO;

			if (otherFinancialInstitutionDTO == null)
				return false;

			// base.Equals receives the original obj, which is already known here to be a
			// FinancialInstitutionDTO.
			if (!base.Equals(obj))
				return false;
			if (!object.Equals(ClearingNumber, otherFinancialInstitutionDTO.ClearingNumber))
				return false;
			if (!object.Equals(BIC, otherFinancialInstitutionDTO.BIC))
				return false;
			if (!object.Equals(DefaultDtaId, otherFinancialInstitutionDTO.DefaultDtaId))
				return false;
			return true;
		}

		public override int GetHashCode()
		{
			int result = base.GetHashCode();
			result = (result * 397) ^ (ClearingNumber != null ? ClearingNumber.GetHashCode() : 0);
			result = (result * 397) ^ (BIC != null ? BIC.GetHashCode() : 0);
			result = (result * 397) ^ (DefaultDtaId != null ? DefaultDtaId.GetHashCode() : 0);
			return result;
		}
	}
}

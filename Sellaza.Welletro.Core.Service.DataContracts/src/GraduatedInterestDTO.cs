/*
 * Extends ConditionDTO with an interest calculation method and a flag for splitting the amount
 * into scales, both data-contract members that notify only on change. Clear, CopyFrom, Equals and
 * GetHashCode run the ConditionDTO version first and then add these two members.
 */
using System;
using System.Runtime.Serialization;

namespace Sellaza.Welletro.Core.Service.DataContracts
{
	[DataContract]
	public class GraduatedInterestDTO :
		ConditionDTO
	{
		private InterestCalculationMethods interestCalculationMethod;
		private bool isAmountSplitIntoScales;

		[DataMember(IsRequired = false)]
		public InterestCalculationMethods InterestCalculationMethod
		{
			get { return interestCalculationMethod; }
			set
			{
				if (interestCalculationMethod != value)
				{
					interestCalculationMethod = value;
					NotifyPropertyChanged("InterestCalculationMethod");
				}
			}
		}

		[DataMember(IsRequired = false)]
		public bool IsAmountSplitIntoScales
		{
			get { return isAmountSplitIntoScales; }
			set
			{
				if (isAmountSplitIntoScales != value)
				{
					isAmountSplitIntoScales = value;
					NotifyPropertyChanged("IsAmountSplitIntoScales");
				}
			}
		}

		public override void Clear()
		{
			base.Clear();
			// AverageBalance and false are the reset state. Both go through the setters, so a
			// notification is raised only for a member that was not already at that value.
			InterestCalculationMethod = InterestCalculationMethods.AverageBalance;
			IsAmountSplitIntoScales = false;
		}

		public virtual GraduatedInterestDTO CopyFrom(GraduatedInterestDTO otherGraduatedInterestDTO)
		{
			base.CopyFrom(otherGraduatedInterestDTO);
			InterestCalculationMethod = otherGraduatedInterestDTO.InterestCalculationMethod;
			IsAmountSplitIntoScales = otherGraduatedInterestDTO.IsAmountSplitIntoScales;
			return this;
		}

		public override bool Equals(object obj)
		{
			if (this == obj)
				return true;
			GraduatedInterestDTO otherGraduatedInterestDTO = obj as GraduatedInterestDTO;

			if (otherGraduatedInterestDTO == null)
				return false;

			if (!base.Equals(obj))
				return false;
			if (!object.Equals(InterestCalculationMethod, otherGraduatedInterestDTO.InterestCalculationMethod))
				return false;
			if (!object.Equals(IsAmountSplitIntoScales, otherGraduatedInterestDTO.IsAmountSplitIntoScales))
				return false;
			return true;
		}

		public override int GetHashCode()
		{
			int result = base.GetHashCode();
			// Neither member can be null, so both are hashed directly, each after the running
			// value is multiplied by 397.
			result = (result * 397) ^ InterestCalculationMethod.GetHashCode();
			result = (result * 397) ^ IsAmountSplitIntoScales.GetHashCode();
			return result;
		}
	}
}

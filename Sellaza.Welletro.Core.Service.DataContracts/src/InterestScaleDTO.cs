/*
 * Adds an amount band to the InterestRateDTO values: FromAmount, an optional ToAmount and a
 * GraduatedInterestId, each with the same change-notifying setter. Each of Clear, CopyFrom, Equals
 * and GetHashCode calls the InterestRateDTO version first, which in turn calls ConditionDTO. Each
 * then handles the three members added here.
 */
using System;
using System.Runtime.Serialization;

using Sellaza.Welletro.Common.Constants;

using Sellaza.Welletro.Common.DataContracts;

namespace Sellaza.Welletro.Core.Service.DataContracts
{
	/// <summary>
	/// The interest scale is a condition that
	/// imposes the interest amount becomes ongoing, and is recalculated
	/// based on defined intervals as per an interest step 
	/// </summary>
	[DataContract]
	public class InterestScaleDTO : InterestRateDTO
	{
		private decimal fromAmount;
		/// <summary>
		/// A nullable upper bound that Clear sets to 0 rather than null.
		/// </summary>
		private decimal? toAmount;
        private Guid graduatedInterest;
		
		
        #region Value bindable properties: FromAmount, ToAmount, GraduatedInterestId

		/// <summary>
		/// Gets or sets a FromAmount.
		/// </summary>
		[DataMember(IsRequired = false)]
		public decimal FromAmount
		{
			get { return this.fromAmount; }

			set
			{
				if (this.fromAmount != value)
				{
					this.fromAmount = value;
					this.NotifyPropertyChanged("FromAmount");
				}
			}
		}

		/// <summary>
		/// Gets or sets a ToAmount.
		/// </summary>
		[DataMember(IsRequired = false)]
		public decimal? ToAmount
		{
			get { return this.toAmount; }

			set
			{
				if (this.toAmount != value)
				{
					this.toAmount = value;
					this.NotifyPropertyChanged("ToAmount");
				}
			}
		}

		/// <summary>
		/// Gets or sets a GraduatedInterest.
		/// </summary>
		[DataMember(IsRequired = false)]
		public Guid GraduatedInterestId
		{
			get { return this.graduatedInterest; }

			set
			{
				if (this.graduatedInterest != value)
				{
					this.graduatedInterest = value;
					this.NotifyPropertyChanged("GraduatedInterestId");
				}
			}
		}
        #endregion Value bindable properties: FromAmount, ToAmount, GraduatedInterestId

		
		#region Value management methods
		
		public override void Clear()
		{
            base.Clear();
            FromAmount = default(decimal);
            // default(decimal) is 0, so after Clear ToAmount holds 0 and is not null.
            ToAmount = default(decimal);
            GraduatedInterestId = Guid.Empty;
		}
        
		public virtual InterestScaleDTO CopyFrom(InterestScaleDTO otherInterestScaleDTO)
		{
			// Copies the inherited rate and condition members through InterestRateDTO.CopyFrom,
			// then the band and the GraduatedInterestId.
			base.CopyFrom(otherInterestScaleDTO);
			FromAmount = otherInterestScaleDTO.FromAmount;
			ToAmount = otherInterestScaleDTO.ToAmount;
            GraduatedInterestId = otherInterestScaleDTO.GraduatedInterestId;
			return this;
		}
		#endregion Value management methods



		#region Equals method 

		public override bool Equals(object obj)
		{
			if (this == obj) return true;
									
			var otherInterestScaleDTO = obj as InterestScaleDTO;
			if (otherInterestScaleDTO == null) return false;
            // base.Equals repeats the InterestRateDTO type check, which always passes here, and
            // then compares the rate and condition members.
            if (!base.Equals(obj)) return false;
			if(!Object.Equals(FromAmount, otherInterestScaleDTO.FromAmount)) return false;
			if(!Object.Equals(ToAmount, otherInterestScaleDTO.ToAmount)) return false;
            if (!Object.Equals(GraduatedInterestId, otherInterestScaleDTO.GraduatedInterestId)) return false;
			return true;
		}
		#endregion Equals method
		
		#region GetHashCode method

		public override int GetHashCode()
		{
            int hashCode = base.GetHashCode();
			hashCode = (hashCode * 397) ^ FromAmount.GetHashCode();
			// A null ToAmount hashes to 0 through Nullable.GetHashCode.
			hashCode = (hashCode * 397) ^ ToAmount.GetHashCode();
			hashCode = (hashCode * 397) ^ GraduatedInterestId.GetHashCode();
			return hashCode;
		}
		#endregion GetHashCode method

		

	}
}

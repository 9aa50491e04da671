/*
 * Extends ConditionDTO with an interest rate, two nullable day-counting flags and a day-count
 * rule, each exposed as a data member that raises change notifications. Clear, CopyFrom, Equals
 * and GetHashCode first delegate to the ConditionDTO versions and then handle these four values.
 * InterestScaleDTO builds on them in the same way.
 */
using System;
using System.Runtime.Serialization;

using Sellaza.Welletro.Common.Constants;

using Sellaza.Welletro.Common.DataContracts;

namespace Sellaza.Welletro.Core.Service.DataContracts
{
	/// <summary>
	/// The interest rate is a condition
	/// that imposes an interest rate, with a new date being needed
	/// to apply another interest rate at any given time - see InterestScale
	/// </summary>
	[DataContract]
	public class InterestRateDTO : ConditionDTO
	{
		private decimal rate;
        private bool? isFirstDayCounting;
        private bool? isLastDayCounting;
        private DayCountRules dayCountRule;
		
		
        #region Value bindable properties: Rate, IsFirstDayCounting, IsLastDayCounting, DayCountRule

		/// <summary>
		/// Gets or sets a Rate.
		/// </summary>
		[DataMember(IsRequired = false)]
		public decimal Rate
		{
			get { return this.rate; }

			set
			{
				// decimal equality ignores scale. Setting 1.00m while 1.0m is held counts as no
				// change, so the stored value keeps scale 1.
				if (this.rate != value)
				{
					this.rate = value;
					this.NotifyPropertyChanged("Rate");
				}
			}
		}

        /// <summary>
        /// Gets or sets a IsFirstDayCounting.
        /// </summary>
        [DataMember(IsRequired = false)]
        public bool? IsFirstDayCounting
        {
            get { return this.isFirstDayCounting; }

            set
            {
                // This is a lifted bool? comparison, so switching between null and false counts as
                // a change.
                if (this.isFirstDayCounting != value)
                {
                    this.isFirstDayCounting = value;
                    this.NotifyPropertyChanged("IsFirstDayCounting");
                }
            }
        }

        /// <summary>
        /// Gets or sets a IsLastDayCounting.
        /// </summary>
        [DataMember(IsRequired = false)]
        public bool? IsLastDayCounting
        {
            get { return this.isLastDayCounting; }

            set
            {
                if (this.isLastDayCounting != value)
                {
                    this.isLastDayCounting = value;
                    this.NotifyPropertyChanged("IsLastDayCounting");
                }
            }
        }

        /// <summary>
        /// Gets or sets a DayCountRule.
        /// </summary>
        [DataMember(IsRequired = false)]
        public DayCountRules DayCountRule
        {
            get { return this.dayCountRule; }

            set
            {
                if (this.dayCountRule != value)
                {
                    this.dayCountRule = value;
                    this.NotifyPropertyChanged("DayCountRule");
                }
            }
        }
        #endregion Value bindable properties: Rate, IsFirstDayCounting, IsLastDayCounting, DayCountRule

		
		#region Value management methods
		
		public override void Clear()
		{
            // ConditionDTO resets its own members first. The two flags then become false rather
            // than null, and DayCountRule is set explicitly to RuleActualActual.
            base.Clear();
            Rate = default(decimal);
            IsFirstDayCounting = default(bool);
            IsLastDayCounting = default(bool);
            DayCountRule = DayCountRules.RuleActualActual;
		}
        
		public virtual InterestRateDTO CopyFrom(InterestRateDTO otherInterestRateDTO)
		{
			// base.CopyFrom receives the same object typed as ConditionDTO. Its return value is
			// ignored, and this is returned for chaining.
			base.CopyFrom(otherInterestRateDTO);
			Rate = otherInterestRateDTO.Rate;
            IsFirstDayCounting = otherInterestRateDTO.IsFirstDayCounting;
            IsLastDayCounting = otherInterestRateDTO.IsLastDayCounting;
            DayCountRule = otherInterestRateDTO.DayCountRule;
			return this;
		}
		#endregion Value management methods



		#region Equals method 

		public override bool Equals(object obj)
		{
			if (this == obj) return true;
									
			var otherInterestRateDTO = obj as InterestRateDTO;
			if (otherInterestRateDTO == null) return false;
            // The type check runs before base.Equals, so an object that is not an InterestRateDTO
            // is rejected without consulting ConditionDTO.
            if (!base.Equals(obj)) return false;
			if(!Object.Equals(Rate, otherInterestRateDTO.Rate)) return false;
			if(!Object.Equals(IsFirstDayCounting, otherInterestRateDTO.IsFirstDayCounting)) return false;
			if(!Object.Equals(IsLastDayCounting, otherInterestRateDTO.IsLastDayCounting)) return false;
			if(!Object.Equals(DayCountRule, otherInterestRateDTO.DayCountRule)) return false;
			return true;
		}
		#endregion Equals method
		
		#region GetHashCode method

		public override int GetHashCode()
		{
            int hashCode = base.GetHashCode();
			hashCode = (hashCode * 397) ^ Rate.GetHashCode();
			// A null flag and a false flag both hash to 0. They collide here, while Equals still
			// tells them apart.
			hashCode = (hashCode * 397) ^ IsFirstDayCounting.GetHashCode();
			hashCode = (hashCode * 397) ^ IsLastDayCounting.GetHashCode();
			hashCode = (hashCode * 397) ^ DayCountRule.GetHashCode();
			return hashCode;
		}
		#endregion GetHashCode method

		

	}
}

/*
 * Extends ConditionDTO with a fee: a text, a MoneyDTO amount, a VAT code, a first and an optional
 * last time, a periodicity with an interval, a cost category, payment terms, an optional credit
 * account id, a profit ledger account number and an active flag. Setters raise
 * NotifyPropertyChanged only on change. Serialization callbacks give FirstTime and LastTime a Utc
 * Kind when they hold DateTime.MinValue or MaxValue, and restore the plain constants after
 * reading. Clear, CopyFrom, Equals and GetHashCode run the ConditionDTO version first and then
 * handle the fee members.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.Serialization;
using Sellaza.Welletro.Common.DataContracts;

namespace Sellaza.Welletro.Core.Service.DataContracts
{
	[DataContract]
	public class FeeDTO :
		ConditionDTO
	{
		private string text;
		/// <summary>
		/// Starts as a new MoneyDTO, so Clear and GetHashCode, which call members on Amount without
		/// a null check, work on a freshly constructed fee.
		/// </summary>
		private MoneyDTO amount = new MoneyDTO();
		private string vATCode;
		private DateTime firstTime;
		private DateTime? lastTime;
		private Periodicities periodicity;
		private int interval;
		private CostCategories costCategory;
		private int paymentTerms;
		private Guid? creditAccount;
		private string profitLedgerAccountNumber;
		private bool isActive;

		[DataMember(IsRequired = false)]
		public string Text
		{
			get { return text; }
			set
			{
				if (text != value)
				{
					text = value;
					NotifyPropertyChanged("Text");
				}
			}
		}

		[DataMember(IsRequired = false)]
		public MoneyDTO Amount
		{
			get { return amount; }
			set
			{
				if (amount != value)
				{
					amount = value;
					NotifyPropertyChanged("Amount");
				}
			}
		}

		[DataMember(IsRequired = false)]
		public string VATCode
		{
			get { return vATCode; }
			set
			{
				if (vATCode != value)
				{
					vATCode = value;
					NotifyPropertyChanged("VATCode");
				}
			}
		}

		[DataMember(IsRequired = false)]
		public DateTime FirstTime
		{
			get { return firstTime; }
			set
			{
				if (firstTime != value)
				{
					firstTime = value;
					NotifyPropertyChanged("FirstTime");
				}
			}
		}

		[DataMember(IsRequired = false)]
		public DateTime? LastTime
		{
			get { return lastTime; }
			set
			{
				if (lastTime != value)
				{
					lastTime = value;
					NotifyPropertyChanged("LastTime");
				}
			}
		}

		[DataMember(IsRequired = false)]
		public Periodicities Periodicity
		{
			get { return periodicity; }
			set
			{
				if (periodicity != value)
				{
					periodicity = value;
					NotifyPropertyChanged("Periodicity");
				}
			}
		}

		[DataMember(IsRequired = false)]
		public int Interval
		{
			get { return interval; }
			set
			{
				if (interval != value)
				{
					interval = value;
					NotifyPropertyChanged("Interval");
				}
			}
		}

		[DataMember(IsRequired = false)]
		public CostCategories CostCategory
		{
			get { return costCategory; }
			set
			{
				if (costCategory != value)
				{
					costCategory = value;
					NotifyPropertyChanged("CostCategory");
				}
			}
		}

		[DataMember(IsRequired = false)]
		public int PaymentTerms
		{
			get { return paymentTerms; }
			set
			{
				if (paymentTerms != value)
				{
					paymentTerms = value;
					NotifyPropertyChanged("PaymentTerms");
				}
			}
		}

		[DataMember(IsRequired = false)]
		public Guid? CreditAccountId
		{
			get { return creditAccount; }
			set
			{
				if (creditAccount != value)
				{
					creditAccount = value;
					NotifyPropertyChanged("CreditAccountId");
				}
			}
		}

		[DataMember(IsRequired = false)]
		public string ProfitLedgerAccountNumber
		{
			get { return profitLedgerAccountNumber; }
			set
			{
				if (profitLedgerAccountNumber != value)
				{
					profitLedgerAccountNumber = value;
					NotifyPropertyChanged("ProfitLedgerAccountNumber");
				}
			}
		}

		[DataMember(IsRequired = false)]
		public bool IsActive
		{
			get { return isActive; }
			set
			{
				if (isActive != value)
				{
					isActive = value;
					NotifyPropertyChanged("IsActive");
				}
			}
		}

		/// <summary>
		/// This method is called during serialization
		/// because WCF doesn't able to serialize DateTime.MinValue and DateTime.MaxValue (due local time with wrong offset).
		/// <para>Therefore it will be converted into its ticks and expressed in UTC time.</para>
		/// </summary>
		[OnSerializing]
		public void OnSerializing(StreamingContext context)
		{
			// FirstTime is not nullable, so it is checked without a HasValue guard. Because
			// DateTime == ignores Kind, only the Kind of a minimum or maximum value changes, and
			// its ticks stay the same.
			if (firstTime == DateTime.MinValue)
				firstTime = new DateTime(DateTime.MinValue.Ticks, DateTimeKind.Utc);
			else if (firstTime == DateTime.MaxValue)
				firstTime = new DateTime(DateTime.MaxValue.Ticks, DateTimeKind.Utc);

			// LastTime gets the same treatment only when it holds a value. Both fields are written
			// directly, bypassing the setters, so serializing raises no NotifyPropertyChanged.
			if (lastTime != null)
			{
				if (lastTime == DateTime.MinValue)
					lastTime = new DateTime(DateTime.MinValue.Ticks, DateTimeKind.Utc);
				else if (lastTime == DateTime.MaxValue)
					lastTime = new DateTime(DateTime.MaxValue.Ticks, DateTimeKind.Utc);
			}
		}

		/// <summary>
		/// This method is called during deserialization.
		/// <para>It will convert ticks that are expressed in UTC time into DateTime.MinValue and DateTime.MaxValue (due local time with wrong offset).</para>
		/// </summary>
		[OnDeserialized]
		public void OnDeserializing(StreamingContext context)
		{
			// Runs after the whole object has been read. A minimum or maximum FirstTime of any
			// Kind is replaced by the DateTime constant, which has Unspecified Kind.
			if (firstTime == new DateTime(DateTime.MinValue.Ticks, DateTimeKind.Utc))
				firstTime = DateTime.MinValue;
			else if (firstTime == new DateTime(DateTime.MaxValue.Ticks, DateTimeKind.Utc))
				firstTime = DateTime.MaxValue;

			if (lastTime != null)
			{
				if (lastTime == new DateTime(DateTime.MinValue.Ticks, DateTimeKind.Utc))
					lastTime = DateTime.MinValue;
				else if (lastTime == new DateTime(DateTime.MaxValue.Ticks, DateTimeKind.Utc))
					lastTime = DateTime.MaxValue;
			}
		}

		/// <summary>
		/// Declared new rather than override, so a call through a ConditionDTO-typed reference runs
		/// only ConditionDTO's Clear and leaves these fee members as they are.
		/// </summary>
		public new void Clear()
		{
			base.Clear();
			Text = "";
			// Clears the existing Amount through its own Clear instead of assigning a new
			// MoneyDTO, so the Amount setter and its notification are not used here.
			Amount.Clear();
			VATCode = "";
			FirstTime = DateTime.MinValue;
			// Reset to DateTime.MinValue rather than null, so a cleared fee still has a LastTime
			// value, and the next serialization turns it into its Utc form.
			LastTime = DateTime.MinValue;
			Periodicity = Periodicities.d;
			Interval = 0;
			CostCategory = CostCategories.Unspecified;
			PaymentTerms = 0;
			// Guid.Empty rather than null, so CreditAccountId.HasValue stays true after Clear.
			CreditAccountId = Guid.Empty;
			ProfitLedgerAccountNumber = "";
			IsActive = false;
		}

		public virtual FeeDTO CopyFrom(FeeDTO otherFeeDTO)
		{
			base.CopyFrom(otherFeeDTO);
			Text = otherFeeDTO.Text;
			// Amount is the only member not assigned directly. This fee gets the object returned
			// by Copy(), cast to MoneyDTO, instead of the other fee's own Amount reference.
			Amount = (MoneyDTO)otherFeeDTO.Amount.Copy();
			VATCode = otherFeeDTO.VATCode;
			FirstTime = otherFeeDTO.FirstTime;
			LastTime = otherFeeDTO.LastTime;
			Periodicity = otherFeeDTO.Periodicity;
			Interval = otherFeeDTO.Interval;
			CostCategory = otherFeeDTO.CostCategory;
			PaymentTerms = otherFeeDTO.PaymentTerms;
			CreditAccountId = otherFeeDTO.CreditAccountId;
			ProfitLedgerAccountNumber = otherFeeDTO.ProfitLedgerAccountNumber;
			IsActive = otherFeeDTO.IsActive;
			return this;
		}

		public override bool Equals(object obj)
		{
			if (this == obj)
				return true;
			FeeDTO otherFeeDTO = obj as FeeDTO;

			if (otherFeeDTO == null)
				return false;

			if (!base.Equals(obj))
				return false;
			if (!object.Equals(Text, otherFeeDTO.Text))
				return false;
			if (!object.Equals(Amount, otherFeeDTO.Amount))
				return false;
			if (!object.Equals(VATCode, otherFeeDTO.VATCode))
				return false;
			if (!object.Equals(FirstTime, otherFeeDTO.FirstTime))
				return false;
			if (!object.Equals(LastTime, otherFeeDTO.LastTime))
				return false;
			if (!object.Equals(Periodicity, otherFeeDTO.Periodicity))
				return false;
			if (!object.Equals(Interval, otherFeeDTO.Interval))
				return false;
			if (!object.Equals(CostCategory, otherFeeDTO.CostCategory))
				return false;
			if (!object.Equals(PaymentTerms, otherFeeDTO.PaymentTerms))
				return false;
			if (!object.Equals(CreditAccountId, otherFeeDTO.CreditAccountId))
				return false;
			if (!object.Equals(ProfitLedgerAccountNumber, otherFeeDTO.ProfitLedgerAccountNumber))
				return false;
			if (!object.Equals(IsActive, otherFeeDTO.IsActive))
				return false;
			return true;
		}

		public override int GetHashCode()
		{
			// Folds the ConditionDTO hash with each fee member in declaration order, multiplying
			// by 397 before every XOR, so reordering these lines changes every hash value.
			int result = base.GetHashCode();
			result = (result * 397) ^ (Text != null ? Text.GetHashCode() : 0);
			result = (result * 397) ^ Amount.GetHashCode();
			result = (result * 397) ^ (VATCode != null ? VATCode.GetHashCode() : 0);
			result = (result * 397) ^ FirstTime.GetHashCode();
			// A null LastTime contributes 0. A LastTime of DateTime.MinValue hashes from its
			// ticks, so it differs from null here just as it does in Equals.
			result = (result * 397) ^ (LastTime != null ? LastTime.GetHashCode() : 0);
			result = (result * 397) ^ Periodicity.GetHashCode();
			result = (result * 397) ^ Interval.GetHashCode();
			result = (result * 397) ^ CostCategory.GetHashCode();
			result = (result * 397) ^ PaymentTerms.GetHashCode();
			result = (result * 397) ^ CreditAccountId.GetHashCode();
			result = (result * 397) ^ (ProfitLedgerAccountNumber != null ? ProfitLedgerAccountNumber.GetHashCode() : 0);
			result = (result * 397) ^ IsActive.GetHashCode();
			return result;
		}
	}
}

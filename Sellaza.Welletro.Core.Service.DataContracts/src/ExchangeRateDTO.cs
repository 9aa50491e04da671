/*
 * Carries one exchange rate between two currency codes: source and target code, a rate type, an
 * optional date and a decimal rate, under the Id from IdDTO. Setters raise NotifyPropertyChanged
 * only on change. Two serialization callbacks change the Kind of the date when it holds
 * DateTime.MinValue or MaxValue: one runs just before the object is written and one right after it
 * is read. Both write the field directly, so no notification fires. Clear, CopyFrom, Equals and
 * GetHashCode cover Id and all five members.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.Serialization;
using System.ComponentModel.DataAnnotations;
using Sellaza.Welletro.Common.DataContracts;

namespace Sellaza.Welletro.Core.Service.DataContracts
{
	[DataContract]
	public class ExchangeRateDTO :
		IdDTO
	{
		private string sourceCurrency;
		private string targetCurrency;
		private ExchangeRateType exchangeRateType;
		private DateTime? date;
		private decimal rate;

		/// <summary>
		/// StringLength(3) is only a DataAnnotations declaration, and the setter itself accepts any
		/// length, so the limit holds only where a validator reads the attribute.
		/// </summary>
		[DataMember(IsRequired = false)]
		[StringLength(3)]
		public string SourceCurrency
		{
			get { return sourceCurrency; }
			set
			{
				if (sourceCurrency != value)
				{
					sourceCurrency = value;
					NotifyPropertyChanged("SourceCurrency");
				}
			}
		}

		[DataMember(IsRequired = false)]
		[StringLength(3)]
		public string TargetCurrency
		{
			get { return targetCurrency; }
			set
			{
				if (targetCurrency != value)
				{
					targetCurrency = value;
					NotifyPropertyChanged("TargetCurrency");
				}
			}
		}

		[DataMember(IsRequired = false)]
		public ExchangeRateType ExchangeRateType
		{
			get { return exchangeRateType; }
			set
			{
				if (exchangeRateType != value)
				{
					exchangeRateType = value;
					NotifyPropertyChanged("ExchangeRateType");
				}
			}
		}

		[DataMember(IsRequired = false)]
		public DateTime? Date
		{
			get { return date; }
			set
			{
				if (date != value)
				{
					date = value;
					NotifyPropertyChanged("Date");
				}
			}
		}

		[DataMember(IsRequired = false)]
		public decimal Rate
		{
			get { return rate; }
			set
			{
				if (rate != value)
				{
					rate = value;
					NotifyPropertyChanged("Rate");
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
			// A null date is left untouched. DateTime == compares ticks and ignores Kind, so this
			// matches a minimum or maximum date of any Kind, and only its Kind is changed to Utc.
			if (date.HasValue)
			{
				if (date == DateTime.MinValue)
					date = new DateTime(DateTime.MinValue.Ticks, DateTimeKind.Utc);
				else if (date == DateTime.MaxValue)
					date = new DateTime(DateTime.MaxValue.Ticks, DateTimeKind.Utc);
			}
		}

		/// <summary>
		/// This method is called during deserialization.
		/// <para>It will convert ticks that are expressed in UTC time into DateTime.MinValue and DateTime.MaxValue (due local time with wrong offset).</para>
		/// </summary>
		[OnDeserialized]
		public void OnDeserializing(StreamingContext context)
		{
			if (date.HasValue)
			{
				// Because the comparison ignores Kind, a minimum or maximum date that arrives with
				// any Kind matches here. It is reset to the DateTime.MinValue or MaxValue
				// constant, which has Unspecified Kind.
				if (date == new DateTime(DateTime.MinValue.Ticks, DateTimeKind.Utc))
					date = DateTime.MinValue;
				else if (date == new DateTime(DateTime.MaxValue.Ticks, DateTimeKind.Utc))
					date = DateTime.MaxValue;
			}
		}

		public virtual void Clear()
		{
			Id = Guid.Empty;
			SourceCurrency = "";
			TargetCurrency = "";
			// Ask is the rate type that Clear uses as its reset value, and Date goes back to null
			// rather than to a sentinel date.
			ExchangeRateType = ExchangeRateType.Ask;
			Date = null;
			Rate = 0;
		}

		public virtual ExchangeRateDTO CopyFrom(ExchangeRateDTO otherExchangeRateDTO)
		{
			Id = otherExchangeRateDTO.Id;
			SourceCurrency = otherExchangeRateDTO.SourceCurrency;
			TargetCurrency = otherExchangeRateDTO.TargetCurrency;
			ExchangeRateType = otherExchangeRateDTO.ExchangeRateType;
			Date = otherExchangeRateDTO.Date;
			Rate = otherExchangeRateDTO.Rate;
			return this;
		}

		public override bool Equals(object obj)
		{
			if (this == obj)
				return true;
			ExchangeRateDTO otherExchangeRateDTO = obj as ExchangeRateDTO;

			if (otherExchangeRateDTO == null)
				return false;
			if (!object.Equals(Id, otherExchangeRateDTO.Id))
				return false;
			if (!object.Equals(SourceCurrency, otherExchangeRateDTO.SourceCurrency))
				return false;
			if (!object.Equals(TargetCurrency, otherExchangeRateDTO.TargetCurrency))
				return false;
			if (!object.Equals(ExchangeRateType, otherExchangeRateDTO.ExchangeRateType))
				return false;
			if (!object.Equals(Date, otherExchangeRateDTO.Date))
				return false;
			if (!object.Equals(Rate, otherExchangeRateDTO.Rate))
				return false;
			return true;
		}

		public override int GetHashCode()
		{
			int result = base.GetHashCode();
			result = (result * 397) ^ Id.GetHashCode();
			// Null currency codes and a null date each contribute 0 through ?. and ?? 0.
			result = (result * 397) ^ (SourceCurrency?.GetHashCode() ?? 0);
			result = (result * 397) ^ (TargetCurrency?.GetHashCode() ?? 0);
			result = (result * 397) ^ ExchangeRateType.GetHashCode();
			result = (result * 397) ^ (Date?.GetHashCode() ?? 0);
			result = (result * 397) ^ Rate.GetHashCode();
			return result;
		}
	}
}

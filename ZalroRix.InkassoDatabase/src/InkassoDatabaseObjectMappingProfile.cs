/*
 * Maps objects of the AccessDb entity types onto the Sqlite entity types through one AutoMapper
 * profile, whose constructor registers five source-to-destination maps. Each map copies members by
 * explicit ForMember rules, and destination members without a rule are left to AutoMapper's
 * name-matching convention. Date and time columns go through DateTimeParser, money columns through
 * the ConvertToDecimal overloads, and first-name and name pairs through ToName, so these helpers
 * run for each mapped object whenever a mapper built from this profile maps one of these types.
 */
using System;
using AutoMapper;
using ZalroRix.Shared.Core;
using ZalroRix.Shared.Core.Extensions;
using ZalroRix.InkassoDatabase.AccessDb.Entities;
using ZalroRix.InkassoDatabase.Enums;
using ZalroRix.InkassoDatabase.Sqlite.Entities;

namespace ZalroRix.InkassoDatabase
{
    public class InkassoDatabaseObjectMappingProfile : Profile
    {
        /// <summary>
        /// The maps are registered when AutoMapper builds its configuration from this profile, so
        /// each rule here is fixed once and reused for every Map call on these type pairs.
        /// </summary>
        public InkassoDatabaseObjectMappingProfile()
        {
            // Biller members are copied one to one with no conversion, and any type difference
            // between source and destination members is left to AutoMapper's built-in conversions.
            CreateMap<TBLSVID, LsvBiller>()
                .ForMember(dest => dest.LsvId, opt => opt.MapFrom(src => src.LSVID))
                .ForMember(dest => dest.Iban, opt => opt.MapFrom(src => src.IBAN))
                .ForMember(dest => dest.EsrTn, opt => opt.MapFrom(src => src.ESRTN))
                .ForMember(dest => dest.BesrId, opt => opt.MapFrom(src => src.BESRID))
                .ForMember(dest => dest.Currency, opt => opt.MapFrom(src => src.WAEHRUNG))
                .ForMember(dest => dest.BankAddr1, opt => opt.MapFrom(src => src.BANKADDR1))
                .ForMember(dest => dest.BankAddr2, opt => opt.MapFrom(src => src.BANKADDR2))
                .ForMember(dest => dest.BankAddr3, opt => opt.MapFrom(src => src.BANKADDR3))
                .ForMember(dest => dest.BankPstCd, opt => opt.MapFrom(src => src.BANKPLZ))
                .ForMember(dest => dest.BankTwnNm, opt => opt.MapFrom(src => src.BANKORT))
                .ForMember(dest => dest.HolderAddr1, opt => opt.MapFrom(src => src.INHABER1))
                .ForMember(dest => dest.HolderAddr2, opt => opt.MapFrom(src => src.INHABER2))
                .ForMember(dest => dest.HolderAddr3, opt => opt.MapFrom(src => src.INHABER3))
                .ForMember(dest => dest.HolderPstCd, opt => opt.MapFrom(src => src.INHABERPLZ))
                .ForMember(dest => dest.HolderTwnNm, opt => opt.MapFrom(src => src.INHABERORT));

            // Created gets DateTime.Now as an extra argument that Updated and LastBilled lack, and
            // that value is read at map time for each object. LsvMethod is a plain integer-to-enum
            // cast, which C# does not check, so a stored number outside the named values still
            // maps as an unnamed LSVMethod value.
            CreateMap<TBCustomer, LsvPayer>()
                .ForMember(dest => dest.Created, opt => opt.MapFrom(src => DateTimeParser.Parse(src.CREATEDATE, src.CREATETIME, DateTime.Now)))
                .ForMember(dest => dest.Updated, opt => opt.MapFrom(src => DateTimeParser.Parse(src.UPDATEDATE, src.UPDATETIME)))
                .ForMember(dest => dest.Iban, opt => opt.MapFrom(src => src.IBAN))
                .ForMember(dest => dest.BcNummber, opt => opt.MapFrom(src => src.BCNUMMER))
                .ForMember(dest => dest.LastBillingText, opt => opt.MapFrom(src => src.LASTTEXT))
                .ForMember(dest => dest.AdditionalText, opt => opt.MapFrom(src => src.ZUSATZ))
                .ForMember(dest => dest.LsvMethod, opt => opt.MapFrom(src => (LSVMethod)src.VERFAHREN))
                .ForMember(dest => dest.LastBilled, opt => opt.MapFrom(src => DateTimeParser.Parse(src.LASTDATE, string.Empty)))
                .ForMember(dest => dest.BankName, opt => opt.MapFrom(src => src.BANK))
                .ForMember(dest => dest.BankPstCd, opt => opt.MapFrom(src => src.BANKPLZ))
                .ForMember(dest => dest.BankTwnNm, opt => opt.MapFrom(src => src.BANKORT))
                .ForMember(dest => dest.HolderName, opt => opt.MapFrom(src => ToName(src.INHABERV, src.INHABERN)))
                .ForMember(dest => dest.HolderAddr2, opt => opt.MapFrom(src => src.INHABER2))
                .ForMember(dest => dest.HolderAddr3, opt => opt.MapFrom(src => src.INHABER3))
                .ForMember(dest => dest.HolderPstCd, opt => opt.MapFrom(src => src.INHABERPLZ))
                .ForMember(dest => dest.HolderTwnNm, opt => opt.MapFrom(src => src.INHABERORT));

            // The period cast follows the same unchecked enum rule, and NextBillingDate is given
            // the current time at map time as its extra argument.
            CreateMap<TBList, LsvList>()
                .ForMember(dest => dest.Name, opt => opt.MapFrom(src => src.NAME))
                .ForMember(dest => dest.BillingPeriode, opt => opt.MapFrom(src => (LSVPeriod)src.PERIODE))
                .ForMember(dest => dest.NextBillingDate, opt => opt.MapFrom(src => DateTimeParser.Parse(src.NEXTRUN, DateTime.Now)));

            // Amount passes through ConvertToDecimal, so it ends up rounded to two decimal places.
            CreateMap<TBCustomerList, LsvPayerList>()
                .ForMember(dest => dest.Currency, opt => opt.MapFrom(src => src.WAEHRUNG))
                .ForMember(dest => dest.Message, opt => opt.MapFrom(src => src.MESSAGE))
                .ForMember(dest => dest.AdditionalText, opt => opt.MapFrom(src => src.ZUSATZ))
                .ForMember(dest => dest.Amount, opt => opt.MapFrom(src => ConvertToDecimal(src.BETRAG)));

            // HolderName joins VORNAME and NAME through ToName, and KONTO lands in Iban. Amount
            // and AmountPaid both pass through ConvertToDecimal, and the source member's type
            // decides which overload is used: a nullable source takes the overload that keeps
            // null.
            CreateMap<TBOrder, LsvOrder>()
                .ForMember(dest => dest.OrderNumber, opt => opt.MapFrom(src => src.DSN))
                .ForMember(dest => dest.Created, opt => opt.MapFrom(src => DateTimeParser.Parse(src.CREATEDATE, src.CREATETIME, DateTime.Now)))
                .ForMember(dest => dest.DueDate, opt => opt.MapFrom(src => DateTimeParser.Parse(src.TERMIN, DateTime.Now)))
                .ForMember(dest => dest.Updated, opt => opt.MapFrom(src => DateTimeParser.Parse(src.UPDATEDATE, src.UPDATETIME)))
                .ForMember(dest => dest.LsvCreationDate, opt => opt.MapFrom(src => DateTimeParser.Parse(src.ERSTELLT, string.Empty)))
                .ForMember(dest => dest.Paid, opt => opt.MapFrom(src => DateTimeParser.Parse(src.BEZAHLT, string.Empty)))
                .ForMember(dest => dest.HolderName, opt => opt.MapFrom(src => ToName(src.VORNAME, src.NAME)))
                .ForMember(dest => dest.HolderAddr2, opt => opt.MapFrom(src => src.ADRESSE2))
                .ForMember(dest => dest.HolderAddr3, opt => opt.MapFrom(src => src.ADRESSE3))
                .ForMember(dest => dest.HolderPstCd, opt => opt.MapFrom(src => src.PLZ))
                .ForMember(dest => dest.HolderTwnNm, opt => opt.MapFrom(src => src.ORT))
                .ForMember(dest => dest.Iban, opt => opt.MapFrom(src => src.KONTO))
                .ForMember(dest => dest.BcNummber, opt => opt.MapFrom(src => src.BCNUMMER))
                .ForMember(dest => dest.LsvMethod, opt => opt.MapFrom(src => (LSVMethod)src.VERFAHREN))
                .ForMember(dest => dest.Currency, opt => opt.MapFrom(src => src.WAEHRUNG))
                .ForMember(dest => dest.Amount, opt => opt.MapFrom(src => ConvertToDecimal(src.BETRAG)))
                .ForMember(dest => dest.AmountPaid, opt => opt.MapFrom(src => ConvertToDecimal(src.BETRAGBEZAHLT)))
                .ForMember(dest => dest.Message1, opt => opt.MapFrom(src => src.MESSAGE1))
                .ForMember(dest => dest.Message2, opt => opt.MapFrom(src => src.MESSAGE2))
                .ForMember(dest => dest.Message3, opt => opt.MapFrom(src => src.MESSAGE3))
                .ForMember(dest => dest.Message4, opt => opt.MapFrom(src => src.MESSAGE4))
                .ForMember(dest => dest.AdditionalText, opt => opt.MapFrom(src => src.ZUSATZ));


        }

        /// <summary>
        /// Keeps a missing amount missing, so null returns null rather than zero. A present value
        /// is converted to decimal and rounded to two places with midpoints going away from zero.
        /// For example, 2.675 stored as a double first becomes the decimal 2.675 and then rounds to
        /// 2.68, and -0.005 becomes -0.01. Convert.ToDecimal throws OverflowException for NaN,
        /// infinity or magnitudes beyond the decimal range.
        /// </summary>
        private decimal? ConvertToDecimal(double? doubleValue)
        {
            if (doubleValue.HasValue)
            {
                return Math.Round(Convert.ToDecimal(doubleValue.Value), 2, MidpointRounding.AwayFromZero);
            }

            return null;
        }

        /// <summary>
        /// Applies the same rounding to non-nullable sources. For example, 10.125 becomes 10.13,
        /// where banker's rounding would give 10.12.
        /// </summary>
        private decimal ConvertToDecimal(double doubleValue)
        {
            return Math.Round(Convert.ToDecimal(doubleValue), 2, MidpointRounding.AwayFromZero);
        }

        /// <summary>
        /// Trims each part, treating null as empty, joins the parts with one space and trims again,
        /// so a missing part leaves no stray space. For example, " A " and null give "A", and two
        /// nulls give an empty string. The joined result then passes through TrimToMaxLength with
        /// 70.
        /// </summary>
        private string ToName(string firstName, string name)
        {
            return $"{(firstName ?? string.Empty).Trim()} {(name ?? string.Empty).Trim()}".Trim().TrimToMaxLength(70);
        }
    }
}

/*
 * Converts strings into the enumerations of this namespace. Each enum gets a pair of static
 * converters: a plain form that takes a fallback value and a nullable form that takes none. Each
 * pair keeps the enum's Type in a private static field and passes the string, that Type and the
 * caller's flags to the ToEnum or ToNullableEnum routine inherited from EnumerationHelper<Enum>,
 * which does the parsing. Only the order lifecycle converters do work of their own first: they
 * route the string through FixOrderLifecycleState, so two names that OrderLifecycleStates does not
 * declare are read as Transmitted. All members are static and the class holds no instance state.
 */
using System;
using System.Linq;
using Sellaza.Welletro.Common.DataContracts;
using Sellaza.Welletro.Common.Constants;
using Sellaza.Welletro.DotNetExtensions;

namespace Sellaza.Welletro.Core.Service.DataContracts
{
    /// <summary>
    /// Helper routines to convert strings to and from enumeration values.
    /// </summary>
    public abstract class EnumHelperCore : Sellaza.Welletro.Common.Constants.EnumerationHelper<Enum>
    {
        /// <summary>
        /// Type object passed to the inherited parser on every PostalAddressPurposes conversion. It
        /// is looked up once, when the class is initialized, not on each call. Every other ...Type
        /// field below follows the same pattern for its own enum.
        /// </summary>
        private static Type PostalAddressPurposesType = typeof(Sellaza.Welletro.Core.Service.DataContracts.PostalAddressPurposes);
        /// <summary>
        /// Parses val as PostalAddressPurposes. defVal and safe are forwarded unchanged, so the
        /// inherited ToEnum decides what an empty, null or unknown string yields. Each non-nullable
        /// To... method below has this same shape.
        /// </summary>
        public static Sellaza.Welletro.Core.Service.DataContracts.PostalAddressPurposes ToPostalAddressPurposes(string val, Sellaza.Welletro.Core.Service.DataContracts.PostalAddressPurposes? defVal, bool safe)
        {
            return ToEnum<Sellaza.Welletro.Core.Service.DataContracts.PostalAddressPurposes>(val, PostalAddressPurposesType, defVal, safe);
        }
        /// <summary>
        /// Nullable counterpart with no fallback argument; the inherited ToNullableEnum decides
        /// when the result is null. The ToNullable... methods below share this shape.
        /// </summary>
        public static Sellaza.Welletro.Core.Service.DataContracts.PostalAddressPurposes? ToNullablePostalAddressPurposes(string val, bool safe)
        {
            return ToNullableEnum<Sellaza.Welletro.Core.Service.DataContracts.PostalAddressPurposes>(val, PostalAddressPurposesType, safe);
        }
        private static Type ScopeStateType = typeof(Sellaza.Welletro.Core.Service.DataContracts.ScopeState);
        public static Sellaza.Welletro.Core.Service.DataContracts.ScopeState ToScopeState(string val, Sellaza.Welletro.Core.Service.DataContracts.ScopeState? defVal, bool safe)
        {
            return ToEnum<Sellaza.Welletro.Core.Service.DataContracts.ScopeState>(val, ScopeStateType, defVal, safe);
        }
        public static Sellaza.Welletro.Core.Service.DataContracts.ScopeState? ToNullableScopeState(string val, bool safe)
        {
            return ToNullableEnum<Sellaza.Welletro.Core.Service.DataContracts.ScopeState>(val, ScopeStateType, safe);
        }
        /// <summary>
        /// Cached Type for OrderLifecycleStates. Both converters for this enum normalize the string
        /// with FixOrderLifecycleState before it reaches the parser.
        /// </summary>
        private static Type OrderLifecycleStatesType = typeof(Sellaza.Welletro.Core.Service.DataContracts.OrderLifecycleStates);
        public static Sellaza.Welletro.Core.Service.DataContracts.OrderLifecycleStates ToOrderLifecycleStates(string val, Sellaza.Welletro.Core.Service.DataContracts.OrderLifecycleStates? defVal, bool safe)
        {
            // Normalization happens before parsing, so passing "TransmittedAck" gives the same
            // result as passing "Transmitted" itself. Any other string, including null, reaches
            // ToEnum as given.
            return ToEnum<Sellaza.Welletro.Core.Service.DataContracts.OrderLifecycleStates>(FixOrderLifecycleState(val), OrderLifecycleStatesType, defVal, safe);
        }
        public static Sellaza.Welletro.Core.Service.DataContracts.OrderLifecycleStates? ToNullableOrderLifecycleStates(string val, bool safe)
        {
            // Same normalization as ToOrderLifecycleStates, so the plain and nullable forms agree
            // on the two extra names.
            return ToNullableEnum<Sellaza.Welletro.Core.Service.DataContracts.OrderLifecycleStates>(FixOrderLifecycleState(val), OrderLifecycleStatesType, safe);
        }
        /// <summary>
        /// Maps "TransmittedAck" and "TransmittedNak", which are not members of
        /// OrderLifecycleStates, onto the name of Transmitted. ToString on an enum value yields the
        /// member name, so the result is exactly "Transmitted". Matching uses string ==, which is
        /// ordinal and case-sensitive: "transmittedack" or " TransmittedAck" pass through
        /// untouched, as does null.
        /// </summary>
        private static string FixOrderLifecycleState(string val)
        {
            // Example: "TransmittedNak" becomes "Transmitted" and is then parsed as
            // OrderLifecycleStates.Transmitted. That member has the value 3 by declaration order,
            // since the enum assigns no explicit numbers.
            if (val == "TransmittedAck") return Sellaza.Welletro.Core.Service.DataContracts.OrderLifecycleStates.Transmitted.ToString();
            else if (val == "TransmittedNak") return Sellaza.Welletro.Core.Service.DataContracts.OrderLifecycleStates.Transmitted.ToString();
            else return val;
        }

        /// <summary>
        /// ExchangeRateType declares no explicit numbers, so its members run from Ask = 0 to Custom
        /// = 4 in declaration order. Reordering the enum changes the integer each name stands for.
        /// </summary>
        private static Type ExchangeRateTypeType = typeof(Sellaza.Welletro.Core.Service.DataContracts.ExchangeRateType);
        public static Sellaza.Welletro.Core.Service.DataContracts.ExchangeRateType ToExchangeRateType(string val, Sellaza.Welletro.Core.Service.DataContracts.ExchangeRateType? defVal, bool safe)
        {
            return ToEnum<Sellaza.Welletro.Core.Service.DataContracts.ExchangeRateType>(val, ExchangeRateTypeType, defVal, safe);
        }
        public static Sellaza.Welletro.Core.Service.DataContracts.ExchangeRateType? ToNullableExchangeRateType(string val, bool safe)
        {
            return ToNullableEnum<Sellaza.Welletro.Core.Service.DataContracts.ExchangeRateType>(val, ExchangeRateTypeType, safe);
        }
        /// <summary>
        /// ArrangementLifecycleStates starts at Effective = 1 and has no member valued 0. This
        /// means default(ArrangementLifecycleStates) is not a named value, which matters when
        /// choosing defVal.
        /// </summary>
        private static Type ArrangementLifecycleStatesType = typeof(Sellaza.Welletro.Core.Service.DataContracts.ArrangementLifecycleStates);
        public static Sellaza.Welletro.Core.Service.DataContracts.ArrangementLifecycleStates ToArrangementLifecycleStates(string val, Sellaza.Welletro.Core.Service.DataContracts.ArrangementLifecycleStates? defVal, bool safe)
        {
            return ToEnum<Sellaza.Welletro.Core.Service.DataContracts.ArrangementLifecycleStates>(val, ArrangementLifecycleStatesType, defVal, safe);
        }
        public static Sellaza.Welletro.Core.Service.DataContracts.ArrangementLifecycleStates? ToNullableArrangementLifecycleStates(string val, bool safe)
        {
            return ToNullableEnum<Sellaza.Welletro.Core.Service.DataContracts.ArrangementLifecycleStates>(val, ArrangementLifecycleStatesType, safe);
        }
        /// <summary>
        /// MeasurementUnits members are short, case-distinct names such as m, mt and min. Whether
        /// "M" finds m depends on how the inherited parser handles case, so pass the exact member
        /// name.
        /// </summary>
        private static Type MeasurementUnitsType = typeof(Sellaza.Welletro.Core.Service.DataContracts.MeasurementUnits);
        public static Sellaza.Welletro.Core.Service.DataContracts.MeasurementUnits ToMeasurementUnits(string val, Sellaza.Welletro.Core.Service.DataContracts.MeasurementUnits? defVal, bool safe)
        {
            return ToEnum<Sellaza.Welletro.Core.Service.DataContracts.MeasurementUnits>(val, MeasurementUnitsType, defVal, safe);
        }
        public static Sellaza.Welletro.Core.Service.DataContracts.MeasurementUnits? ToNullableMeasurementUnits(string val, bool safe)
        {
            return ToNullableEnum<Sellaza.Welletro.Core.Service.DataContracts.MeasurementUnits>(val, MeasurementUnitsType, safe);
        }
        /// <summary>
        /// Periodicities reuses names that also appear in MeasurementUnits (d, w, mt, y). The two
        /// are separate types, and the Type passed here decides which enum a string like "mt"
        /// becomes.
        /// </summary>
        private static Type PeriodicitiesType = typeof(Sellaza.Welletro.Core.Service.DataContracts.Periodicities);
        public static Sellaza.Welletro.Core.Service.DataContracts.Periodicities ToPeriodicities(string val, Sellaza.Welletro.Core.Service.DataContracts.Periodicities? defVal, bool safe)
        {
            return ToEnum<Sellaza.Welletro.Core.Service.DataContracts.Periodicities>(val, PeriodicitiesType, defVal, safe);
        }
        public static Sellaza.Welletro.Core.Service.DataContracts.Periodicities? ToNullablePeriodicities(string val, bool safe)
        {
            return ToNullableEnum<Sellaza.Welletro.Core.Service.DataContracts.Periodicities>(val, PeriodicitiesType, safe);
        }
        /// <summary>
        /// SpecialFunctions numbers its members implicitly, from President = 0 up to
        /// InstructorOrTrainer = 5.
        /// </summary>
        private static Type SpecialFunctionsType = typeof(Sellaza.Welletro.Core.Service.DataContracts.SpecialFunctions);
        public static Sellaza.Welletro.Core.Service.DataContracts.SpecialFunctions ToSpecialFunctions(string val, Sellaza.Welletro.Core.Service.DataContracts.SpecialFunctions? defVal, bool safe)
        {
            return ToEnum<Sellaza.Welletro.Core.Service.DataContracts.SpecialFunctions>(val, SpecialFunctionsType, defVal, safe);
        }
        public static Sellaza.Welletro.Core.Service.DataContracts.SpecialFunctions? ToNullableSpecialFunctions(string val, bool safe)
        {
            return ToNullableEnum<Sellaza.Welletro.Core.Service.DataContracts.SpecialFunctions>(val, SpecialFunctionsType, safe);
        }
        private static Type MembershipTypesType = typeof(Sellaza.Welletro.Core.Service.DataContracts.MembershipTypes);
        public static Sellaza.Welletro.Core.Service.DataContracts.MembershipTypes ToMembershipTypes(string val, Sellaza.Welletro.Core.Service.DataContracts.MembershipTypes? defVal, bool safe)
        {
            return ToEnum<Sellaza.Welletro.Core.Service.DataContracts.MembershipTypes>(val, MembershipTypesType, defVal, safe);
        }
        public static Sellaza.Welletro.Core.Service.DataContracts.MembershipTypes? ToNullableMembershipTypes(string val, bool safe)
        {
            return ToNullableEnum<Sellaza.Welletro.Core.Service.DataContracts.MembershipTypes>(val, MembershipTypesType, safe);
        }
        /// <summary>
        /// VATRates member names contain underscores (for example CH_Standard), so the string must
        /// carry them exactly as declared.
        /// </summary>
        private static Type VATRatesType = typeof(Sellaza.Welletro.Core.Service.DataContracts.VATRates);
        public static Sellaza.Welletro.Core.Service.DataContracts.VATRates ToVATRates(string val, Sellaza.Welletro.Core.Service.DataContracts.VATRates? defVal, bool safe)
        {
            return ToEnum<Sellaza.Welletro.Core.Service.DataContracts.VATRates>(val, VATRatesType, defVal, safe);
        }
        public static Sellaza.Welletro.Core.Service.DataContracts.VATRates? ToNullableVATRates(string val, bool safe)
        {
            return ToNullableEnum<Sellaza.Welletro.Core.Service.DataContracts.VATRates>(val, VATRatesType, safe);
        }
        /// <summary>
        /// EDocumentTypes jumps from CertificateOfInterestsEarned = 6 to Other = 9, so 7 and 8 are
        /// not named members.
        /// </summary>
        private static Type EDocumentTypesType = typeof(Sellaza.Welletro.Core.Service.DataContracts.EDocumentTypes);
        public static Sellaza.Welletro.Core.Service.DataContracts.EDocumentTypes ToEDocumentTypes(string val, Sellaza.Welletro.Core.Service.DataContracts.EDocumentTypes? defVal, bool safe)
        {
            return ToEnum<Sellaza.Welletro.Core.Service.DataContracts.EDocumentTypes>(val, EDocumentTypesType, defVal, safe);
        }
        public static Sellaza.Welletro.Core.Service.DataContracts.EDocumentTypes? ToNullableEDocumentTypes(string val, bool safe)
        {
            return ToNullableEnum<Sellaza.Welletro.Core.Service.DataContracts.EDocumentTypes>(val, EDocumentTypesType, safe);
        }
        /// <summary>
        /// InterestCalculationMethods starts at 1, like DayCountRules below, so neither has a named
        /// zero value.
        /// </summary>
        private static Type InterestCalculationMethodsType = typeof(Sellaza.Welletro.Core.Service.DataContracts.InterestCalculationMethods);
        public static Sellaza.Welletro.Core.Service.DataContracts.InterestCalculationMethods ToInterestCalculationMethods(string val, Sellaza.Welletro.Core.Service.DataContracts.InterestCalculationMethods? defVal, bool safe)
        {
            return ToEnum<Sellaza.Welletro.Core.Service.DataContracts.InterestCalculationMethods>(val, InterestCalculationMethodsType, defVal, safe);
        }
        public static Sellaza.Welletro.Core.Service.DataContracts.InterestCalculationMethods? ToNullableInterestCalculationMethods(string val, bool safe)
        {
            return ToNullableEnum<Sellaza.Welletro.Core.Service.DataContracts.InterestCalculationMethods>(val, InterestCalculationMethodsType, safe);
        }
        private static Type DayCountRulesType = typeof(Sellaza.Welletro.Core.Service.DataContracts.DayCountRules);
        public static Sellaza.Welletro.Core.Service.DataContracts.DayCountRules ToDayCountRules(string val, Sellaza.Welletro.Core.Service.DataContracts.DayCountRules? defVal, bool safe)
        {
            return ToEnum<Sellaza.Welletro.Core.Service.DataContracts.DayCountRules>(val, DayCountRulesType, defVal, safe);
        }
        public static Sellaza.Welletro.Core.Service.DataContracts.DayCountRules? ToNullableDayCountRules(string val, bool safe)
        {
            return ToNullableEnum<Sellaza.Welletro.Core.Service.DataContracts.DayCountRules>(val, DayCountRulesType, safe);
        }
        /// <summary>
        /// CostCategories declares only Unspecified = 0, so that is the only named value a
        /// conversion can produce.
        /// </summary>
        private static Type CostCategoriesType = typeof(Sellaza.Welletro.Core.Service.DataContracts.CostCategories);
        public static Sellaza.Welletro.Core.Service.DataContracts.CostCategories ToCostCategories(string val, Sellaza.Welletro.Core.Service.DataContracts.CostCategories? defVal, bool safe)
        {
            return ToEnum<Sellaza.Welletro.Core.Service.DataContracts.CostCategories>(val, CostCategoriesType, defVal, safe);
        }
        public static Sellaza.Welletro.Core.Service.DataContracts.CostCategories? ToNullableCostCategories(string val, bool safe)
        {
            return ToNullableEnum<Sellaza.Welletro.Core.Service.DataContracts.CostCategories>(val, CostCategoriesType, safe);
        }
        /// <summary>
        /// The converters for Operations are named in the singular, ToOperation and
        /// ToNullableOperation. Operations is a [Flags] enum (None 0, Create 1, Update 2, Delete
        /// 4), so a combined value such as 3 means Create | Update. The inherited parser decides
        /// how a combined string is read.
        /// </summary>
        private static Type OperationType = typeof(Sellaza.Welletro.Core.Service.DataContracts.Operations);
        public static Sellaza.Welletro.Core.Service.DataContracts.Operations ToOperation(string val, Sellaza.Welletro.Core.Service.DataContracts.Operations? defVal, bool safe)
        {
            return ToEnum<Sellaza.Welletro.Core.Service.DataContracts.Operations>(val, OperationType, defVal, safe);
        }
        public static Sellaza.Welletro.Core.Service.DataContracts.Operations? ToNullableOperation(string val, bool safe)
        {
            return ToNullableEnum<Sellaza.Welletro.Core.Service.DataContracts.Operations>(val, OperationType, safe);
        }
        /// <summary>
        /// OperationState has two implicit members, Success = 0 and Fail = 1.
        /// </summary>
        private static Type OperationStateType = typeof(Sellaza.Welletro.Core.Service.DataContracts.OperationState);
        public static Sellaza.Welletro.Core.Service.DataContracts.OperationState ToOperationState(string val, Sellaza.Welletro.Core.Service.DataContracts.OperationState? defVal, bool safe)
        {
            return ToEnum<Sellaza.Welletro.Core.Service.DataContracts.OperationState>(val, OperationStateType, defVal, safe);
        }
        public static Sellaza.Welletro.Core.Service.DataContracts.OperationState? ToNullableOperationState(string val, bool safe)
        {
            return ToNullableEnum<Sellaza.Welletro.Core.Service.DataContracts.OperationState>(val, OperationStateType, safe);
        }


    }
}

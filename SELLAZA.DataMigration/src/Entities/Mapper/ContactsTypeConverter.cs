/*
 * Converts a value to a requested type using a fixed table of source-to-destination type pairs,
 * each tied to one System.Convert or ToString call. Convert returns the value unchanged when its
 * runtime type already equals the target type. Otherwise it applies the rule registered for that
 * exact pair.
 */
using SELLAZA.DataMigration.Utils.Mapper;
using System;
using System.Collections.Generic;
using System.Linq;

namespace SELLAZA.DataMigration.Entities.Mapper
{
    public class ContactsTypeConverter : ITypeConverter
    {
        /// <summary>
        /// Keys are Rule structs compared by their two Type fields. Adding the same pair twice
        /// would make Add throw in the constructor.
        /// </summary>
        private readonly Dictionary<Rule, Func<object, object>> conevriosnRules = new Dictionary<Rule, Func<object, object>>();

        public ContactsTypeConverter()
        {
            conevriosnRules.Clear();
            conevriosnRules.Add(new Rule(typeof(Guid), typeof(String)), FromGuidToString);
            // Narrowing is checked: an int of 40000 throws OverflowException instead of wrapping.
            conevriosnRules.Add(new Rule(typeof(int), typeof(short)), FromAnyToInt16);
            // Boxed nullable values arrive as their underlying type, so sources are keyed as int,
            // short or bool, while destinations may be nullable, as in int to int?.
            conevriosnRules.Add(new Rule(typeof(int), typeof(int?)), FromAnyToInt32);
            conevriosnRules.Add(new Rule(typeof(short), typeof(string)), FromAnyToString);
            conevriosnRules.Add(new Rule(typeof(int), typeof(string)), FromAnyToString);
            conevriosnRules.Add(new Rule(typeof(short), typeof(int?)), FromAnyToInt32);
            conevriosnRules.Add(new Rule(typeof(bool), typeof(int?)), FromAnyToInt32);
            // Strings are parsed, so "42" becomes 42, while an empty or non-numeric string throws
            // FormatException.
            conevriosnRules.Add(new Rule(typeof(string), typeof(int?)), FromAnyToInt32);
            conevriosnRules.Add(new Rule(typeof(string), typeof(int)), FromAnyToInt32);
            // True converts to 1 and false to 0.
            conevriosnRules.Add(new Rule(typeof(bool), typeof(int)), FromAnyToInt32);
            conevriosnRules.Add(new Rule(typeof(bool), typeof(bool?)), FromAnyToInBool);
            conevriosnRules.Add(new Rule(typeof(double), typeof(float)), FromAnyToSingle);
            conevriosnRules.Add(new Rule(typeof(double), typeof(float?)), FromAnyToSingle);
            conevriosnRules.Add(new Rule(typeof(short), typeof(int)), FromAnyToInt32);
            // Throws OverflowException for NaN, infinities or values beyond the decimal range.
            conevriosnRules.Add(new Rule(typeof(double), typeof(decimal?)), FromDoubleToDecimal);
        }

        private object FromAnyToString(object sourceVal)
        {
            return sourceVal + ""; // null check
        }

        private object FromAnyToInBool(object sourceVal)
        {
            return System.Convert.ToBoolean(sourceVal);
        }

        private object FromAnyToSingle(object sourceVal)
        {
            return System.Convert.ToSingle(sourceVal);
        }

        private object FromAnyToInt16(object sourceVal)
        {
            return System.Convert.ToInt16(sourceVal);
        }

        private object FromAnyToInt32(object sourceVal)
        {
            return System.Convert.ToInt32(sourceVal);
        }

        private object FromGuidToString(object sourceVal)
        {
            return sourceVal.ToString();
        }

        private object FromDoubleToDecimal(object sourceVal)
        {
            return System.Convert.ToDecimal(sourceVal);
        }

        public object Convert(object from, Type type)
        {
            if (from == null)
            {
                throw new Exception("Cannot convert from null");
            }

            // The search compares exact runtime types. When no pair matches and the types differ,
            // the default entry's delegate is null, and calling it throws NullReferenceException.
            var conevriosnRule = conevriosnRules.FirstOrDefault(k => k.Key.From == from.GetType() && k.Key.To == type);
            // This check runs after the lookup, so a value already of the target type, such as a
            // string headed for a string property, is returned as is even without a rule.
            if (from != null && type == from.GetType())
                return from;

            return conevriosnRule.Value(from);
        }

        private struct Rule
        {
            public Rule(Type from, Type to)
            {
                this.From = from;
                this.To = to;
            }

            public Type From { get; }
            public Type To { get; }
        }
    }
}

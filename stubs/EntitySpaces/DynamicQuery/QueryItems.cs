// Stand-in for EntitySpaces (EntitySpaces.DynamicQuery), written from its callers in this tree:
// the column items, comparisons, order-by and join items the dynamic query API is built from.
using System;
using System.Collections;
using System.Collections.Generic;

namespace EntitySpaces.DynamicQuery
{
    public enum esSystemType
    {
        Boolean,
        Byte,
        ByteArray,
        DateTime,
        Decimal,
        Double,
        Guid,
        Int16,
        Int32,
        Int64,
        String
    }

    public enum esQueryType
    {
        StoredProcedure,
        Text,
        ByPrimaryKey
    }

    public enum esOrderByDirection
    {
        Ascending,
        Descending
    }

    internal enum esJoinType
    {
        InnerJoin,
        LeftJoin
    }

    /// <summary>One column of a query, as selected, compared, grouped or ordered.</summary>
    [Serializable]
    public class esQueryItem
    {
        internal readonly esDynamicQuerySerializable Query;
        internal readonly string ColumnName;
        internal readonly esSystemType SystemType;
        internal string Alias;
        internal string Function;
        internal bool IsDistinct;
        internal bool IsLength;
        internal int? RoundDigits;

        public esQueryItem(esDynamicQuerySerializable query, string columnName, esSystemType type)
        {
            Query = query;
            ColumnName = columnName;
            SystemType = type;
        }

        public esQueryItem As(string alias) { Alias = alias; return this; }
        public esQueryItem Count() { Function = "COUNT"; return this; }
        public esQueryItem Sum() { Function = "SUM"; return this; }
        public esQueryItem Max() { Function = "MAX"; return this; }
        public esQueryItem Min() { Function = "MIN"; return this; }
        public esQueryItem Distinct() { IsDistinct = true; return this; }
        public esQueryItem Length() { IsLength = true; return this; }
        public esQueryItem Round(int digits) { RoundDigits = digits; return this; }

        public esOrderByItem Ascending { get { return new esOrderByItem(this, esOrderByDirection.Ascending); } }
        public esOrderByItem Descending { get { return new esOrderByItem(this, esOrderByDirection.Descending); } }

        public esComparison Equal(object value) { return new esComparison(this, "=", value); }
        public esComparison NotEqual(object value) { return new esComparison(this, "<>", value); }
        public esComparison GreaterThan(object value) { return new esComparison(this, ">", value); }
        public esComparison GreaterThanOrEqual(object value) { return new esComparison(this, ">=", value); }
        public esComparison LessThan(object value) { return new esComparison(this, "<", value); }
        public esComparison LessThanOrEqual(object value) { return new esComparison(this, "<=", value); }
        public esComparison Like(object value) { return new esComparison(this, "LIKE", value); }
        public esComparison IsNull() { return new esComparison(this, "IS NULL", null); }
        public esComparison IsNotNull() { return new esComparison(this, "IS NOT NULL", null); }
        public esComparison In(params object[] values) { return new esComparison(this, "IN", Flatten(values)); }
        public esComparison NotIn(params object[] values) { return new esComparison(this, "NOT IN", Flatten(values)); }
        public esComparison In(esDynamicQuerySerializable subQuery) { return new esComparison(this, "IN", subQuery); }
        public esComparison NotIn(esDynamicQuerySerializable subQuery) { return new esComparison(this, "NOT IN", subQuery); }

        public static esComparison operator ==(esQueryItem item, esQueryItem value) { return item.Equal(value); }
        public static esComparison operator !=(esQueryItem item, esQueryItem value) { return item.NotEqual(value); }
        public static esComparison operator ==(esQueryItem item, object value) { return item.Equal(value); }
        public static esComparison operator !=(esQueryItem item, object value) { return item.NotEqual(value); }
        public static esComparison operator >(esQueryItem item, object value) { return item.GreaterThan(value); }
        public static esComparison operator <(esQueryItem item, object value) { return item.LessThan(value); }
        public static esComparison operator >=(esQueryItem item, object value) { return item.GreaterThanOrEqual(value); }
        public static esComparison operator <=(esQueryItem item, object value) { return item.LessThanOrEqual(value); }

        public override bool Equals(object obj) { return ReferenceEquals(this, obj); }
        public override int GetHashCode() { return base.GetHashCode(); }

        /// <summary>Lists, arrays and other sequences passed as one argument count as their elements.</summary>
        internal static List<object> Flatten(IEnumerable values)
        {
            var result = new List<object>();
            foreach (var value in values)
            {
                if (value is IEnumerable && !(value is string) && !(value is byte[]))
                    result.AddRange(Flatten((IEnumerable)value));
                else
                    result.Add(value);
            }
            return result;
        }
    }

    /// <summary>A where/on condition: a column compared with a value, column, list or sub-query, or an AND/OR group.</summary>
    [Serializable]
    public class esComparison
    {
        internal readonly esQueryItem Item;
        internal readonly string Operator;
        internal readonly object Value;
        internal readonly string Conjunction;
        internal readonly List<esComparison> Items;

        internal esComparison(esQueryItem item, string op, object value)
        {
            Item = item;
            Operator = op;
            Value = value;
        }

        internal esComparison(string conjunction, IEnumerable<esComparison> items)
        {
            Conjunction = conjunction;
            Items = new List<esComparison>(items);
        }

        public static esComparison operator &(esComparison left, esComparison right)
        {
            return new esComparison("AND", new[] { left, right });
        }

        public static esComparison operator |(esComparison left, esComparison right)
        {
            return new esComparison("OR", new[] { left, right });
        }

        /// <summary>Lets callers write || and &amp;&amp;: both sides always go into the condition.</summary>
        public static bool operator true(esComparison comparison) { return false; }
        public static bool operator false(esComparison comparison) { return false; }

        public static explicit operator esComparisonData(esComparison comparison)
        {
            return new esComparisonData
            {
                Column = new esColumnItem { Name = comparison.Item is null ? null : comparison.Item.ColumnName },
                Value = comparison.Value
            };
        }

        public class esComparisonData
        {
            public esColumnItem Column;
            public object Value;
        }
    }

    [Serializable]
    public class esColumnItem
    {
        public string Name { get; set; }
    }

    [Serializable]
    public class esOrderByItem
    {
        internal readonly esQueryItem Item;
        internal readonly string ColumnName;
        internal readonly esOrderByDirection Direction;

        internal esOrderByItem(esQueryItem item, esOrderByDirection direction)
        {
            Item = item;
            Direction = direction;
        }

        internal esOrderByItem(string columnName, esOrderByDirection direction)
        {
            ColumnName = columnName;
            Direction = direction;
        }
    }

    [Serializable]
    public class esJoinItem
    {
        internal readonly esDynamicQuerySerializable Parent;
        internal readonly esDynamicQuerySerializable Query;
        internal readonly esJoinType JoinType;
        internal readonly List<esComparison> Conditions = new List<esComparison>();

        internal esJoinItem(esDynamicQuerySerializable parent, esDynamicQuerySerializable query, esJoinType joinType)
        {
            Parent = parent;
            Query = query;
            JoinType = joinType;
        }

        public esDynamicQuerySerializable On(params object[] items)
        {
            Conditions.AddRange(esDynamicQuerySerializable.Comparisons(items));
            return Parent;
        }
    }
}

// Stand-in for EntitySpaces (EntitySpaces.DynamicQuery), written from its callers in this tree:
// the query description (select, where, joins, group/order by, top) that esDynamicQuery turns into SQL.
using System;
using System.Collections.Generic;
using EntitySpaces.Interfaces;

namespace EntitySpaces.DynamicQuery
{
    public interface IDynamicQuerySerializableInternal
    {
        string LastQuery { get; }
        List<esComparison> InternalWhereItems { get; }
    }

    /// <summary>Settings of a query: alias in joins, row limit, count only, and the connection it runs on.</summary>
    [Serializable]
    public class DynamicQueryProps
    {
        private esConnection connection;

        public string JoinAlias { get; set; }

        /// <summary>Maximum number of rows; 0 or less means no limit.</summary>
        public int Top { get; set; }

        /// <summary>When true the query returns the row count only (SELECT COUNT(*)).</summary>
        public bool CountAll { get; set; }

        public esConnection Connection
        {
            get
            {
                if (connection == null)
                    connection = new esConnection();
                return connection;
            }
            set { connection = value; }
        }

        public bool HasConnection
        {
            get { return connection != null; }
        }
    }

    [Serializable]
    public abstract class esDynamicQuerySerializable : IDynamicQuerySerializableInternal
    {
        internal readonly List<object> SelectItems = new List<object>();
        internal readonly List<esComparison> WhereItems = new List<esComparison>();
        internal readonly List<esJoinItem> JoinItems = new List<esJoinItem>();
        internal readonly List<esQueryItem> GroupByItems = new List<esQueryItem>();
        internal readonly List<esOrderByItem> OrderByItems = new List<esOrderByItem>();
        internal string lastQuery;
        private readonly DynamicQueryProps props = new DynamicQueryProps();

        public DynamicQueryProps es
        {
            get { return props; }
        }

        protected abstract IMetadata Meta { get; }

        internal IMetadata QueryMeta
        {
            get { return Meta; }
        }

        protected virtual string GetQueryName()
        {
            return GetType().Name;
        }

        public override string ToString()
        {
            return GetQueryName();
        }

        /// <summary>Items: column items, another query (all its columns), or raw SQL written as "&lt;...&gt;".</summary>
        public esDynamicQuerySerializable Select(params object[] items)
        {
            SelectItems.AddRange(items);
            return this;
        }

        /// <summary>Every condition given, here and in earlier calls, must hold.</summary>
        public esDynamicQuerySerializable Where(params object[] items)
        {
            WhereItems.AddRange(Comparisons(items));
            return this;
        }

        public esComparison Or(params object[] items)
        {
            return new esComparison("OR", Comparisons(items));
        }

        public esComparison And(params object[] items)
        {
            return new esComparison("AND", Comparisons(items));
        }

        public esDynamicQuerySerializable OrderBy(params esOrderByItem[] items)
        {
            OrderByItems.AddRange(items);
            return this;
        }

        /// <summary>Orders by a column or alias name of the result.</summary>
        public esDynamicQuerySerializable OrderBy(string columnName, esOrderByDirection direction)
        {
            OrderByItems.Add(new esOrderByItem(columnName, direction));
            return this;
        }

        public esDynamicQuerySerializable GroupBy(params esQueryItem[] items)
        {
            GroupByItems.AddRange(items);
            return this;
        }

        public esJoinItem InnerJoin(esDynamicQuerySerializable query)
        {
            var join = new esJoinItem(this, query, esJoinType.InnerJoin);
            JoinItems.Add(join);
            return join;
        }

        public esJoinItem LeftJoin(esDynamicQuerySerializable query)
        {
            var join = new esJoinItem(this, query, esJoinType.LeftJoin);
            JoinItems.Add(join);
            return join;
        }

        string IDynamicQuerySerializableInternal.LastQuery
        {
            get { return lastQuery; }
        }

        List<esComparison> IDynamicQuerySerializableInternal.InternalWhereItems
        {
            get { return WhereItems; }
        }

        internal static List<esComparison> Comparisons(object[] items)
        {
            var result = new List<esComparison>();
            foreach (var item in esQueryItem.Flatten(items))
            {
                if (item is esComparison)
                    result.Add((esComparison)item);
                else if (item != null)
                    throw new ArgumentException("Not a query condition: " + item);
            }
            return result;
        }

        /// <summary>The generated code converts queries to and from XML for WCF transport, which this stand-in does not offer.</summary>
        public static class SerializeHelper
        {
            public static string ToXml(object query)
            {
                throw new NotSupportedException("Query serialization is not part of the EntitySpaces stand-in.");
            }

            public static object FromXml(string xml, Type type)
            {
                throw new NotSupportedException("Query serialization is not part of the EntitySpaces stand-in.");
            }
        }
    }
}

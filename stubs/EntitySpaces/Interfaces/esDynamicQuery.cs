// Stand-in for EntitySpaces (EntitySpaces.Interfaces), written from its callers in this tree:
// the base of every generated XQuery; it turns the query into parameterised SQL and runs it.
using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.Linq;
using System.Text;
using EntitySpaces.DynamicQuery;

namespace EntitySpaces.Interfaces
{
    [Serializable]
    public abstract class esDynamicQuery : esDynamicQuerySerializable
    {
        public delegate bool QueryLoadedDelegate(esDynamicQuery query, DataTable table);

        /// <summary>Receives the loaded rows (the owning entity or collection fills itself).</summary>
        [NonSerialized]
        public QueryLoadedDelegate OnLoadDelegate;

        public DynamicQueryProps es2
        {
            get { return es; }
        }

        /// <summary>Runs the query and hands the rows to OnLoadDelegate; true when rows came back.</summary>
        public virtual bool Load()
        {
            var table = LoadDataTable();
            if (OnLoadDelegate != null)
                return OnLoadDelegate(this, table);
            return table.Rows.Count > 0;
        }

        public DataTable LoadDataTable()
        {
            var parameters = new esParameters();
            var sql = new esSqlBuilder(this, parameters).BuildSelect(this);
            lastQuery = sql;
            var raw = esDataAccess.Provider(es2.Connection).FillDataTable(es2.Connection, sql, parameters);
            return TypedTable(raw);
        }

        /// <summary>First column of the first row; with es.CountAll the number of matching rows.</summary>
        public object ExecuteScalar()
        {
            var parameters = new esParameters();
            var sql = new esSqlBuilder(this, parameters).BuildSelect(this);
            lastQuery = sql;
            return esDataAccess.Provider(es2.Connection).ExecuteScalar(es2.Connection, sql, parameters);
        }

        /// <summary>Gives the result columns the types of the table columns of the same name; other columns keep what SQLite returned.</summary>
        private DataTable TypedTable(DataTable raw)
        {
            var metas = new List<IMetadata> { QueryMeta };
            metas.AddRange(JoinItems.Select(j => j.Query.QueryMeta));
            var table = new DataTable(GetQueryName());
            foreach (DataColumn rawColumn in raw.Columns)
            {
                var column = metas.Select(m => m.Columns[rawColumn.ColumnName]).FirstOrDefault(c => c != null);
                Type type = column != null ? column.Type : CommonType(raw, rawColumn);
                table.Columns.Add(rawColumn.ColumnName, type);
            }
            foreach (DataRow rawRow in raw.Rows)
            {
                var values = new object[raw.Columns.Count];
                for (int i = 0; i < values.Length; i++)
                    values[i] = esValueConverter.ToType(rawRow[i], table.Columns[i].DataType) ?? DBNull.Value;
                table.Rows.Add(values);
            }
            table.AcceptChanges();
            return table;
        }

        private static Type CommonType(DataTable raw, DataColumn column)
        {
            var types = raw.Rows.Cast<DataRow>().Select(r => r[column]).Where(v => v != DBNull.Value).Select(v => v.GetType()).Distinct().ToList();
            return types.Count == 1 ? types[0] : typeof(object);
        }
    }

    /// <summary>Finds the data provider for a connection.</summary>
    internal static class esDataAccess
    {
        public static IDataProvider Provider(esConnection connection)
        {
            var factory = esProviderFactory.Factory ?? new EntitySpaces.LoaderMT.esDataProviderFactory();
            return factory.GetDataProvider(connection.Provider, connection.ProviderMetadataKey);
        }

        public static esProviderSpecificMetadata Table(IMetadata meta, esConnection connection)
        {
            return meta.GetProviderMetadata(connection.ProviderMetadataKey ?? "SQLITE");
        }
    }

    /// <summary>Builds SELECT statements; every value goes into a parameter named @Column&lt;n&gt;.</summary>
    internal class esSqlBuilder
    {
        private readonly esDynamicQuery root;
        private readonly esParameters parameters;
        private int counter;

        public esSqlBuilder(esDynamicQuery root, esParameters parameters)
        {
            this.root = root;
            this.parameters = parameters;
        }

        private string TableName(esDynamicQuerySerializable query)
        {
            var table = esDataAccess.Table(query.QueryMeta, root.es2.Connection);
            return table.Source ?? table.Destination;
        }

        private string Qualifier(esDynamicQuerySerializable query)
        {
            return "[" + (query.es.JoinAlias ?? TableName(query)) + "]";
        }

        private string From(esDynamicQuerySerializable query)
        {
            return "[" + TableName(query) + "]" + (query.es.JoinAlias != null ? " [" + query.es.JoinAlias + "]" : "");
        }

        private string Expression(esQueryItem item)
        {
            var sql = Qualifier(item.Query) + ".[" + item.ColumnName + "]";
            if (item.IsDistinct)
                sql = "DISTINCT " + sql;
            if (item.IsLength)
                sql = "LENGTH(" + sql + ")";
            if (item.Function != null)
                sql = item.Function + "(" + sql + ")";
            if (item.RoundDigits != null)
                sql = "ROUND(" + sql + ", " + item.RoundDigits.Value.ToString(CultureInfo.InvariantCulture) + ")";
            return sql;
        }

        private string SelectItem(object item)
        {
            var queryItem = item as esQueryItem;
            if (queryItem is object)
                return Expression(queryItem) + " AS [" + (queryItem.Alias ?? queryItem.ColumnName) + "]";
            var query = item as esDynamicQuerySerializable;
            if (query != null)
                return Qualifier(query) + ".*";
            var text = item as string;
            if (text != null && text.StartsWith("<") && text.EndsWith(">"))
                return text.Substring(1, text.Length - 2);
            if (text != null)
                return "[" + text + "]";
            throw new ArgumentException("Not a select item: " + item);
        }

        public string BuildSelect(esDynamicQuerySerializable query)
        {
            var sql = new StringBuilder("SELECT ");
            if (query.es.CountAll)
                sql.Append("COUNT(*)");
            else if (query.SelectItems.Count == 0)
                sql.Append(Qualifier(query)).Append(".*");
            else
                sql.Append(string.Join(", ", query.SelectItems.Select(SelectItem)));
            sql.Append(" FROM ").Append(From(query));
            foreach (var join in query.JoinItems)
            {
                sql.Append(join.JoinType == esJoinType.LeftJoin ? " LEFT JOIN " : " INNER JOIN ").Append(From(join.Query));
                sql.Append(" ON ").Append(Conditions(join.Conditions, "AND"));
            }
            if (query.WhereItems.Count > 0)
                sql.Append(" WHERE ").Append(Conditions(query.WhereItems, "AND"));
            if (query.GroupByItems.Count > 0)
                sql.Append(" GROUP BY ").Append(string.Join(", ", query.GroupByItems.Select(Expression)));
            if (query.OrderByItems.Count > 0 && !query.es.CountAll)
                sql.Append(" ORDER BY ").Append(string.Join(", ", query.OrderByItems.Select(OrderByItem)));
            if (query.es.Top > 0)
                sql.Append(" LIMIT ").Append(query.es.Top.ToString(CultureInfo.InvariantCulture));
            return sql.ToString();
        }

        private string OrderByItem(esOrderByItem item)
        {
            var sql = item.Item is object ? Expression(item.Item) : "[" + item.ColumnName + "]";
            return sql + (item.Direction == esOrderByDirection.Descending ? " DESC" : " ASC");
        }

        private string Conditions(List<esComparison> items, string conjunction)
        {
            if (items.Count == 0)
                return "1=1";
            return string.Join(" " + conjunction + " ", items.Select(Condition));
        }

        private string Condition(esComparison comparison)
        {
            if (comparison.Items != null)
                return "(" + Conditions(comparison.Items, comparison.Conjunction) + ")";

            var left = Expression(comparison.Item);
            switch (comparison.Operator)
            {
                case "IS NULL":
                case "IS NOT NULL":
                    return left + " " + comparison.Operator;
                case "IN":
                case "NOT IN":
                    var subQuery = comparison.Value as esDynamicQuerySerializable;
                    if (subQuery != null)
                        return left + " " + comparison.Operator + " (" + BuildSelect(subQuery) + ")";
                    var values = (List<object>)comparison.Value;
                    return left + " " + comparison.Operator + " (" + string.Join(",", values.Select(v => Parameter(comparison.Item, v))) + ")";
            }

            var other = comparison.Value as esQueryItem;
            if (other is object)
                return left + " " + comparison.Operator + " " + Expression(other);
            if (comparison.Value == null || comparison.Value == DBNull.Value)
            {
                if (comparison.Operator == "=")
                    return left + " IS NULL";
                if (comparison.Operator == "<>")
                    return left + " IS NOT NULL";
            }
            return left + " " + comparison.Operator + Parameter(comparison.Item, comparison.Value);
        }

        private string Parameter(esQueryItem item, object value)
        {
            var name = "@" + item.ColumnName + (++counter).ToString(CultureInfo.InvariantCulture);
            // A text compared with a Guid column means that Guid (SQL Server converts it; SQLite holds the Guid as a blob).
            if (item.SystemType == esSystemType.Guid && value is string)
                value = new Guid((string)value);
            parameters.Add(name, esValueConverter.ToParameter(value));
            return " " + name;
        }
    }
}

// Stand-in for the SQL generation of System.Data.SQLite.EF6: turns Entity Framework's store command trees into SQLite text.
// Each relational node becomes a SELECT over its input bound under the input's variable name; a join flattens the rows of
// its sides into columns named "<side>_<column>", and a property path such as Join1.Extent1.Id reads column "Extent1_Id".
// Values are passed as parameters.
using System.Collections.Generic;
using System.Data.Entity.Core.Common.CommandTrees;
using System.Data.Entity.Core.Metadata.Edm;
using System.Linq;

namespace System.Data.SQLite.EF6
{
    internal sealed class SqlGenerator
    {
        /// <summary>Column name of a source whose rows are single values (the single-row table of DefaultIfEmpty).</summary>
        private const string ValueColumn = "X";

        private readonly SQLiteCommand _command;
        private readonly Dictionary<string, string> _aliases = new Dictionary<string, string>();
        private int _aliasCount;

        public SqlGenerator(SQLiteCommand command)
        {
            _command = command;
        }

        public void Generate(DbCommandTree commandTree)
        {
            foreach (var parameter in commandTree.Parameters)
                _command.Parameters.Add(new SQLiteParameter(parameter.Key, DbTypeOf(parameter.Value)));

            switch (commandTree)
            {
                case DbQueryCommandTree query:
                    _command.CommandText = Select(query.Query, out _);
                    break;

                case DbInsertCommandTree insert:
                    var setClauses = insert.SetClauses.Cast<DbSetClause>().ToList();
                    _command.CommandText = $"INSERT INTO {TargetTable(insert)} ({string.Join(", ", setClauses.Select(s => Quote(((DbPropertyExpression)s.Property).Property.Name)))}) " +
                                           $"VALUES ({string.Join(", ", setClauses.Select(s => Scalar(s.Value)))})";
                    if (insert.Returning != null)
                        _command.CommandText += "; " + Returning(insert, $"{Quote(_aliases[insert.Target.VariableName])}.rowid = last_insert_rowid()");
                    break;

                case DbUpdateCommandTree update:
                    _command.CommandText = $"UPDATE {TargetTable(update)} " +
                                           $"SET {string.Join(", ", update.SetClauses.Cast<DbSetClause>().Select(s => Quote(((DbPropertyExpression)s.Property).Property.Name) + " = " + Scalar(s.Value)))} " +
                                           $"WHERE {Scalar(update.Predicate)}";
                    if (update.Returning != null)
                        _command.CommandText += "; " + Returning(update, string.Join(" AND ", KeyComparisons(update, update.Predicate).Select(Scalar)));
                    break;

                case DbDeleteCommandTree delete:
                    _command.CommandText = $"DELETE FROM {TargetTable(delete)} WHERE {Scalar(delete.Predicate)}";
                    break;

                default:
                    throw new NotSupportedException($"{commandTree.CommandTreeKind} commands are not supported.");
            }
        }

        private string TargetTable(DbModificationCommandTree tree)
        {
            var name = TableName(((DbScanExpression)tree.Target.Expression).Target);
            _aliases[tree.Target.VariableName] = name;
            return Quote(name);
        }

        /// <summary>
        /// The SELECT that reads the store-generated values (a row version the schema's default and triggers set) back from
        /// the row just written: the row is the one the statement changed and the condition names.
        /// </summary>
        private string Returning(DbModificationCommandTree tree, string row)
        {
            var returning = tree is DbInsertCommandTree insert ? insert.Returning : ((DbUpdateCommandTree)tree).Returning;
            var names = ((RowType)returning.ResultType.EdmType).Properties.Select(p => p.Name).ToList();
            var columns = ((DbNewInstanceExpression)returning).Arguments.Select((argument, i) => Scalar(argument) + " AS " + Quote(names[i]));
            return $"SELECT {string.Join(", ", columns)} FROM {Quote(_aliases[tree.Target.VariableName])} WHERE changes() > 0 AND {row}";
        }

        /// <summary>
        /// The comparisons of an update's predicate that name the key: the row version it also compares has changed by then.
        /// </summary>
        private static IEnumerable<DbExpression> KeyComparisons(DbModificationCommandTree tree, DbExpression predicate)
        {
            if (predicate is DbAndExpression and)
                return KeyComparisons(tree, and.Left).Concat(KeyComparisons(tree, and.Right));

            var keys = ((DbScanExpression)tree.Target.Expression).Target.ElementType.KeyMembers.Select(m => m.Name);
            return predicate is DbComparisonExpression comparison && comparison.Left is DbPropertyExpression property && keys.Contains(property.Property.Name)
                ? new[] { predicate }
                : Enumerable.Empty<DbExpression>();
        }

        #region Relational expressions

        /// <summary>
        /// The SELECT statement of a relational expression; columns gets its column paths in result order.
        /// </summary>
        private string Select(DbExpression expression, out List<string> columns)
        {
            string from;
            switch (expression)
            {
                case DbScanExpression scan:
                    var alias = NewAlias();
                    from = Source(scan, alias, out columns);
                    return $"SELECT {ColumnList(alias, columns)} FROM {from}";

                case DbFilterExpression filter:
                    from = From(filter.Input, out columns);
                    return $"SELECT {ColumnList(filter.Input.VariableName, columns)} FROM {from} WHERE {Scalar(filter.Predicate)}";

                case DbSortExpression sort:
                    from = From(sort.Input, out columns);
                    return $"SELECT {ColumnList(sort.Input.VariableName, columns)} FROM {from} ORDER BY {OrderBy(sort.SortOrder)}";

                case DbProjectExpression project:
                    return Project(project, out columns);

                case DbSkipExpression skip:
                    from = From(skip.Input, out columns);
                    return $"SELECT {ColumnList(skip.Input.VariableName, columns)} FROM {from} ORDER BY {OrderBy(skip.SortOrder)} LIMIT -1 OFFSET {Scalar(skip.Count)}";

                case DbLimitExpression limit:
                    if (limit.Argument is DbSortExpression sorted)
                    {
                        from = From(sorted.Input, out columns);
                        return $"SELECT {ColumnList(sorted.Input.VariableName, columns)} FROM {from} ORDER BY {OrderBy(sorted.SortOrder)} LIMIT {Scalar(limit.Limit)}";
                    }

                    if (limit.Argument is DbSkipExpression skipped)
                    {
                        from = From(skipped.Input, out columns);
                        return $"SELECT {ColumnList(skipped.Input.VariableName, columns)} FROM {from} ORDER BY {OrderBy(skipped.SortOrder)} LIMIT {Scalar(limit.Limit)} OFFSET {Scalar(skipped.Count)}";
                    }

                    alias = NewAlias();
                    from = Source(limit.Argument, alias, out columns);
                    return $"SELECT {ColumnList(alias, columns)} FROM {from} LIMIT {Scalar(limit.Limit)}";

                case DbJoinExpression join:
                    return Join(new[] { join.Left, join.Right }, JoinKeyword(join.ExpressionKind), join.JoinCondition, out columns);

                case DbCrossJoinExpression crossJoin:
                    return Join(crossJoin.Inputs, "CROSS JOIN", null, out columns);

                case DbGroupByExpression groupBy:
                    return GroupBy(groupBy, out columns);

                case DbNewInstanceExpression newInstance:
                    return Values(newInstance, out columns);

                // DISTINCT, UNION ALL, EXCEPT and INTERSECT throw here, while the
                // System.Data.SQLite generator translates them.
                default:
                    throw new NotSupportedException($"The expression {expression.ExpressionKind} is not supported.");
            }
        }

        private string Project(DbProjectExpression project, out List<string> columns)
        {
            string from;
            string orderBy = null;
            List<string> inputColumns;

            // A projection over a sort keeps the ORDER BY on its own SELECT, so the order reaches the result.
            if (project.Input.Expression is DbSortExpression sort)
            {
                from = From(sort.Input, out inputColumns);
                _aliases[project.Input.VariableName] = _aliases[sort.Input.VariableName];
                orderBy = OrderBy(sort.SortOrder);
            }
            else
            {
                from = From(project.Input, out inputColumns);
            }

            string selectList;
            if (project.Projection is DbNewInstanceExpression row && row.ResultType.EdmType is RowType rowType)
            {
                var names = rowType.Properties.Select(p => p.Name).ToList();
                columns = names;
                selectList = string.Join(", ", row.Arguments.Select((argument, i) => Scalar(argument) + " AS " + Quote(names[i])));
            }
            else if (project.Projection is DbVariableReferenceExpression)
            {
                columns = inputColumns;
                selectList = ColumnList(project.Input.VariableName, columns);
            }
            else
            {
                throw new NotSupportedException($"The projection {project.Projection.ExpressionKind} is not supported.");
            }

            return $"SELECT {selectList} FROM {from}" + (orderBy == null ? string.Empty : " ORDER BY " + orderBy);
        }

        private string Join(IList<DbExpressionBinding> inputs, string keyword, DbExpression condition, out List<string> columns)
        {
            var sources = new List<string>();
            var selectList = new List<string>();
            columns = new List<string>();
            foreach (var input in inputs)
            {
                sources.Add(From(input, out var inputColumns));
                foreach (var column in inputColumns)
                {
                    var flat = column.Length == 0 ? input.VariableName : input.VariableName + "_" + column;
                    columns.Add(flat);
                    selectList.Add($"{Quote(input.VariableName)}.{Quote(ColumnName(column))} AS {Quote(flat)}");
                }
            }

            return $"SELECT {string.Join(", ", selectList)} FROM {string.Join(" " + keyword + " ", sources)}" +
                   (condition == null ? string.Empty : " ON " + Scalar(condition));
        }

        private static string JoinKeyword(DbExpressionKind kind)
        {
            switch (kind)
            {
                case DbExpressionKind.InnerJoin: return "INNER JOIN";
                case DbExpressionKind.LeftOuterJoin: return "LEFT OUTER JOIN";
                case DbExpressionKind.FullOuterJoin: return "FULL OUTER JOIN";
                default: throw new NotSupportedException($"The join {kind} is not supported.");
            }
        }

        private string GroupBy(DbGroupByExpression groupBy, out List<string> columns)
        {
            var input = groupBy.Input;
            _aliases[input.VariableName] = input.VariableName;
            _aliases[input.GroupVariableName] = input.VariableName;
            var from = Source(input.Expression, input.VariableName, out _);

            var rowType = (RowType)((CollectionType)groupBy.ResultType.EdmType).TypeUsage.EdmType;
            columns = rowType.Properties.Select(p => p.Name).ToList();

            var keys = groupBy.Keys.Select(Scalar).ToList();
            var selectList = keys.Concat(groupBy.Aggregates.Select(Aggregate)).Select((s, i) => s + " AS " + Quote(rowType.Properties[i].Name));

            return $"SELECT {string.Join(", ", selectList)} FROM {from}" + (keys.Count == 0 ? string.Empty : " GROUP BY " + string.Join(", ", keys));
        }

        private string Aggregate(DbAggregate aggregate)
        {
            if (!(aggregate is DbFunctionAggregate functionAggregate))
                throw new NotSupportedException("Group aggregates are not supported.");

            string function;
            switch (functionAggregate.Function.Name)
            {
                case "Count":
                case "BigCount": function = "COUNT"; break;
                case "Max": function = "MAX"; break;
                case "Min": function = "MIN"; break;
                case "Sum": function = "SUM"; break;
                case "Avg": function = "AVG"; break;
                default: throw new NotSupportedException($"The aggregate {functionAggregate.Function.Name} is not supported.");
            }

            return $"{function}({(functionAggregate.Distinct ? "DISTINCT " : string.Empty)}{string.Join(", ", functionAggregate.Arguments.Select(Scalar))})";
        }

        /// <summary>
        /// A collection written out in the tree, such as the single row "SELECT 1 AS X" that DefaultIfEmpty joins to.
        /// </summary>
        private string Values(DbNewInstanceExpression newInstance, out List<string> columns)
        {
            if (!(newInstance.ResultType.EdmType is CollectionType collectionType))
                throw new NotSupportedException("A row is not a relational expression.");

            if (collectionType.TypeUsage.EdmType is RowType rowType)
            {
                var names = rowType.Properties.Select(p => p.Name).ToList();
                columns = names;
                if (newInstance.Arguments.Count == 0)
                    return $"SELECT {string.Join(", ", names.Select(n => "NULL AS " + Quote(n)))} WHERE 0";
                return string.Join(" UNION ALL ", newInstance.Arguments.Cast<DbNewInstanceExpression>()
                    .Select(row => "SELECT " + string.Join(", ", row.Arguments.Select((a, i) => Scalar(a) + " AS " + Quote(names[i])))));
            }

            columns = new List<string> { string.Empty };
            if (newInstance.Arguments.Count == 0)
                return $"SELECT NULL AS {Quote(ValueColumn)} WHERE 0";
            return string.Join(" UNION ALL ", newInstance.Arguments.Select(a => $"SELECT {Scalar(a)} AS {Quote(ValueColumn)}"));
        }

        /// <summary>
        /// The FROM source of a binding: its table or its SELECT, under the binding's variable name.
        /// </summary>
        private string From(DbExpressionBinding binding, out List<string> columns)
        {
            _aliases[binding.VariableName] = binding.VariableName;
            return Source(binding.Expression, binding.VariableName, out columns);
        }

        private string Source(DbExpression expression, string alias, out List<string> columns)
        {
            if (expression is DbScanExpression scan)
            {
                columns = scan.Target.ElementType.Members.Select(m => m.Name).ToList();
                return Quote(TableName(scan.Target)) + " AS " + Quote(alias);
            }

            return "(" + Select(expression, out columns) + ") AS " + Quote(alias);
        }

        private string OrderBy(IEnumerable<DbSortClause> sortOrder)
        {
            return string.Join(", ", sortOrder.Select(c => Scalar(c.Expression) + (c.Ascending ? " ASC" : " DESC")));
        }

        private string ColumnList(string variableName, IEnumerable<string> columns)
        {
            var alias = Quote(_aliases.TryGetValue(variableName, out var a) ? a : variableName);
            return string.Join(", ", columns.Select(c => $"{alias}.{Quote(ColumnName(c))} AS {Quote(ColumnName(c))}"));
        }

        #endregion

        #region Scalar expressions

        private string Scalar(DbExpression expression)
        {
            switch (expression)
            {
                case DbPropertyExpression property:
                    return PropertyPath(property);
                case DbVariableReferenceExpression variable:
                    return $"{Quote(_aliases[variable.VariableName])}.{Quote(ValueColumn)}";
                case DbParameterReferenceExpression parameter:
                    return "@" + parameter.ParameterName;
                case DbConstantExpression constant:
                    return Constant(constant);
                case DbNullExpression _:
                    return "NULL";
                case DbComparisonExpression comparison:
                    return $"({Scalar(comparison.Left)} {ComparisonOperator(comparison.ExpressionKind)} {Scalar(comparison.Right)})";
                case DbAndExpression and:
                    return $"({Scalar(and.Left)} AND {Scalar(and.Right)})";
                case DbOrExpression or:
                    return $"({Scalar(or.Left)} OR {Scalar(or.Right)})";
                case DbNotExpression not:
                    return $"(NOT {Scalar(not.Argument)})";
                case DbIsNullExpression isNull:
                    return $"({Scalar(isNull.Argument)} IS NULL)";
                case DbCaseExpression caseExpression:
                    return "(CASE" + string.Concat(caseExpression.When.Select((w, i) => $" WHEN {Scalar(w)} THEN {Scalar(caseExpression.Then[i])}")) +
                           $" ELSE {Scalar(caseExpression.Else)} END)";
                case DbCastExpression cast:
                    // SQLite columns take any value; the store values already have the type the cast names.
                    return Scalar(cast.Argument);
                case DbArithmeticExpression arithmetic:
                    return Arithmetic(arithmetic);
                case DbElementExpression element:
                    return "(" + Select(element.Argument, out _) + ")";
                // Function calls, LIKE, IN and EXISTS throw here, while the System.Data.SQLite
                // generator translates them into SQLite text.
                default:
                    throw new NotSupportedException($"The expression {expression.ExpressionKind} is not supported.");
            }
        }

        private string PropertyPath(DbPropertyExpression property)
        {
            var path = new List<string>();
            DbExpression instance = property;
            while (instance is DbPropertyExpression p)
            {
                path.Insert(0, p.Property.Name);
                instance = p.Instance;
            }

            if (!(instance is DbVariableReferenceExpression variable))
                throw new NotSupportedException($"A property of {instance.ExpressionKind} is not supported.");

            return $"{Quote(_aliases[variable.VariableName])}.{Quote(string.Join("_", path))}";
        }

        private string Constant(DbConstantExpression constant)
        {
            switch (constant.Value)
            {
                case bool b: return b ? "1" : "0";
                case byte _:
                case short _:
                case int _:
                case long _:
                    return Convert.ToString(constant.Value, Globalization.CultureInfo.InvariantCulture);
                default:
                    var parameter = new SQLiteParameter("const" + _command.Parameters.Count, DbTypeOf(constant.ResultType)) { Value = constant.Value };
                    _command.Parameters.Add(parameter);
                    return "@" + parameter.ParameterName;
            }
        }

        private string Arithmetic(DbArithmeticExpression arithmetic)
        {
            var args = arithmetic.Arguments.Select(Scalar).ToList();
            switch (arithmetic.ExpressionKind)
            {
                case DbExpressionKind.Plus: return $"({args[0]} + {args[1]})";
                case DbExpressionKind.Minus: return $"({args[0]} - {args[1]})";
                case DbExpressionKind.Multiply: return $"({args[0]} * {args[1]})";
                case DbExpressionKind.Divide: return $"({args[0]} / {args[1]})";
                case DbExpressionKind.Modulo: return $"({args[0]} % {args[1]})";
                case DbExpressionKind.UnaryMinus: return $"(-{args[0]})";
                default: throw new NotSupportedException($"The operator {arithmetic.ExpressionKind} is not supported.");
            }
        }

        private static string ComparisonOperator(DbExpressionKind kind)
        {
            switch (kind)
            {
                case DbExpressionKind.Equals: return "=";
                case DbExpressionKind.NotEquals: return "<>";
                case DbExpressionKind.LessThan: return "<";
                case DbExpressionKind.LessThanOrEquals: return "<=";
                case DbExpressionKind.GreaterThan: return ">";
                case DbExpressionKind.GreaterThanOrEquals: return ">=";
                default: throw new NotSupportedException($"The comparison {kind} is not supported.");
            }
        }

        #endregion

        private static DbType DbTypeOf(TypeUsage type)
        {
            if (!(type.EdmType is PrimitiveType primitiveType)) return DbType.Object;
            switch (primitiveType.PrimitiveTypeKind)
            {
                case PrimitiveTypeKind.Binary: return DbType.Binary;
                case PrimitiveTypeKind.Boolean: return DbType.Boolean;
                case PrimitiveTypeKind.Byte: return DbType.Byte;
                case PrimitiveTypeKind.DateTime: return DbType.DateTime;
                case PrimitiveTypeKind.Decimal: return DbType.Decimal;
                case PrimitiveTypeKind.Double: return DbType.Double;
                case PrimitiveTypeKind.Guid: return DbType.Guid;
                case PrimitiveTypeKind.Single: return DbType.Single;
                case PrimitiveTypeKind.Int16: return DbType.Int16;
                case PrimitiveTypeKind.Int32: return DbType.Int32;
                case PrimitiveTypeKind.Int64: return DbType.Int64;
                case PrimitiveTypeKind.String: return DbType.String;
                default: return DbType.Object;
            }
        }

        private static string TableName(EntitySetBase entitySet)
        {
            return (entitySet as EntitySet)?.Table ?? entitySet.Name;
        }

        private static string ColumnName(string column)
        {
            return column.Length == 0 ? ValueColumn : column;
        }

        private string NewAlias()
        {
            return "t" + _aliasCount++;
        }

        private static string Quote(string name)
        {
            return "\"" + name.Replace("\"", "\"\"") + "\"";
        }
    }
}

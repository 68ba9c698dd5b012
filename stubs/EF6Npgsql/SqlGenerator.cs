// Stand-in replacement for the EF6 Npgsql provider (EntityFramework6.Npgsql), written for this project:
// turns EF6 command trees (query, insert, update, delete) into PostgreSQL.
using System;
using System.Collections.Generic;
using System.Data.Entity.Core.Common.CommandTrees;
using System.Data.Entity.Core.Metadata.Edm;
using System.Globalization;
using System.Linq;
using System.Text;
using Npgsql;
using NpgsqlTypes;

namespace EF6Npgsql
{
    // Every relational node becomes part of one SELECT; a node that cannot be added to the SELECT below it
    // (say a filter over a LIMIT) turns that SELECT into a subquery "(...) AS tN" first.
    // A value is either SQL text or a Row (a structured value whose leaves are SQL text).
    internal sealed class SqlGenerator
    {
        private sealed class Row
        {
            public readonly List<string> Names = new List<string>();
            public readonly List<object> Values = new List<object>();

            public void Add(string name, object value)
            {
                Names.Add(name);
                Values.Add(value);
            }

            public object this[string name]
            {
                get
                {
                    int i = Names.IndexOf(name);
                    if (i < 0)
                        throw new InvalidOperationException("No member " + name + " in row");
                    return Values[i];
                }
            }
        }

        // A SELECT under construction: Input is the row of the FROM clause, Output the projection once there is one.
        private sealed class Select
        {
            public string From, Where, GroupBy, OrderBy, Limit, Offset;
            public object Input, Output;
            public bool Distinct;

            public object Current { get { return Output ?? Input; } }

            public bool IsBare
            {
                get { return Output == null && Where == null && GroupBy == null && OrderBy == null && Limit == null && Offset == null && !Distinct; }
            }
        }

        private static readonly CultureInfo Inv = CultureInfo.InvariantCulture;
        private readonly NpgsqlCommand command;
        private readonly Dictionary<string, object> variables = new Dictionary<string, object>();
        private int aliasCount;
        private bool parametersForConstants;

        public SqlGenerator(NpgsqlCommand command)
        {
            this.command = command;
        }

        public string Generate(DbCommandTree tree)
        {
            var query = tree as DbQueryCommandTree;
            if (query != null)
            {
                object columns;
                return Render(SelectOf(query.Query), out columns);
            }
            // DML values travel as typed parameters @dml0, @dml1, ... (EF's own are p0, p1, ...).
            parametersForConstants = true;
            if (tree is DbInsertCommandTree)
                return Insert((DbInsertCommandTree)tree);
            if (tree is DbUpdateCommandTree)
                return Update((DbUpdateCommandTree)tree);
            if (tree is DbDeleteCommandTree)
                return Delete((DbDeleteCommandTree)tree);
            throw new NotSupportedException("Command tree " + tree.GetType().Name + " is not supported.");
        }

        // ---- DML ----

        private string Insert(DbInsertCommandTree tree)
        {
            var sb = new StringBuilder("INSERT INTO ").Append(Target(tree.Target));
            var clauses = tree.SetClauses.Cast<DbSetClause>().ToList();
            if (clauses.Count == 0)
                sb.Append(" DEFAULT VALUES");
            else
                sb.Append(" (").Append(string.Join(", ", clauses.Select(c => Column(c.Property))))
                  .Append(") VALUES (").Append(string.Join(", ", clauses.Select(c => SetValue(c.Value)))).Append(")");
            return Returning(sb, tree.Returning);
        }

        private string Update(DbUpdateCommandTree tree)
        {
            var sb = new StringBuilder("UPDATE ").Append(Target(tree.Target)).Append(" SET ");
            var sets = tree.SetClauses.Cast<DbSetClause>().Select(c => Column(c.Property) + " = " + SetValue(c.Value)).ToList();
            if (sets.Count == 0)
            {
                // Nothing to change, but EF still wants the row count (and the RETURNING values).
                string first = Quote(Columns(((DbScanExpression)tree.Target.Expression).Target)[0]);
                sets.Add(first + " = " + first);
            }
            sb.Append(string.Join(", ", sets)).Append(" WHERE ").Append(Sql(tree.Predicate));
            return Returning(sb, tree.Returning);
        }

        private string Delete(DbDeleteCommandTree tree)
        {
            return "DELETE FROM " + Target(tree.Target) + " WHERE " + Sql(tree.Predicate);
        }

        // The table of a DML tree; its variable is bound to the bare column names.
        private string Target(DbExpressionBinding target)
        {
            var set = ((DbScanExpression)target.Expression).Target;
            var row = new Row();
            foreach (string column in Columns(set))
                row.Add(column, Quote(column));
            variables[target.VariableName] = row;
            return TableName(set);
        }

        // A value for a column: strings and nulls go untyped, so PostgreSQL fits them to the column (varchar, json...).
        private string SetValue(DbExpression value)
        {
            if (value.ExpressionKind == DbExpressionKind.Null)
                return "NULL";
            string sql = Sql(value);
            var constant = value as DbConstantExpression;
            if (constant != null && constant.Value is string)
                command.Parameters[command.Parameters.Count - 1].NpgsqlDbType = NpgsqlDbType.Unknown;
            return sql;
        }

        private static string Column(DbExpression property)
        {
            return Quote(((DbPropertyExpression)property).Property.Name);
        }

        private string Returning(StringBuilder sb, DbExpression returning)
        {
            if (returning != null)
            {
                var items = new List<string>();
                Flatten(Value(returning), "value", items, new HashSet<string>());
                sb.Append(" RETURNING ").Append(string.Join(", ", items));
            }
            return sb.ToString();
        }

        // ---- SELECT building ----

        private Select SelectOf(DbExpression e)
        {
            Select s;
            switch (e.ExpressionKind)
            {
                case DbExpressionKind.Filter:
                    var filter = (DbFilterExpression)e;
                    s = Over(filter.Input, x => x.Limit != null || x.Offset != null || x.Distinct || x.GroupBy != null);
                    string predicate = Sql(filter.Predicate);
                    s.Where = s.Where == null ? predicate : "(" + s.Where + ") AND (" + predicate + ")";
                    return s;
                case DbExpressionKind.Project:
                    var project = (DbProjectExpression)e;
                    s = Over(project.Input, x => x.Distinct);
                    s.Output = Value(project.Projection);
                    return s;
                case DbExpressionKind.Sort:
                    var sort = (DbSortExpression)e;
                    s = Over(sort.Input, x => x.Limit != null || x.Offset != null || x.Distinct);
                    s.OrderBy = Order(sort.SortOrder);
                    return s;
                case DbExpressionKind.Skip:
                    var skip = (DbSkipExpression)e;
                    s = Over(skip.Input, x => x.Limit != null || x.Offset != null || x.Distinct);
                    s.OrderBy = Order(skip.SortOrder);
                    s.Offset = Sql(skip.Count);
                    return s;
                case DbExpressionKind.Limit:
                    var limit = (DbLimitExpression)e;
                    s = SelectOf(limit.Argument);
                    if (s.Limit != null)
                        s = Wrap(s);
                    s.Limit = Sql(limit.Limit);
                    return s;
                case DbExpressionKind.Distinct:
                    s = SelectOf(((DbDistinctExpression)e).Argument);
                    if (s.Limit != null || s.Offset != null || s.Distinct || s.OrderBy != null)
                        s = Wrap(s);
                    s.Output = s.Current;
                    s.Distinct = true;
                    return s;
                case DbExpressionKind.GroupBy:
                    return GroupBy((DbGroupByExpression)e);
                default:
                    return FromItem(e);
            }
        }

        private Select Over(DbExpressionBinding input, Func<Select, bool> blocked)
        {
            var s = SelectOf(input.Expression);
            if (blocked(s))
                s = Wrap(s);
            variables[input.VariableName] = s.Current;
            return s;
        }

        private Select GroupBy(DbGroupByExpression e)
        {
            var s = SelectOf(e.Input.Expression);
            if (s.Limit != null || s.Offset != null || s.Distinct || s.GroupBy != null || s.OrderBy != null)
                s = Wrap(s);
            variables[e.Input.VariableName] = s.Current;
            variables[e.Input.GroupVariableName] = s.Current;
            var names = ((RowType)((CollectionType)e.ResultType.EdmType).TypeUsage.EdmType).Properties;
            var row = new Row();
            var keys = new List<string>();
            foreach (var key in e.Keys)
            {
                string sql = Sql(key);
                keys.Add(Key(sql));
                row.Add(names[row.Names.Count].Name, sql);
            }
            foreach (var aggregate in e.Aggregates)
                row.Add(names[row.Names.Count].Name, Aggregate(aggregate));
            s.Output = row;
            s.GroupBy = string.Join(", ", keys);
            return s;
        }

        private string Aggregate(DbAggregate aggregate)
        {
            var function = aggregate as DbFunctionAggregate;
            if (function == null)
                throw new NotSupportedException("Group aggregates are not supported.");
            string argument = aggregate.Arguments.Count == 0 ? "*" : Sql(aggregate.Arguments[0]);
            if (function.Distinct)
                argument = "DISTINCT " + argument;
            string name = function.Function.Name;
            switch (name)
            {
                case "Min": return "min(" + argument + ")";
                case "Max": return "max(" + argument + ")";
                case "Count":
                case "BigCount": name = "count"; break;
                case "Sum": name = "sum"; break;
                case "Avg": name = "avg"; break;
                case "StDev": name = "stddev_samp"; break;
                case "StDevP": name = "stddev_pop"; break;
                case "Var": name = "var_samp"; break;
                case "VarP": name = "var_pop"; break;
                default: throw new NotSupportedException("Aggregate " + name + " is not supported.");
            }
            // PostgreSQL widens count/sum/avg (count is int8, sum(int4) is int8, ...): cast back to EF's type.
            return "CAST(" + name + "(" + argument + ") AS " + TypeName(aggregate.ResultType) + ")";
        }

        // Relational nodes that stand in a FROM clause: tables, joins, applies, set operations, literal collections.
        private Select FromItem(DbExpression e)
        {
            var row = new Row();
            string from;
            switch (e.ExpressionKind)
            {
                case DbExpressionKind.Scan:
                    var set = ((DbScanExpression)e).Target;
                    string alias = NewAlias();
                    foreach (string column in Columns(set))
                        row.Add(column, alias + "." + Quote(column));
                    from = TableName(set) + " AS " + alias;
                    break;
                case DbExpressionKind.InnerJoin:
                case DbExpressionKind.LeftOuterJoin:
                case DbExpressionKind.FullOuterJoin:
                    var join = (DbJoinExpression)e;
                    var left = JoinInput(join.Left, row);
                    var right = JoinInput(join.Right, row);
                    string kind = e.ExpressionKind == DbExpressionKind.InnerJoin ? " INNER JOIN "
                        : e.ExpressionKind == DbExpressionKind.LeftOuterJoin ? " LEFT OUTER JOIN " : " FULL OUTER JOIN ";
                    from = left + kind + right + " ON " + Sql(join.JoinCondition);
                    break;
                case DbExpressionKind.CrossJoin:
                    from = string.Join(" CROSS JOIN ", ((DbCrossJoinExpression)e).Inputs.Select(i => JoinInput(i, row)).ToList());
                    break;
                case DbExpressionKind.CrossApply:
                case DbExpressionKind.OuterApply:
                    var apply = (DbApplyExpression)e;
                    string input = JoinInput(apply.Input, row);
                    var lateral = Wrap(SelectOf(apply.Apply.Expression));
                    variables[apply.Apply.VariableName] = lateral.Input;
                    row.Add(apply.Apply.VariableName, lateral.Input);
                    from = input + (e.ExpressionKind == DbExpressionKind.CrossApply
                        ? " CROSS JOIN LATERAL " + lateral.From
                        : " LEFT OUTER JOIN LATERAL " + lateral.From + " ON TRUE");
                    break;
                case DbExpressionKind.UnionAll:
                case DbExpressionKind.Intersect:
                case DbExpressionKind.Except:
                    var binary = (DbBinaryExpression)e;
                    object columns, ignored;
                    string op = e.ExpressionKind == DbExpressionKind.UnionAll ? " UNION ALL " : e.ExpressionKind == DbExpressionKind.Intersect ? " INTERSECT " : " EXCEPT ";
                    string sql = "(" + Render(SelectOf(binary.Left), out columns) + ")" + op + "(" + Render(SelectOf(binary.Right), out ignored) + ")";
                    return Subquery(sql, columns);
                case DbExpressionKind.NewInstance:
                    // A literal collection, e.g. the single row EF selects Any() and Count() from.
                    var selects = new List<string>();
                    object first = null;
                    foreach (var element in ((DbNewInstanceExpression)e).Arguments)
                    {
                        var items = new List<string>();
                        object elementColumns = Flatten(Value(element), "value", items, new HashSet<string>());
                        first = first ?? elementColumns;
                        selects.Add("SELECT " + string.Join(", ", items));
                    }
                    if (selects.Count == 0)
                        throw new NotSupportedException("Empty collections are not supported.");
                    return Subquery(string.Join(" UNION ALL ", selects), first);
                default:
                    throw new NotSupportedException("Expression " + e.ExpressionKind + " is not supported.");
            }
            return new Select { From = from, Input = row };
        }

        // One side of a join: binds its variable, adds it to the join's row and returns its FROM text.
        private string JoinInput(DbExpressionBinding binding, Row joinRow)
        {
            var s = SelectOf(binding.Expression);
            if (!s.IsBare)
                s = Wrap(s);
            else if (IsJoin(binding.Expression.ExpressionKind))
                s.From = "(" + s.From + ")";
            variables[binding.VariableName] = s.Input;
            joinRow.Add(binding.VariableName, s.Input);
            return s.From;
        }

        private static bool IsJoin(DbExpressionKind kind)
        {
            return kind == DbExpressionKind.InnerJoin || kind == DbExpressionKind.LeftOuterJoin || kind == DbExpressionKind.FullOuterJoin
                || kind == DbExpressionKind.CrossJoin || kind == DbExpressionKind.CrossApply || kind == DbExpressionKind.OuterApply;
        }

        private Select Wrap(Select s)
        {
            object columns;
            return Subquery(Render(s, out columns), columns);
        }

        private Select Subquery(string sql, object columns)
        {
            string alias = NewAlias();
            return new Select { From = "(" + sql + ") AS " + alias, Input = Qualify(columns, alias) };
        }

        // Writes the SELECT. Columns are named after the row members (made unique); 'columns' gets the output
        // row with each leaf replaced by its column name.
        private string Render(Select s, out object columns)
        {
            var items = new List<string>();
            columns = Flatten(s.Current, "value", items, new HashSet<string>());
            var sb = new StringBuilder("SELECT ");
            if (s.Distinct)
                sb.Append("DISTINCT ");
            sb.Append(string.Join(", ", items));
            if (s.From != null)
                sb.Append(" FROM ").Append(s.From);
            if (s.Where != null)
                sb.Append(" WHERE ").Append(s.Where);
            if (!string.IsNullOrEmpty(s.GroupBy))
                sb.Append(" GROUP BY ").Append(s.GroupBy);
            if (s.OrderBy != null)
                sb.Append(" ORDER BY ").Append(s.OrderBy);
            if (s.Limit != null)
                sb.Append(" LIMIT ").Append(s.Limit);
            if (s.Offset != null)
                sb.Append(" OFFSET ").Append(s.Offset);
            return sb.ToString();
        }

        private static object Flatten(object value, string name, List<string> items, HashSet<string> used)
        {
            var row = value as Row;
            if (row == null)
            {
                string column = name;
                for (int i = 1; !used.Add(column); i++)
                    column = name + i;
                items.Add(value + " AS " + Quote(column));
                return column;
            }
            var result = new Row();
            for (int i = 0; i < row.Names.Count; i++)
                result.Add(row.Names[i], Flatten(row.Values[i], row.Names[i], items, used));
            return result;
        }

        private static object Qualify(object columns, string alias)
        {
            var row = columns as Row;
            if (row == null)
                return alias + "." + Quote((string)columns);
            var result = new Row();
            for (int i = 0; i < row.Names.Count; i++)
                result.Add(row.Names[i], Qualify(row.Values[i], alias));
            return result;
        }

        private string Order(IList<DbSortClause> keys)
        {
            return string.Join(", ", keys.Select(k => Key(Sql(k.Expression)) + (k.Ascending ? "" : " DESC")));
        }

        // PostgreSQL reads a bare integer in ORDER BY / GROUP BY as a column position.
        private static string Key(string sql)
        {
            long number;
            return long.TryParse(sql, out number) ? "CAST(" + sql + " AS int8)" : sql;
        }

        private string NewAlias()
        {
            return "t" + (++aliasCount).ToString(Inv);
        }

        private static List<string> Columns(EntitySetBase set)
        {
            return set.ElementType.Members.OfType<EdmProperty>().Select(p => p.Name).ToList();
        }

        private static string TableName(EntitySetBase set)
        {
            var entitySet = set as EntitySet;
            if (entitySet != null && entitySet.DefiningQuery != null)
                return "(" + entitySet.DefiningQuery + ")";
            string table = Quote(set.Table ?? set.Name);
            return set.Schema != null ? Quote(set.Schema) + "." + table : table;
        }

        internal static string Quote(string name)
        {
            return "\"" + name.Replace("\"", "\"\"") + "\"";
        }

        // ---- Scalar expressions ----

        private string Sql(DbExpression e)
        {
            var value = Value(e);
            var row = value as Row;
            if (row != null)
                throw new NotSupportedException("A structured value is used where a scalar is expected (" + e.ExpressionKind + ").");
            return (string)value;
        }

        private object Value(DbExpression e)
        {
            switch (e.ExpressionKind)
            {
                case DbExpressionKind.VariableReference:
                    string variable = ((DbVariableReferenceExpression)e).VariableName;
                    if (!variables.ContainsKey(variable))
                        throw new InvalidOperationException("Unbound variable " + variable);
                    return variables[variable];
                case DbExpressionKind.Property:
                    var property = (DbPropertyExpression)e;
                    var instance = Value(property.Instance) as Row;
                    if (instance == null)
                        throw new NotSupportedException("Property " + property.Property.Name + " of a scalar.");
                    return instance[property.Property.Name];
                case DbExpressionKind.NewInstance:
                    var newInstance = (DbNewInstanceExpression)e;
                    var type = e.ResultType.EdmType as StructuralType;
                    if (type == null)
                        throw new NotSupportedException("A collection is used where a value is expected.");
                    var members = type.Members.OfType<EdmProperty>().ToList();
                    var row = new Row();
                    for (int i = 0; i < newInstance.Arguments.Count; i++)
                        row.Add(members[i].Name, Value(newInstance.Arguments[i]));
                    return row;
                case DbExpressionKind.Constant:
                    return Constant(((DbConstantExpression)e).Value, e.ResultType);
                case DbExpressionKind.Null:
                    return e.ResultType.EdmType is PrimitiveType ? "CAST(NULL AS " + TypeName(e.ResultType) + ")" : "NULL";
                case DbExpressionKind.ParameterReference:
                    return "@" + ((DbParameterReferenceExpression)e).ParameterName;
                case DbExpressionKind.Equals: return Binary(e, " = ");
                case DbExpressionKind.NotEquals: return Binary(e, " <> ");
                case DbExpressionKind.LessThan: return Binary(e, " < ");
                case DbExpressionKind.LessThanOrEquals: return Binary(e, " <= ");
                case DbExpressionKind.GreaterThan: return Binary(e, " > ");
                case DbExpressionKind.GreaterThanOrEquals: return Binary(e, " >= ");
                case DbExpressionKind.And: return Binary(e, " AND ");
                case DbExpressionKind.Or: return Binary(e, " OR ");
                case DbExpressionKind.Plus: return Binary(e, " + ");
                case DbExpressionKind.Minus: return Binary(e, " - ");
                case DbExpressionKind.Multiply: return Binary(e, " * ");
                case DbExpressionKind.Divide: return Binary(e, " / ");
                case DbExpressionKind.Modulo: return Binary(e, " % ");
                case DbExpressionKind.Not:
                    return "(NOT " + Sql(((DbNotExpression)e).Argument) + ")";
                case DbExpressionKind.UnaryMinus:
                    return "(- " + Sql(((DbArithmeticExpression)e).Arguments[0]) + ")";
                case DbExpressionKind.IsNull:
                    var tested = Value(((DbIsNullExpression)e).Argument);
                    while (tested is Row)
                        tested = ((Row)tested).Values[0];
                    return "(" + tested + " IS NULL)";
                case DbExpressionKind.Like:
                    var like = (DbLikeExpression)e;
                    string escape = like.Escape.ExpressionKind == DbExpressionKind.Null ? "''" : Sql(like.Escape);
                    return "(" + Sql(like.Argument) + " LIKE " + Sql(like.Pattern) + " ESCAPE " + escape + ")";
                case DbExpressionKind.Case:
                    var @case = (DbCaseExpression)e;
                    var sb = new StringBuilder("CASE");
                    for (int i = 0; i < @case.When.Count; i++)
                        sb.Append(" WHEN ").Append(Sql(@case.When[i])).Append(" THEN ").Append(Sql(@case.Then[i]));
                    return sb.Append(" ELSE ").Append(Sql(@case.Else)).Append(" END").ToString();
                case DbExpressionKind.Cast:
                    return "CAST(" + Sql(((DbCastExpression)e).Argument) + " AS " + TypeName(e.ResultType) + ")";
                case DbExpressionKind.In:
                    var @in = (DbInExpression)e;
                    if (@in.List.Count == 0)
                        return "FALSE";
                    return "(" + Sql(@in.Item) + " IN (" + string.Join(", ", @in.List.Select(Sql)) + "))";
                case DbExpressionKind.Element:
                    object columns;
                    return "(" + Render(SelectOf(((DbElementExpression)e).Argument), out columns) + ")";
                case DbExpressionKind.IsEmpty:
                    return "(NOT EXISTS (" + Render(SelectOf(((DbIsEmptyExpression)e).Argument), out columns) + "))";
                case DbExpressionKind.Function:
                    return Function((DbFunctionExpression)e);
                default:
                    throw new NotSupportedException("Expression " + e.ExpressionKind + " is not supported.");
            }
        }

        private string Binary(DbExpression e, string op)
        {
            var arithmetic = e as DbArithmeticExpression;
            if (arithmetic != null)
                return "(" + Sql(arithmetic.Arguments[0]) + op + Sql(arithmetic.Arguments[1]) + ")";
            var binary = (DbBinaryExpression)e;
            return "(" + Sql(binary.Left) + op + Sql(binary.Right) + ")";
        }

        private string Constant(object value, TypeUsage type)
        {
            if (parametersForConstants)
            {
                string name = "dml" + command.Parameters.Count.ToString(Inv);
                command.Parameters.Add(NpgsqlProviderServices.CreateParameter(name, type, value));
                return "@" + name;
            }
            if (value is bool)
                return (bool)value ? "TRUE" : "FALSE";
            if (value is string)
            {
                string text = ((string)value).Replace("'", "''");
                return text.Contains("\\") ? "E'" + text.Replace("\\", "\\\\") + "'" : "'" + text + "'";
            }
            if (value is int)
                return ((int)value).ToString(Inv);
            if (value is short || value is byte || value is sbyte)
                return "CAST(" + Convert.ToString(value, Inv) + " AS int2)";
            if (value is long)
                return "CAST(" + ((long)value).ToString(Inv) + " AS int8)";
            if (value is decimal)
                return "CAST(" + ((decimal)value).ToString(Inv) + " AS numeric)";
            if (value is double)
                return "CAST('" + ((double)value).ToString("R", Inv) + "' AS float8)";
            if (value is float)
                return "CAST('" + ((float)value).ToString("R", Inv) + "' AS float4)";
            if (value is DateTime)
                return "CAST('" + ((DateTime)value).ToString("yyyy-MM-dd HH:mm:ss.ffffff", Inv) + "' AS timestamp)";
            if (value is TimeSpan)
                return "CAST('" + (((TimeSpan)value).Ticks / 10).ToString(Inv) + " microseconds' AS interval)";
            if (value is Guid)
                return "CAST('" + value + "' AS uuid)";
            if (value is byte[])
                return "decode('" + BitConverter.ToString((byte[])value).Replace("-", "") + "', 'hex')";
            throw new NotSupportedException("Constant of type " + value.GetType() + " is not supported.");
        }

        private static string TypeName(TypeUsage type)
        {
            var primitive = type.EdmType as PrimitiveType;
            if (primitive == null)
                throw new NotSupportedException("Type " + type.EdmType.Name + " has no PostgreSQL name.");
            return NpgsqlProviderManifest.StoreTypeName(primitive.PrimitiveTypeKind);
        }

        private string Function(DbFunctionExpression e)
        {
            var a = e.Arguments.Select(Sql).ToList();
            string name = e.Function.Name;
            if (e.Function.NamespaceName != "Edm")
                return name + "(" + string.Join(", ", a) + ")";
            switch (name)
            {
                case "Concat": return "(" + a[0] + " || " + a[1] + ")";
                case "Length": return "char_length(" + a[0] + ")";
                case "ToUpper": return "upper(" + a[0] + ")";
                case "ToLower": return "lower(" + a[0] + ")";
                case "Trim": return "btrim(" + a[0] + ")";
                case "LTrim": return "ltrim(" + a[0] + ")";
                case "RTrim": return "rtrim(" + a[0] + ")";
                case "Reverse": return "reverse(" + a[0] + ")";
                case "Left": return "left(" + a[0] + ", " + a[1] + ")";
                case "Right": return "right(" + a[0] + ", " + a[1] + ")";
                case "Replace": return "replace(" + a[0] + ", " + a[1] + ", " + a[2] + ")";
                case "Substring": return "substr(" + a[0] + ", " + a[1] + ", " + a[2] + ")";
                case "IndexOf": return "strpos(" + a[1] + ", " + a[0] + ")";
                case "Contains": return "(strpos(" + a[0] + ", " + a[1] + ") > 0)";
                case "StartsWith": return "starts_with(" + a[0] + ", " + a[1] + ")";
                case "EndsWith": return "(right(" + a[0] + ", char_length(" + a[1] + ")) = " + a[1] + ")";
                case "Year":
                case "Month":
                case "Day":
                case "Hour":
                case "Minute":
                case "DayOfYear":
                    return "CAST(date_part('" + (name == "DayOfYear" ? "doy" : name.ToLowerInvariant()) + "', " + a[0] + ") AS int4)";
                case "Second": return "CAST(floor(date_part('second', " + a[0] + ")) AS int4)";
                case "Millisecond": return "(CAST(floor(date_part('milliseconds', " + a[0] + ")) AS int4) % 1000)";
                case "AddYears": return AddInterval(a, "1 year");
                case "AddMonths": return AddInterval(a, "1 month");
                case "AddDays": return AddInterval(a, "1 day");
                case "AddHours": return AddInterval(a, "1 hour");
                case "AddMinutes": return AddInterval(a, "1 minute");
                case "AddSeconds": return AddInterval(a, "1 second");
                case "AddMilliseconds": return AddInterval(a, "1 millisecond");
                case "AddMicroseconds": return AddInterval(a, "1 microsecond");
                case "DiffYears": return "CAST(date_part('year', " + a[1] + ") - date_part('year', " + a[0] + ") AS int4)";
                case "DiffMonths":
                    return "CAST((date_part('year', " + a[1] + ") - date_part('year', " + a[0] + ")) * 12 + date_part('month', "
                        + a[1] + ") - date_part('month', " + a[0] + ") AS int4)";
                case "DiffDays": return "(CAST(" + a[1] + " AS date) - CAST(" + a[0] + " AS date))";
                case "DiffHours": return DiffSeconds(a, "hour", 3600);
                case "DiffMinutes": return DiffSeconds(a, "minute", 60);
                case "DiffSeconds": return DiffSeconds(a, "second", 1);
                case "CurrentDateTime": return "LOCALTIMESTAMP";
                case "CurrentUtcDateTime": return "(now() AT TIME ZONE 'UTC')";
                case "CurrentDateTimeOffset": return "now()";
                case "TruncateTime": return "date_trunc('day', " + a[0] + ")";
                case "CreateDateTime": return "make_timestamp(" + string.Join(", ", a) + ")";
                case "Abs": return "abs(" + a[0] + ")";
                case "Floor": return "floor(" + a[0] + ")";
                case "Ceiling": return "ceil(" + a[0] + ")";
                case "Power": return "power(" + a[0] + ", " + a[1] + ")";
                case "Round":
                case "Truncate":
                    string fn = name == "Round" ? "round" : "trunc";
                    if (a.Count == 1)
                        return fn + "(" + a[0] + ")";
                    return "CAST(" + fn + "(CAST(" + a[0] + " AS numeric), " + a[1] + ") AS " + TypeName(e.ResultType) + ")";
                case "BitwiseAnd": return "(" + a[0] + " & " + a[1] + ")";
                case "BitwiseOr": return "(" + a[0] + " | " + a[1] + ")";
                case "BitwiseXor": return "(" + a[0] + " # " + a[1] + ")";
                case "BitwiseNot": return "(~ " + a[0] + ")";
                case "NewGuid": return "gen_random_uuid()";
                default: throw new NotSupportedException("Canonical function " + name + " is not supported.");
            }
        }

        private static string AddInterval(IList<string> a, string unit)
        {
            return "(" + a[0] + " + " + a[1] + " * INTERVAL '" + unit + "')";
        }

        private static string DiffSeconds(IList<string> a, string unit, int seconds)
        {
            return "CAST(floor(date_part('epoch', date_trunc('" + unit + "', " + a[1] + ") - date_trunc('" + unit + "', " + a[0] + ")) / "
                + seconds.ToString(Inv) + ") AS int4)";
        }
    }
}

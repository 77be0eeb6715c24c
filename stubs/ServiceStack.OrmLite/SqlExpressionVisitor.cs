// Part of the ServiceStack.OrmLite v3 stand-in, written for this back end from its callers: turns
// the code's lambdas into SQL. Predicates: == != < <= > >= && || !, bare bool members, null tests,
// .ToLower()/.ToUpper()/.Trim()/.Contains()/.StartsWith()/.EndsWith()/.Equals() on columns.
// Whatever does not read the lambda's parameter (locals, fields, this._node.Id, string.Format(…))
// is evaluated here and sent as a parameter; enum values go by name. Field selectors
// (e => e.Name, o => new { o.A, o.B }) name the columns of InsertOnly/UpdateOnly.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Linq.Expressions;
using System.Reflection;

namespace ServiceStack.OrmLite
{
    /// <summary>SQL text (as opposed to a value) inside a translated expression.</summary>
    public class PartialSqlString
    {
        public PartialSqlString(string text)
        {
            Text = text;
        }

        public string Text { get; private set; }

        public override string ToString()
        {
            return Text;
        }
    }

    /// <summary>A column of the model inside a translated expression.</summary>
    internal class ColumnSqlString : PartialSqlString
    {
        public ColumnSqlString(string text, FieldDefinition field) : base(text)
        {
            Field = field;
        }

        public FieldDefinition Field { get; private set; }
    }

    /// <summary>A list of values for "IN ({0})": quoted and comma-joined, NULL when empty.</summary>
    public class SqlInValues
    {
        private readonly List<object> _values;

        public SqlInValues(IEnumerable values)
        {
            _values = values == null ? new List<object>() : values.Cast<object>().ToList();
        }

        internal IList<object> Values
        {
            get { return _values; }
        }

        public string ToSqlInString()
        {
            if (_values.Count == 0)
                return "NULL";
            return string.Join(",", _values.Select(v => OrmLiteConfig.DialectProvider.GetQuotedValue(v, v == null ? typeof(object) : v.GetType())));
        }
    }

    public class SqlExpressionVisitor<T>
    {
        private readonly ModelDefinition _modelDef = ModelDefinition.For(typeof(T));
        private readonly List<KeyValuePair<string, object>> _params = new List<KeyValuePair<string, object>>();
        private ReadOnlyCollection<ParameterExpression> _lambdaParameters;

        internal IOrmLiteDialectProvider Dialect
        {
            get { return OrmLiteConfig.DialectProvider; }
        }

        /// <summary>Names and column values of the parameters the translated SQL uses.</summary>
        internal List<KeyValuePair<string, object>> Params
        {
            get { return _params; }
        }

        /// <summary>Columns chosen by Insert(fields), for InsertOnly.</summary>
        internal List<FieldDefinition> InsertFields { get; private set; }

        public SqlExpressionVisitor<T> Insert<TKey>(Expression<Func<T, TKey>> fields)
        {
            InsertFields = GetFields(fields);
            return this;
        }

        /// <summary>The fields a selector names: e => e.Name or e => new { e.A, e.B }.</summary>
        internal List<FieldDefinition> GetFields(LambdaExpression fields)
        {
            Expression body = fields.Body;
            while (body.NodeType == ExpressionType.Convert || body.NodeType == ExpressionType.ConvertChecked)
                body = ((UnaryExpression)body).Operand;
            IEnumerable<Expression> members = body is NewExpression ? ((NewExpression)body).Arguments : (IEnumerable<Expression>)new[] { body };
            var result = new List<FieldDefinition>();
            foreach (Expression member in members)
            {
                var memberExpression = StripConvert(member) as MemberExpression;
                FieldDefinition field = memberExpression == null ? null : _modelDef.GetFieldByPropertyName(memberExpression.Member.Name);
                if (field == null)
                    throw new NotSupportedException("Not a column of " + typeof(T).Name + ": " + member);
                result.Add(field);
            }
            return result;
        }

        /// <summary>The SQL condition of a predicate (without "WHERE").</summary>
        internal string ToCondition(Expression<Func<T, bool>> predicate)
        {
            _lambdaParameters = predicate.Parameters;
            return AsCondition(Visit(predicate.Body));
        }

        protected virtual object Visit(Expression exp)
        {
            if (exp == null)
                return null;
            if (!ReadsParameter(exp))
                return Evaluate(exp);
            switch (exp.NodeType)
            {
                case ExpressionType.Lambda:
                    return Visit(((LambdaExpression)exp).Body);
                case ExpressionType.MemberAccess:
                    return VisitMemberAccess((MemberExpression)exp);
                case ExpressionType.Not:
                    return new PartialSqlString("NOT (" + AsCondition(Visit(((UnaryExpression)exp).Operand)) + ")");
                case ExpressionType.Convert:
                case ExpressionType.ConvertChecked:
                case ExpressionType.Quote:
                    return Visit(((UnaryExpression)exp).Operand);
                case ExpressionType.Call:
                    var call = (MethodCallExpression)exp;
                    if (call.Method.DeclaringType != null && call.Method.DeclaringType.Name == "Sql")
                        return VisitSqlMethodCall(call);
                    return VisitColumnAccessMethod(call);
                case ExpressionType.AndAlso:
                case ExpressionType.OrElse:
                    var logical = (BinaryExpression)exp;
                    string op = exp.NodeType == ExpressionType.AndAlso ? " AND " : " OR ";
                    return new PartialSqlString("(" + AsCondition(Visit(logical.Left)) + op + AsCondition(Visit(logical.Right)) + ")");
                case ExpressionType.Equal:
                case ExpressionType.NotEqual:
                case ExpressionType.LessThan:
                case ExpressionType.LessThanOrEqual:
                case ExpressionType.GreaterThan:
                case ExpressionType.GreaterThanOrEqual:
                    var comparison = (BinaryExpression)exp;
                    return Compare(exp.NodeType, Visit(comparison.Left), Visit(comparison.Right));
                default:
                    throw new NotSupportedException("Expression not supported in SQL: " + exp);
            }
        }

        private object VisitMemberAccess(MemberExpression m)
        {
            if (StripConvert(m.Expression) is ParameterExpression)
            {
                FieldDefinition field = _modelDef.GetFieldByPropertyName(m.Member.Name);
                if (field == null)
                    throw new NotSupportedException("Not a column of " + typeof(T).Name + ": " + m.Member.Name);
                return new ColumnSqlString(Dialect.GetQuotedColumnName(field.FieldName), field);
            }
            throw new NotSupportedException("Member access not supported in SQL: " + m);
        }

        /// <summary>A method called on a column (or with a column as its object).</summary>
        protected virtual object VisitColumnAccessMethod(MethodCallExpression m)
        {
            object target = Visit(m.Object);
            List<object> args = VisitExpressionList(m.Arguments);
            switch (m.Method.Name)
            {
                case "ToLower":
                case "ToLowerInvariant":
                    return new PartialSqlString("lower(" + ToSql(target, null) + ")");
                case "ToUpper":
                case "ToUpperInvariant":
                    return new PartialSqlString("upper(" + ToSql(target, null) + ")");
                case "Trim":
                    if (args.Count == 0)
                        return new PartialSqlString("trim(" + ToSql(target, null) + ")");
                    break;
                case "Equals":
                    if (args.Count == 1)
                        return Compare(ExpressionType.Equal, target, args[0]);
                    break;
                case "Contains":
                case "StartsWith":
                case "EndsWith":
                    if (args.Count == 1 && m.Object != null && m.Object.Type == typeof(string) && !(args[0] is PartialSqlString))
                    {
                        string text = EscapeLike(Convert.ToString(args[0]));
                        string pattern = (m.Method.Name == "StartsWith" ? "" : "%") + text + (m.Method.Name == "EndsWith" ? "" : "%");
                        // This stub matches with a plain LIKE on the column as it stands, with %,
                        // _ and backslash in the text escaped, while OrmLite v3 compares upper()
                        // of the column with the upper-cased pattern, so matching here follows the
                        // database's own case rules.
                        return new PartialSqlString(ToSql(target, null) + " LIKE " + AddParam(pattern));
                    }
                    break;
            }
            throw new NotSupportedException("Method not supported in SQL: " + m);
        }

        /// <summary>Methods of a class named Sql; none is translated here.</summary>
        protected virtual object VisitSqlMethodCall(MethodCallExpression m)
        {
            // Every call on a class named Sql throws here, whereas OrmLite translates such calls
            // into SQL, for example Sql.In into an IN list, Sql.Desc into DESC and Sql.As into an
            // alias.
            throw new NotSupportedException("Method not supported in SQL: " + m);
        }

        protected virtual List<object> VisitExpressionList(ReadOnlyCollection<Expression> original)
        {
            return original.Select(Visit).ToList();
        }

        protected virtual string RemoveQuoteFromAlias(string exp)
        {
            if (exp.Length > 1 && (exp[0] == '"' || exp[0] == '`' || exp[0] == '\'') && exp[exp.Length - 1] == exp[0])
                return exp.Substring(1, exp.Length - 2);
            return exp;
        }

        private object Compare(ExpressionType type, object left, object right)
        {
            if (!(left is PartialSqlString) && right is PartialSqlString)
            {
                object swap = left;
                left = right;
                right = swap;
                type = type == ExpressionType.LessThan ? ExpressionType.GreaterThan
                    : type == ExpressionType.GreaterThan ? ExpressionType.LessThan
                    : type == ExpressionType.LessThanOrEqual ? ExpressionType.GreaterThanOrEqual
                    : type == ExpressionType.GreaterThanOrEqual ? ExpressionType.LessThanOrEqual
                    : type;
            }
            if (!(left is PartialSqlString))
                throw new NotSupportedException("A comparison in SQL needs a column");
            if (right == null && (type == ExpressionType.Equal || type == ExpressionType.NotEqual))
                return new PartialSqlString(left + (type == ExpressionType.Equal ? " IS NULL" : " IS NOT NULL"));

            var column = left as ColumnSqlString;
            string op;
            switch (type)
            {
                case ExpressionType.Equal: op = " = "; break;
                case ExpressionType.NotEqual: op = " <> "; break;
                case ExpressionType.LessThan: op = " < "; break;
                case ExpressionType.LessThanOrEqual: op = " <= "; break;
                case ExpressionType.GreaterThan: op = " > "; break;
                default: op = " >= "; break;
            }
            return new PartialSqlString(left + op + ToSql(right, column == null ? null : column.Field.FieldType));
        }

        /// <summary>SQL of an operand: SQL text as is, a value as a new parameter.</summary>
        private string ToSql(object operand, Type columnType)
        {
            var sql = operand as PartialSqlString;
            if (sql != null)
                return sql.Text;
            Type enumType = columnType == null ? null : (Nullable.GetUnderlyingType(columnType) ?? columnType);
            if (operand != null && enumType != null && enumType.IsEnum && !(operand is Enum) && !(operand is string))
                operand = Enum.ToObject(enumType, operand); // compiled enum comparisons compare the underlying numbers
            return AddParam(operand);
        }

        /// <summary>A condition from a translated operand: a bare bool column becomes "column = true".</summary>
        private string AsCondition(object operand)
        {
            var column = operand as ColumnSqlString;
            if (column != null)
                return column.Text + " = " + AddParam(true);
            var sql = operand as PartialSqlString;
            if (sql != null)
                return sql.Text;
            if (operand is bool)
                return (bool)operand ? "1 = 1" : "1 = 0";
            throw new NotSupportedException("Not a condition: " + operand);
        }

        private string AddParam(object value)
        {
            // Values enter the SQL as named parameters @p0, @p1 and so on, numbered by their
            // position in Params, while OrmLite v3 writes them into the SQL text as quoted
            // literals; the caller must pass Params along with the SQL for it to run.
            string name = "@p" + _params.Count;
            _params.Add(new KeyValuePair<string, object>(name, DbValues.ToDbValue(value)));
            return name;
        }

        private static string EscapeLike(string text)
        {
            return text.Replace("\\", "\\\\").Replace("%", "\\%").Replace("_", "\\_");
        }

        private static Expression StripConvert(Expression e)
        {
            while (e != null && (e.NodeType == ExpressionType.Convert || e.NodeType == ExpressionType.ConvertChecked))
                e = ((UnaryExpression)e).Operand;
            return e;
        }

        private bool ReadsParameter(Expression exp)
        {
            var finder = new ParameterFinder(_lambdaParameters);
            finder.Visit(exp);
            return finder.Found;
        }

        private static object Evaluate(Expression exp)
        {
            var constant = exp as ConstantExpression;
            if (constant != null)
                return constant.Value;
            var member = exp as MemberExpression;
            if (member != null)
            {
                object target = member.Expression == null ? null : Evaluate(member.Expression);
                var field = member.Member as FieldInfo;
                if (field != null)
                    return field.GetValue(target);
                var property = member.Member as PropertyInfo;
                if (property != null && (target != null || property.GetGetMethod(true).IsStatic))
                    return property.GetValue(target, null);
            }
            return Expression.Lambda<Func<object>>(Expression.Convert(exp, typeof(object))).Compile()();
        }

        private class ParameterFinder : ExpressionVisitor
        {
            private readonly ICollection<ParameterExpression> _parameters;

            public ParameterFinder(ICollection<ParameterExpression> parameters)
            {
                _parameters = parameters ?? new ParameterExpression[0];
            }

            public bool Found { get; private set; }

            protected override Expression VisitParameter(ParameterExpression node)
            {
                if (_parameters.Contains(node))
                    Found = true;
                return node;
            }
        }
    }
}

/*
 * Adjusts how OrmLite turns expressions into SQL for Sqlite. Equals calls on columns are rewritten
 * as equality comparisons. SQL helper calls such as In, Desc, As and the aggregates are rendered
 * as SQL fragments, and In expands its list argument, flattened by one level, into quoted literal
 * values.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Text;
using ServiceStack.Text;
using ServiceStack.OrmLite;
using ServiceStack.Logging;
using System.Data;

namespace Calvanex.Domain.Catalogue.OrmLite
{
    internal static class SqliteOrmLiteExtensions
    {
        /// <summary>
        /// Flattens one level only: nested enumerables are expanded, strings stay whole and nulls
        /// are dropped. For example, [1, [2, 3], null, "ab"] gives [1, 2, 3, "ab"], and a null list
        /// gives an empty list.
        /// </summary>
        public static List<object> Flatten(IEnumerable list)
        {
            var results = new List<object>();
            if (list == null) return results;

            foreach (var element in list)
            {
                if (element == null) continue;

                var subList = element as IEnumerable;
                if (subList != null && !(element is string))
                    results.AddRange(subList.Cast<object>());
                else
                    results.Add(element);
            }
            return results;
        }
    }

    public class SqliteExpressionVisitor<T> : SqlExpressionVisitor<T>
    {
        protected override object VisitColumnAccessMethod(MethodCallExpression m)
        {
            if (m.Arguments.Count == 1 && m.Method.Name == "Equals")
            {
                // Both sides are converted to object so Expression.Equal accepts operands whose
                // static types differ.
                return Visit(Expression.Equal(
                    Expression.Convert(m.Object, typeof (object)),
                    Expression.Convert(m.Arguments.First(), typeof (object))
                    ));
            }
            return base.VisitColumnAccessMethod(m);
        }

        protected override object VisitSqlMethodCall(MethodCallExpression m)
        {
            // The first visited argument is the column, and whatever remains are the call's extra
            // arguments.
            var args = this.VisitExpressionList(m.Arguments);
            var quotedColName = args[0];
            args.RemoveAt(0);

            string statement = "";

            switch (m.Method.Name)
            {
                case "In":
                    // The list argument is compiled and evaluated in process, so its values are
                    // inlined as literals rather than parameters. An empty list renders as "col In
                    // ()".
                    var makeStringListExpression = Expression.Lambda<Func<object>>(
                        Expression.Convert(m.Arguments[1], typeof(object)))
                        .Compile();
                    var list = SqliteOrmLiteExtensions.Flatten(makeStringListExpression() as IEnumerable);
                    var sIn = new StringBuilder();
                    foreach (var e in list)
                    {
                        sIn.AppendFormat("{0}{1}", sIn.Length > 0 ? "," : "", OrmLiteConfig.DialectProvider.GetQuotedValue(e, e.GetType()));
                    }
                    statement = string.Format("{0} {1} ({2})", quotedColName, m.Method.Name, sIn);
                    break;
                case "Desc":
                    statement = String.Format("{0} DESC", quotedColName);
                    break;
                case "As":
                    statement = String.Format("{0} AS {1}", quotedColName,
                        OrmLiteConfig.DialectProvider.GetQuotedColumnName(RemoveQuoteFromAlias(args[0].ToString())));
                    break;
                case "Min":
                case "Max":
                case "Avg":
                case "Sum":
                case "Count":
                    // An extra argument is appended after a comma, while Max on column X with no
                    // extra argument gives Max(X).
                    statement = String.Format("{0}({1}{2})", m.Method.Name, quotedColName,
                        args.Count == 1 ? string.Format(",{0}", args[0]) : "");
                    break;
                default:
                    // Any other SQL method name is rejected.
                    throw new NotSupportedException();
            }

            return new PartialSqlString(statement);
        }
    }
}

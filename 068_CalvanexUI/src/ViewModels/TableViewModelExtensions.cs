/*
 * Turns a TableViewModel's grouping, sorting and paging settings into LINQ calls on a query or an
 * in-memory sequence, and wraps the result as an object with iTotalRecords and aaData. Each
 * GetTableData overload that takes a model calls GetTablePage, which orders by the group key, then
 * the sort column, then the additional sort column, applies Skip/Take, and optionally groups the
 * page. ConstructObject then runs the caller's row constructor over the rows, or over each group.
 * Key selectors come from the model's handler dictionaries, keyed by column name, and fall back to
 * DefaultHandler. The generic LINQ methods are looked up once and closed over concrete types on
 * each call.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Reflection;
using Calvanex.Domain.LearningCenter.Entities;
using JALNOTIX.Core.Data;

namespace Calvanex.UI.ViewModels
{
    public static class TableViewModelExtensions
    {
        /// <summary>
        /// Open generic LINQ methods set once by the static constructor. Each use closes them over
        /// the element type and the key type with MakeGenericMethod.
        /// </summary>
        private static readonly MethodInfo QueryableOrderBy;
        private static readonly MethodInfo QueryableOrderByDescending;
        private static readonly MethodInfo QueryableThenBy;
        private static readonly MethodInfo QueryableThenByDescending;
        private static readonly MethodInfo EnumerableOrderBy;
        private static readonly MethodInfo EnumerableOrderByDescending;
        private static readonly MethodInfo EnumerableThenBy;
        private static readonly MethodInfo EnumerableThenByDescending;

        private static readonly MethodInfo EnumerableGroupBy;


        /// <summary>
        /// The parameterless string.ToLower overload, which RewriteIfStringLambda inserts into
        /// string key selectors.
        /// </summary>
        private static readonly MethodInfo StringToLower;

        static TableViewModelExtensions()
        {
            StringToLower = typeof(string).GetMethod("ToLower", Type.EmptyTypes);

            FindOrderBy(typeof(Queryable), out QueryableOrderBy, out QueryableOrderByDescending, out QueryableThenBy, out QueryableThenByDescending);
            FindOrderBy(typeof(Enumerable), out EnumerableOrderBy, out EnumerableOrderByDescending, out EnumerableThenBy, out EnumerableThenByDescending);
            FindGroupBy(out EnumerableGroupBy);
        }

        /// <summary>
        /// Picks GroupBy(source, keySelector). It is the only public static Enumerable.GroupBy
        /// overload with exactly two parameters; the comparer, element-selector and result-selector
        /// overloads all take more. The out value stays null if no method matches.
        /// </summary>
        private static void FindGroupBy(out MethodInfo groupBy)
        {
            groupBy = null;

            var methods = typeof(Enumerable).GetMethods(BindingFlags.Public | BindingFlags.Static);
            foreach (var method in methods)
            {
                if (method.Name.Equals("GroupBy") && method.GetParameters().Length == 2)
                {
                    groupBy = method;
                    break;
                }
            }
        }

        /// <summary>
        /// Takes the first two-parameter overload of each name, which is the one without an
        /// IComparer. The same search works for Queryable (expression key selectors) and Enumerable
        /// (delegate key selectors).
        /// </summary>
        private static void FindOrderBy(Type type, out MethodInfo orderBy, out MethodInfo orderByDescending, out MethodInfo thenBy, out MethodInfo thenByDescending)
        {
            orderBy = null;
            orderByDescending = null;
            thenBy = null;
            thenByDescending = null;

            var methods = type.GetMethods(BindingFlags.Public | BindingFlags.Static);
            foreach (var method in methods)
            {
                // The null guards keep the first match for each name, so a later overload of the
                // same name and arity cannot replace it.
                if (orderBy is null && method.Name.Equals("OrderBy") && method.GetParameters().Length == 2) orderBy = method;
                else if (orderByDescending is null && method.Name.Equals("OrderByDescending") && method.GetParameters().Length == 2) orderByDescending = method;
                else if (thenBy is null && method.Name.Equals("ThenBy") && method.GetParameters().Length == 2) thenBy = method;
                else if (thenByDescending is null && method.Name.Equals("ThenByDescending") && method.GetParameters().Length == 2) thenByDescending = method;

                // Stops scanning once all four methods are found. Any method not found stays null.
                if (orderBy != null && orderByDescending != null && thenBy != null && thenByDescending != null) break;
            }
        }

        /// <summary>
        /// Makes string ordering case-insensitive by wrapping the body in ToLower, so s =&gt;
        /// s.Name becomes s =&gt; s.Name.ToLower(). Keys of other types pass through unchanged.
        /// Only the IQueryable ApplySorting uses this rewrite.
        /// </summary>
        private static LambdaExpression RewriteIfStringLambda(LambdaExpression lambda)
        {
            if (lambda.ReturnType != typeof(string)) return lambda;
            return Expression.Lambda(Expression.Call(lambda.Body, StringToLower), lambda.Parameters);
        }

        /// <summary>
        /// Looks up SortColumn in SortingHandlers. Column names with no handler get a
        /// DefaultHandler, which returns null when T has no public property of that name.
        /// </summary>
        private static LambdaExpression GetOrderByExpression<T>(TableViewModel model)
        {
            IExpressionBuilder expressionBuilder;
            if (!model.SortingHandlers.TryGetValue(model.SortColumn, out expressionBuilder)) expressionBuilder = new DefaultHandler<T>(model.SortColumn);
            return expressionBuilder.Build();
        }

        /// <summary>
        /// Same lookup as GetOrderByExpression, but for AdditionalSortColumn.
        /// </summary>
        private static LambdaExpression GetOrderAdditionalSortExpression<T>(TableViewModel model)
        {
            IExpressionBuilder expressionBuilder;
            if (!model.SortingHandlers.TryGetValue(model.AdditionalSortColumn, out expressionBuilder)) expressionBuilder = new DefaultHandler<T>(model.AdditionalSortColumn);
            return expressionBuilder.Build();
        }

        /// <summary>
        /// Resolves the grouping key from GroupingHelpers by the GroupBy name, with the same
        /// DefaultHandler fallback.
        /// </summary>
        private static LambdaExpression GetGroupByExpression<T>(TableViewModel model)
        {
            IExpressionBuilder expressionBuilder;
            if (!model.GroupingHandlers.TryGetValue(model.GroupBy, out expressionBuilder)) expressionBuilder = new DefaultHandler<T>(model.GroupBy);
            return expressionBuilder.Build();
        }

        /// <summary>
        /// A null key selector leaves the source unchanged. Otherwise the method is closed over T
        /// and the lambda's ReturnType, and the lambda itself is passed, because Queryable methods
        /// take an expression tree.
        /// </summary>
        private static IQueryable<T> ApplySorting<T>(IQueryable<T> source, LambdaExpression expression, MethodInfo orderByMethod)
        {
            if (expression is null) return source;

            orderByMethod = orderByMethod.MakeGenericMethod(new[] { typeof(T), expression.ReturnType });
            return (IQueryable<T>)orderByMethod.Invoke(null, new object[] { source, RewriteIfStringLambda(expression) });
        }

        /// <summary>
        /// The Enumerable methods take a Func, so the lambda is compiled to a delegate first. The
        /// key is then used as is, without the ToLower rewrite.
        /// </summary>
        private static IEnumerable<T> ApplySorting<T>(IEnumerable<T> source, LambdaExpression expression, MethodInfo orderByMethod)
        {
            if (expression is null) return source;

            var orderByDelegate = expression.Compile();
            orderByMethod = orderByMethod.MakeGenericMethod(new[] { typeof(T), expression.ReturnType });
            return (IEnumerable<T>)orderByMethod.Invoke(null, new object[] { source, orderByDelegate });
        }

        /// <summary>
        /// Orders, pages, and then groups in memory. Because the group key is the first ordering,
        /// each group's rows sit next to each other, so grouping the page after Skip/Take still
        /// collects them together. A group that spans two pages appears on both. groupKey comes
        /// back null unless grouping ran.
        /// </summary>
        private static IEnumerable GetTablePage<T>(this IQueryable<T> source, TableViewModel model, out Type groupKey)
            where T : class, IEntity
        {
            groupKey = null;

            var useGrouping = !string.IsNullOrWhiteSpace(model.GroupBy);
            var groupBy = useGrouping ? GetGroupByExpression<T>(model) : null;

            var hasSortedField = false;

            if (useGrouping)
            {
                // A custom ordering handler registered for the group column takes priority over
                // the built key selector. The flag passed is true here, and !useGrouping below, so
                // it is true exactly when the call is the first ordering applied.
                if (model.OrderByHandlers.TryGetValue(model.GroupBy, out var o))
                    source = (IQueryable<T>)o.ApplyOrderingAsc(source, true);
                else
                    source = ApplySorting(source, groupBy, QueryableOrderBy);

                hasSortedField = true;
            }

            if (!string.IsNullOrEmpty(model.SortColumn) && model.SortAsc.HasValue)
            {
                if (model.OrderByHandlers.TryGetValue(model.SortColumn, out var o))
                {
                    source = model.SortAsc == true
                          ? (IQueryable<T>)o.ApplyOrderingAsc(source, !useGrouping)
                          : (IQueryable<T>)o.ApplyOrderingDesc(source, !useGrouping);
                }
                else
                {
                    // With grouping, the sort column becomes a secondary ordering (ThenBy or
                    // ThenByDescending) under the group key. Without grouping it is the primary
                    // OrderBy or OrderByDescending.
                    source = ApplySorting(source, GetOrderByExpression<T>(model),
                       model.SortAsc == true
                          ? (useGrouping ? QueryableThenBy : QueryableOrderBy)
                          : (useGrouping ? QueryableThenByDescending : QueryableOrderByDescending));
                }

                hasSortedField = true;
            }

            // The additional column is always ascending. It becomes a ThenBy tiebreaker when an
            // earlier ordering exists, and the primary OrderBy otherwise.
            if (!string.IsNullOrEmpty(model.AdditionalSortColumn))
            {
                source = ApplySorting(source, GetOrderAdditionalSortExpression<T>(model), hasSortedField ? QueryableThenBy : QueryableOrderBy);
            }

            // Pages only when both values are set, and page numbers start at 1. For example,
            // CurrentPage 3 with PageSize 25 skips 50 rows and takes 25. A CurrentPage of 1 or
            // less skips nothing.
            if (model.CurrentPage.HasValue && model.PageSize.HasValue)
            {
                if (model.CurrentPage.Value > 1)
                    source = source.Skip((model.CurrentPage.Value - 1) * model.PageSize.Value);

                source = source.Take(model.PageSize.Value);
            }

            // The key selector is built again and compiled. Grouping runs with Enumerable.GroupBy
            // over source.AsEnumerable(), so the ordered and paged query runs first and only the
            // page is grouped in memory. The result is passed through a closed
            // AsEnumerable<IGrouping<key, T>> before being returned as a plain IEnumerable.
            if (useGrouping)
            {
                var group = GetGroupByExpression<T>(model);
                if (group != null)
                {
                    groupKey = group.ReturnType;

                    var groupByMethod = EnumerableGroupBy.MakeGenericMethod(new[] { typeof(T), groupKey });
                    var groupedData = groupByMethod.Invoke(null, new object[] { source.AsEnumerable(), group.Compile() });
                    return (IEnumerable)typeof(Enumerable)
                        .GetMethod("AsEnumerable", BindingFlags.Static | BindingFlags.Public)
                        .MakeGenericMethod(typeof(IGrouping<,>).MakeGenericType(group.ReturnType, typeof(T)))
                        .Invoke(null, new[] { groupedData });
                }
            }

            return source.AsEnumerable();
        }

        /// <summary>
        /// Same ordering and paging as the grouped overload, but it never groups. GroupBy only
        /// affects the order, and the flat entity sequence is returned.
        /// </summary>
        private static IEnumerable<T> GetTablePage<T>(this IQueryable<T> source, TableViewModel model)
            where T : class, IEntity
        {
            var useGrouping = !string.IsNullOrWhiteSpace(model.GroupBy);
            var groupBy = useGrouping ? GetGroupByExpression<T>(model) : null;

            var hasSortedField = false;

            if (useGrouping)
            {
                if (model.OrderByHandlers.TryGetValue(model.GroupBy, out var o))
                    source = (IQueryable<T>)o.ApplyOrderingAsc(source, true);
                else
                    source = ApplySorting(source, groupBy, QueryableOrderBy);

                hasSortedField = true;
            }

            if (!string.IsNullOrEmpty(model.SortColumn) && model.SortAsc.HasValue)
            {
                if (model.OrderByHandlers.TryGetValue(model.SortColumn, out var o))
                {
                    source = model.SortAsc == true
                          ? (IQueryable<T>)o.ApplyOrderingAsc(source, !useGrouping)
                          : (IQueryable<T>)o.ApplyOrderingDesc(source, !useGrouping);
                }
                else
                {
                    source = ApplySorting(source, GetOrderByExpression<T>(model),
                       model.SortAsc == true
                          ? (useGrouping ? QueryableThenBy : QueryableOrderBy)
                          : (useGrouping ? QueryableThenByDescending : QueryableOrderByDescending));
                }

                hasSortedField = true;
            }

            if (!string.IsNullOrEmpty(model.AdditionalSortColumn))
            {
                source = ApplySorting(source, GetOrderAdditionalSortExpression<T>(model), hasSortedField ? QueryableThenBy : QueryableOrderBy);
            }

            if (model.CurrentPage.HasValue && model.PageSize.HasValue)
            {
                if (model.CurrentPage.Value > 1)
                    source = source.Skip((model.CurrentPage.Value - 1) * model.PageSize.Value);

                source = source.Take(model.PageSize.Value);
            }

            return source.AsEnumerable();
        }

        /// <summary>
        /// In-memory variant. It has no OrderByHandlers branch, and it decides between OrderBy and
        /// ThenBy from hasSortedField. When the group column has no matching property, groupBy is
        /// null and hasSortedField stays false, so the sort column is applied with OrderBy.
        /// Grouping then runs directly on the paged sequence.
        /// </summary>
        private static IEnumerable GetTablePage<T>(this IEnumerable<T> source, TableViewModel model, out Type groupKey)
        {
            groupKey = null;

            var useGrouping = !string.IsNullOrWhiteSpace(model.GroupBy);
            var groupBy = useGrouping ? GetGroupByExpression<T>(model) : null;

            var hasSortedField = false;

            if (useGrouping)
            {
                source = ApplySorting(source, groupBy, EnumerableOrderBy);
                hasSortedField = groupBy != null;
            }

            if (!string.IsNullOrEmpty(model.SortColumn) && model.SortAsc.HasValue)
            {
                source = ApplySorting(source, GetOrderByExpression<T>(model),
                   model.SortAsc == true
                      ? (hasSortedField ? EnumerableThenBy : EnumerableOrderBy)
                      : (hasSortedField ? EnumerableThenByDescending : EnumerableOrderByDescending));

                hasSortedField = true;
            }

            if (!string.IsNullOrEmpty(model.AdditionalSortColumn))
            {
                source = ApplySorting(source, GetOrderAdditionalSortExpression<T>(model), hasSortedField ? EnumerableThenBy : EnumerableOrderBy);
            }

            if (model.CurrentPage.HasValue && model.PageSize.HasValue)
            {
                if (model.CurrentPage.Value > 1)
                    source = source.Skip((model.CurrentPage.Value - 1) * model.PageSize.Value);

                source = source.Take(model.PageSize.Value);
            }

            if (useGrouping)
            {
                var group = GetGroupByExpression<T>(model);
                if (group != null)
                {
                    groupKey = group.ReturnType;

                    var groupByMethod = EnumerableGroupBy.MakeGenericMethod(new[] { typeof(T), groupKey });
                    return (IEnumerable)groupByMethod.Invoke(null, new object[] { source, group.Compile() });
                }
            }

            return source;
        }

        /// <summary>
        /// Produces the { iTotalRecords, aaData } object. When groupKey is set, the key type is
        /// known only at runtime, so GroupingHelper is closed over it by reflection and its
        /// GetGroupedData is invoked. Otherwise the data is cast to IEnumerable&lt;TEntity&gt; and
        /// projected into a list.
        /// </summary>
        private static object ConstructObject<TEntity, TProperty>(IEnumerable data, int count, Func<TEntity, TProperty> rowConstructor, Type groupKey)
        {
            if (groupKey != null)
            {
                var groupingHelper = typeof(GroupingHelper<,,>).MakeGenericType(typeof(TEntity), groupKey, typeof(TProperty));
                var getGroupedDataMethod = groupingHelper.GetMethod("GetGroupedData", BindingFlags.Public | BindingFlags.Static);
                // Here aaData is a list of { groupName, rows } items rather than flat rows.
                return new { iTotalRecords = count, aaData = getGroupedDataMethod.Invoke(null, new object[] { data, rowConstructor }) };
            }

            return new
            {
                iTotalRecords = count,
                aaData = ((IEnumerable<TEntity>)data).Select(rowConstructor).ToList(),
            };
        }

        /// <summary>
        /// iTotalRecords is source.Count() over the whole source before paging, so it counts every
        /// row, not just the page. This runs a separate count on the query.
        /// </summary>
        public static object GetTableData<TEntity, TProperty>(this IQueryable<TEntity> source, TableViewModel model, Func<TEntity, TProperty> rowConstructor)
            where TEntity : class, IEntity
        {
            var page = source.GetTablePage(model, out var groupKey);
            return ConstructObject(page, source.Count(), rowConstructor, groupKey);
        }

        /// <summary>
        /// Returns the sorted and paged entities directly, with no count and no grouping.
        /// </summary>
        public static IEnumerable<TEntity> GetTableData<TEntity>(this IQueryable<TEntity> source, TableViewModel model)
            where TEntity : class, IEntity
        {
            return source.GetTablePage(model);
        }

        /// <summary>
        /// Counts by enumerating the source again after paging, so a source that can be enumerated
        /// only once is not suitable here.
        /// </summary>
        public static object GetTableData<TObject, TProperty>(this IEnumerable<TObject> source, TableViewModel model, Func<TObject, TProperty> rowConstructor)
        {
            var page = source.GetTablePage(model, out var groupKey);
            return ConstructObject(page, source.Count(), rowConstructor, groupKey);
        }

        /// <summary>
        /// No model is involved: every row is projected in source order, and the count covers all
        /// of them.
        /// </summary>
        public static object GetTableData<TObject, TProperty>(this IEnumerable<TObject> source, Func<TObject, TProperty> rowConstructor)
        {
            return ConstructObject(source, source.Count(), rowConstructor, null);
        }

        /// <summary>
        /// The caller has already cut the page and supplies the total. seed is copied into the
        /// result unchanged.
        /// </summary>
        public static object GetTableData<TObject, TProperty>(this IEnumerable<TObject> page, Func<TObject, TProperty> rowConstructor, int totalCount, string seed)
        {
            return new { seed = seed, iTotalRecords = totalCount, aaData = page.Select(rowConstructor).ToList(), };
        }

        /// <summary>
        /// Uses the list's Count property instead of enumerating, and otherwise follows the
        /// IEnumerable path.
        /// </summary>
        public static object GetTableData<TObject, TProperty>(this IList<TObject> source, TableViewModel model, Func<TObject, TProperty> rowConstructor)
        {
            var page = source.GetTablePage(model, out var groupKey);
            return ConstructObject(page, source.Count, rowConstructor, groupKey);
        }

        private class GroupingHelper<TEntity, TKey, TProperty>
        {
            /// <summary>
            /// Orders the groups by key with the default comparer. Each group name comes from
            /// Convert.ToString, which gives an empty string for a null key. rows is a lazy Select
            /// that runs only when the result is enumerated.
            /// </summary>
            public static object GetGroupedData(IEnumerable<IGrouping<TKey, TEntity>> grouping, Func<TEntity, TProperty> rowConstructor)
            {
                return grouping
                            .OrderBy(g => g.Key)
                            .Select(g => new
                            {
                                groupName = Convert.ToString(g.Key),
                                rows = g.Select(rowConstructor),
                            })
                            .ToList();
            }
        }
    }

    /// <summary>
    /// Fallback key builder. For a column name such as "Name", it builds s =&gt; s.Name over the
    /// public instance property with that exact name. It returns null when no such property exists,
    /// and callers then skip that ordering or grouping step.
    /// </summary>
    public class DefaultHandler<T> : IExpressionBuilder
    {
        private readonly string _column;

        public DefaultHandler(string column)
        {
            _column = column;
        }

        public LambdaExpression Build()
        {
            var prop = typeof(T).GetProperty(_column, BindingFlags.Public | BindingFlags.Instance | BindingFlags.FlattenHierarchy);
            if (prop is null) return null;

            // The explicit Func<T, PropertyType> type makes the lambda's ReturnType the property
            // type, which ApplySorting and GroupBy use as the key type argument.
            var funcType = typeof(Func<,>).MakeGenericType(typeof(T), prop.PropertyType);
            var parameter = Expression.Parameter(typeof(T), "s");
            var propertyAccess = Expression.Property(parameter, prop);
            return Expression.Lambda(funcType, propertyAccess, parameter);
        }
    }
}

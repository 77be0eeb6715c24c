/*
 * Applies sort, paging and grouping settings to an IQueryable by building LINQ calls and invoking
 * them through reflection. The static constructor resolves the two-argument OrderBy,
 * OrderByDescending, ThenBy, ThenByDescending and GroupBy methods once. Each sort looks up a key
 * lambda by column name, either from a caller-supplied mapping or from a public property of T,
 * lowercases string keys, and invokes the resolved method generically. ApplyTo chains the primary
 * sort, the extra sorts and Skip/Take in that order; the grouping variants also group the
 * resulting page in memory.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Reflection;
using Calvanex.Domain.Common;

namespace Calvanex.Domain.Exam.NHibernate.Attempts
{
    public static class PagingValuesExtensions
    {
        /// <summary>
        /// The parameterless ToLower, used to make string sort keys case-insensitive.
        /// </summary>
        private static readonly MethodInfo StringToLower;

        private static readonly MethodInfo QueryableOrderBy;
        private static readonly MethodInfo QueryableOrderByDescending;
        private static readonly MethodInfo QueryableThenBy;
        private static readonly MethodInfo QueryableThenByDescending;

        private static readonly MethodInfo EnumerableGroupBy;

        static PagingValuesExtensions()
        {
            StringToLower = typeof(string).GetMethod("ToLower", new Type[0]);
            FindOrderBy(typeof(Queryable),
                out QueryableOrderBy, out QueryableOrderByDescending, out QueryableThenBy, out QueryableThenByDescending);
            FindGroupBy(out EnumerableGroupBy);
        }

        /// <summary>
        /// Picks the first public static GroupBy with two parameters, the (source, keySelector)
        /// form.
        /// </summary>
        private static void FindGroupBy(out MethodInfo groupBy)
        {
            groupBy = null;
            foreach (var method in typeof(Enumerable).GetMethods(BindingFlags.Static | BindingFlags.Public))
            {
                if (method.Name.Equals("GroupBy") && method.GetParameters().Length == 2)
                {
                    groupBy = method;
                    return;
                }
            }
        }

        /// <summary>
        /// Keeps the first two-parameter overload of each name, which leaves out the forms that
        /// take a comparer, and stops once all four are found.
        /// </summary>
        private static void FindOrderBy(Type type, out MethodInfo orderBy, out MethodInfo orderByDescending,
            out MethodInfo thenBy, out MethodInfo thenByDescending)
        {
            orderBy = null;
            orderByDescending = null;
            thenBy = null;
            thenByDescending = null;

            foreach (var method in type.GetMethods(BindingFlags.Static | BindingFlags.Public))
            {
                if (orderBy == null && method.Name.Equals("OrderBy") && method.GetParameters().Length == 2)
                    orderBy = method;
                else if (orderByDescending == null && method.Name.Equals("OrderByDescending") && method.GetParameters().Length == 2)
                    orderByDescending = method;
                else if (thenBy == null && method.Name.Equals("ThenBy") && method.GetParameters().Length == 2)
                    thenBy = method;
                else if (thenByDescending == null && method.Name.Equals("ThenByDescending") && method.GetParameters().Length == 2)
                    thenByDescending = method;

                if (orderBy != null && orderByDescending != null && thenBy != null && thenByDescending != null)
                    break;
            }
        }

        /// <summary>
        /// Builds s =&gt; s.Column typed as Func&lt;T, TProperty&gt;; the name must match a public
        /// instance property exactly, since no IgnoreCase flag is passed, otherwise
        /// ArgumentException is thrown.
        /// </summary>
        private static LambdaExpression BuildLambda<T>(string column)
        {
            var prop = typeof(T).GetProperty(column, BindingFlags.Public | BindingFlags.Instance | BindingFlags.FlattenHierarchy);

            if (prop == null)
                throw new ArgumentException("Invalid sortColumn value. Property not found");

            var type = typeof(Func<,>).MakeGenericType(typeof(T), prop.PropertyType);

            var parameter = Expression.Parameter(typeof(T), "s");
            var propertyExpression = Expression.Property(parameter, prop);

            return Expression.Lambda(type, propertyExpression, parameter);
        }

        /// <summary>
        /// Turns s =&gt; s.Name into s =&gt; s.Name != null ? s.Name.ToLower() : s.Name, so "b" and
        /// "A" sort as A before b; null keys stay null and keys of other types pass through
        /// unchanged.
        /// </summary>
        private static LambdaExpression RewriteIfStringLambda(LambdaExpression lambda)
        {
            if (lambda.ReturnType != typeof(string))
                return lambda;

            return Expression.Lambda(Expression.Condition(Expression.NotEqual(lambda.Body, Expression.Constant(null, typeof(object))), 
                    Expression.Call(lambda.Body, StringToLower), lambda.Body), lambda.Parameters);
        }

        /// <summary>
        /// A null or true sortAsc sorts ascending; only false picks the descending method.
        /// </summary>
        private static IQueryable<T> ApplySorting<T>(this IQueryable<T> query, IDictionary<string, LambdaExpression> mapping,
            string sortColumn, bool? sortAsc = null)
        {
            var sortMethod = !sortAsc.HasValue || sortAsc.Value ? QueryableOrderBy : QueryableOrderByDescending;
            return ApplySorting(query, sortMethod, mapping, sortColumn);
        }

        /// <summary>
        /// ThenBy's reflected first parameter is IOrderedQueryable&lt;T&gt;, so the query given
        /// here must already carry an ordering from ApplySorting.
        /// </summary>
        private static IQueryable<T> ApplyAdditionalSorting<T>(this IQueryable<T> query, IDictionary<string, LambdaExpression> mapping,
            string sortColumn, bool? sortAsc = null)
        {
            var sortMethod = !sortAsc.HasValue || sortAsc.Value ? QueryableThenBy : QueryableThenByDescending;
            return ApplySorting(query, sortMethod, mapping, sortColumn);
        }

        /// <summary>
        /// A blank column leaves the query unchanged; a mapping entry for the column wins over a
        /// property of the same name.
        /// </summary>
        private static IQueryable<T> ApplySorting<T>(IQueryable<T> query, MethodInfo sortMethod,
            IDictionary<string, LambdaExpression> mapping, string sortColumn)
        {
            if (String.IsNullOrWhiteSpace(sortColumn))
                return query;

            LambdaExpression sortingLambda;
            if (mapping == null || !mapping.TryGetValue(sortColumn, out sortingLambda))
                sortingLambda = BuildLambda<T>(sortColumn);

            sortingLambda = RewriteIfStringLambda(sortingLambda);

            return ApplySorting(query, sortMethod, sortingLambda);
        }

        /// <summary>
        /// Closes the method over T and the key type and invokes it statically; the key type comes
        /// from the lambda after any string rewrite.
        /// </summary>
        private static IQueryable<T> ApplySorting<T>(IQueryable<T> query, MethodInfo sortMethod, LambdaExpression sortingLambda)
        {
            return sortMethod.MakeGenericMethod(typeof(T), sortingLambda.ReturnType)
                .Invoke(null, new object[] { query, sortingLambda })
                as IQueryable<T>;
        }

        /// <summary>
        /// Pages only when both values are given. Example: pageSize 20 with pageNumber 3 skips 40
        /// and takes 20; pageNumber 1 or less just takes the first pageSize rows.
        /// </summary>
        private static IQueryable<T> ApplyPaging<T>(this IQueryable<T> query, int? pageSize = null, int? pageNumber = null)
        {
            if (pageSize == null || pageNumber == null)
                return query;

            if (pageNumber.Value > 1)
                query = query.Skip((pageNumber.Value - 1) * pageSize.Value);

            return query.Take(pageSize.Value);
        }

        /// <summary>
        /// Unlike sorting, a blank column throws here and string keys are not lowercased, so "a"
        /// and "A" form separate groups. The key is boxed to object and grouping runs in memory
        /// over AsEnumerable, so it covers only the rows the query returns; Enumerable.GroupBy
        /// keeps groups in order of first appearance, which preserves the sort.
        /// </summary>
        public static IEnumerable<IGrouping<object, T>> ApplyGrouping<T>(this IQueryable<T> query,
            IDictionary<string, LambdaExpression> mapping, string groupingColumn)
        {
            if (String.IsNullOrWhiteSpace(groupingColumn))
                throw new InvalidOperationException("Can't group by empty column name");

            LambdaExpression groupingLambda;
            if (mapping == null || !mapping.TryGetValue(groupingColumn, out groupingLambda))
                groupingLambda = BuildLambda<T>(groupingColumn);

            var keySelector = Expression.Lambda<Func<T, object>>(
                Expression.Convert(groupingLambda.Body, typeof(object)), groupingLambda.Parameters);
            return (IEnumerable<IGrouping<object, T>>)EnumerableGroupBy
                .MakeGenericMethod(typeof(T), typeof(object))
                .Invoke(null, new object[] {query.AsEnumerable(), keySelector.Compile()});
        }

        /// <summary>
        /// Sorting runs before paging so that Skip and Take pick rows from the ordered sequence.
        /// </summary>
        public static IQueryable<T> ApplyTo<T>(this PagingValues paging, IQueryable<T> query,
            IDictionary<string, LambdaExpression> mapping = null)
        {
            query = query.ApplySorting(mapping, paging.SortByColumn, paging.SortAsc);
            if (paging.AdditionalSorting != null)
            {
                foreach (var sortOption in paging.AdditionalSorting)
                    query = query.ApplyAdditionalSorting(mapping, sortOption.SortByColumn, sortOption.SortAsc);
            }
            query = query.ApplyPaging(paging.PageSize, paging.PageNumber);
            return query;
        }

        public static IEnumerable<IGrouping<object, T>> ApplyTo<T>(this GroupingPagingValues paging, IQueryable<T> query,
            IDictionary<string, LambdaExpression> mapping = null)
        {
            // Sorting first by the group column, or by SortGroupsByColumn when set, keeps a
            // group's rows together on a page; the item sort then applies as a ThenBy within each
            // group.
            query = query
                .ApplySorting(mapping, paging.SortGroupsByColumn ?? paging.GroupByColumn, paging.SortGroupsAsc)
                .ApplyAdditionalSorting(mapping, paging.SortByColumn, paging.SortAsc);
            if (paging.AdditionalSorting != null)
            {
                foreach (var sortOption in paging.AdditionalSorting)
                    query = query.ApplyAdditionalSorting(mapping, sortOption.SortByColumn, sortOption.SortAsc);
            }
            return query
                .ApplyPaging(paging.PageSize, paging.PageNumber)
                .ApplyGrouping(mapping, paging.GroupByColumn);
        }

        /// <summary>
        /// Same as the grouping ApplyTo but without item or additional sorts, so rows within a
        /// group are ordered only by the group sort.
        /// </summary>
        public static IEnumerable<IGrouping<object, T>> ApplyGroupingWithoutAdditionalSorting<T>(this GroupingPagingValues paging, IQueryable<T> query,
            IDictionary<string, LambdaExpression> mapping = null)
        {
            return query
                .ApplySorting(mapping, paging.SortGroupsByColumn ?? paging.GroupByColumn, paging.SortGroupsAsc)
                .ApplyPaging(paging.PageSize, paging.PageNumber)
                .ApplyGrouping(mapping, paging.GroupByColumn);
        }
    }
}

/*
 * Builds one page of table rows from an IQueryable, IEnumerable or IList, using a TableViewModel's
 * grouping, sort column, sort direction and paging. GetTableData calls GetTablePage to order by
 * the group key and then by the column, apply Skip/Take and group the page in memory;
 * ConstructObject then wraps the rows as an anonymous object with Count and Rows. Key lambdas come
 * from the model's handler maps or from DefaultHandler. The generic LINQ methods are found once in
 * the static constructor and closed per call with MakeGenericMethod, because the key type is known
 * only at run time.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Reflection;
using JALNOTIX.Core.Data;

namespace Calvanex.UI.ViewModels
{
    public static class TableViewModelExtensions
    {

        static TableViewModelExtensions()
        {
            // This is the parameterless ToLower, the one RewriteIfStringLambda appends to string
            // keys.
            StringToLower = typeof(System.String).GetMethod("ToLower", Type.EmptyTypes);

            FindOrderBy(typeof(Queryable), out QueryableOrderBy, out QueryableOrderByDescending, out QueryableThenBy, out QueryableThenByDescending);
            FindOrderBy(typeof(Enumerable), out EnumerableOrderBy, out EnumerableOrderByDescending, out EnumerableThenBy, out EnumerableThenByDescending);
            FindGroupBy(out EnumerableGroupBy);
        }

        /// <summary>
        /// Takes the first public static Enumerable.GroupBy with two parameters, the overload
        /// taking a source and a key selector.
        /// </summary>
        private static void FindGroupBy(out MethodInfo groupBy)
        {
            groupBy = null;
            var methods = typeof(Enumerable).GetMethods(BindingFlags.Static | BindingFlags.Public);
            foreach(var method in methods)
            {
                if(method.Name.Equals("GroupBy") && method.GetParameters().Length == 2)
                {
                    groupBy = method;
                    break;
                }
            }
        }

        /// <summary>
        /// The two-parameter overloads are the ones without a comparer. On Queryable the key
        /// selector is an Expression, and on Enumerable it is a Func. Each slot keeps its first
        /// match.
        /// </summary>
        private static void FindOrderBy(Type type, out MethodInfo orderBy, out MethodInfo orderByDescending, out MethodInfo thenBy, out MethodInfo thenByDescending)
        {
            orderBy = null;
            orderByDescending = null;
            thenBy = null;
            thenByDescending = null;
            var methods = type.GetMethods(BindingFlags.Static | BindingFlags.Public);
            foreach(var method in methods)
            {
                if(orderBy == null && method.Name.Equals("OrderBy") && method.GetParameters().Length == 2)
                    orderBy = method;
                else if(orderByDescending == null && method.Name.Equals("OrderByDescending") && method.GetParameters().Length == 2)
                    orderByDescending = method;
                else if(thenBy == null && method.Name.Equals("ThenBy") && method.GetParameters().Length == 2)
                    thenBy = method;
                else if(thenByDescending == null && method.Name.Equals("ThenByDescending") && method.GetParameters().Length == 2)
                    thenByDescending = method;

                // The loop stops as soon as all four methods are found.
                if(orderBy != null && orderByDescending != null && thenBy != null && thenByDescending != null)
                    break;
            }
        }

        /// <summary>
        /// Возвращает лямбда-выражение, умеющее сравнивать строки без учета регистра.
        /// </summary>
        /// <param name="lambda">Оригинальное лямбда-выражение.</param>
        /// <returns>Если лямбда-выражение возвращает строку, то будет возвращено новое выражение, вызывающее метод ToLower. В иных случаях будет возвращено оригинальное выражение.</returns>
        private static LambdaExpression RewriteIfStringLambda(LambdaExpression lambda)
        {
            // Only keys of exact type String are rewritten; numeric, date and other keys keep
            // their default ordering.
            if(lambda.ReturnType != typeof(System.String))
                return lambda;

            // The new lambda reuses the original parameters, so the call to ToLower is applied to
            // the same row. For example, o => o.Name becomes o => o.Name.ToLower().
            return Expression.Lambda(Expression.Call(lambda.Body, StringToLower), lambda.Parameters);
        }

        /// <summary>
        /// A registered handler wins; otherwise the column name is read as a property of T. Callers
        /// reach this only after checking that SortColumn is not empty.
        /// </summary>
        private static LambdaExpression GetOrderByExpression<T>(TableViewModel model)
        {
            IExpressionBuilder handler;
            if (!model.SortingHandlers.TryGetValue(model.SortColumn, out handler))
                handler = new DefaultHandler<T>(model.SortColumn);

            return handler.Build();
        }

        /// <summary>
        /// Callers reach this only when GroupBy is not blank.
        /// </summary>
        private static LambdaExpression GetGroupByExpression<T>(TableViewModel model)
        {
            IExpressionBuilder handler;
            if (!model.GroupingHandlers.TryGetValue(model.GroupBy, out handler))
                handler = new DefaultHandler<T>(model.GroupBy);

            return handler.Build();
        }

        /// <summary>
        /// The method is closed over T and the lambda's return type, e.g. OrderBy&lt;Employee,
        /// String&gt;. The key is lowercased first when it is a string. A null lambda leaves the
        /// source unchanged.
        /// </summary>
        private static IQueryable<T> ApplySorting<T>(IQueryable<T> source, LambdaExpression expression, MethodInfo orderByMethod)
        {
            if (expression == null)
                return source;
            orderByMethod = orderByMethod.MakeGenericMethod(typeof(T), expression.ReturnType);
            return (IQueryable<T>)orderByMethod.Invoke(null, new object[] { source, RewriteIfStringLambda(expression) });
        }

        /// <summary>
        /// Enumerable's methods take a Func, so the lambda is compiled, and no lowercasing is done.
        /// Sorting in memory is therefore case-sensitive.
        /// </summary>
        private static IEnumerable<T> ApplySorting<T>(IEnumerable<T> source, LambdaExpression expression, MethodInfo orderByMethod)
        {
            if(expression == null)
                return source;
            var body = expression.Compile();
            orderByMethod = orderByMethod.MakeGenericMethod(typeof(T), expression.ReturnType);
            return (IEnumerable<T>)orderByMethod.Invoke(null, new object[] { source, body });
        }

        /// <summary>
        /// Возвращает готоую для постепенного перечисления страницу данных для таблицы.
        /// </summary>
        /// <param name="source">Источник данных.</param>
        /// <param name="model">Модель таблицы.</param>
        /// <param name="defaultSortGroups">Если <code>true</code> будет установлен стандартный (возрастающий 
        /// порядок сортировки строк в группах), иначе Linq сам определит порядок сортировки.</param>
        /// <param name="groupKey">Тип группы.</param>
        /// <returns>Готовую для преобразования в представление страницу данных.</returns>
        private static IEnumerable GetTablePage<T>(this IQueryable<T> source, TableViewModel model, bool defaultSortGroups, out Type groupKey) where T : class, IEntity
        {
            groupKey = null;
            var hasGroup = !String.IsNullOrWhiteSpace(model.GroupBy);
            // The group lambda may be null when DefaultHandler finds no property, and ApplySorting
            // then skips the group ordering.
            var groupByExpression = hasGroup ? GetGroupByExpression<T>(model) : null;

            // Если группировка задана, но не задан порядок сортировки, сначала сортируем все по полю группировки
            if (hasGroup && defaultSortGroups)
            {
                // Если обработчик сортировки задается конечным вызовом - IQueryable, то данные будут сортированы в базе
                IOrderByBuilder orderByHandler;
                // A handler registered under the group column applies its own ascending ordering
                // in place of the key lambda.
                if (model.OrderByHandlers.TryGetValue(model.GroupBy, out orderByHandler))
                    source = orderByHandler.ApplyOrderingAsc(source);
                else
                    source = ApplySorting(source, groupByExpression, QueryableOrderBy);
            }

            // Затем сортируем по столбцу
            if (!String.IsNullOrEmpty(model.SortColumn) && model.SortAsc.HasValue)
            {
                IOrderByBuilder orderByHandler;
                if (model.OrderByHandlers.TryGetValue(model.SortColumn, out orderByHandler))
                {
                    // Passing !hasGroup tells the handler whether its ordering comes first or
                    // follows a grouped ordering.
                    source = model.SortAsc.Value
                        ? orderByHandler.ApplyOrderingAsc(source, !hasGroup)
                        : orderByHandler.ApplyOrderingDesc(source, !hasGroup);
                }
                else
                {
                    // ThenBy is used only when the group ordering was applied, so the column sorts
                    // inside groups. For example, SortAsc = false on a grouped table with
                    // defaultSortGroups picks ThenByDescending, while an ungrouped table gets
                    // OrderByDescending.
                    source = ApplySorting(source, GetOrderByExpression<T>(model),
                        model.SortAsc.Value
                            ? hasGroup && defaultSortGroups
                                ? QueryableThenBy
                                : QueryableOrderBy
                            : hasGroup && defaultSortGroups
                                ? QueryableThenByDescending
                                : QueryableOrderByDescending);
                }
            }

            // For CurrentPage 3 and PageSize 20, this skips 40 rows and takes 20, so rows 41 to
            // 60. Paging comes before grouping, so each group holds only this page's rows, and one
            // group can be split across pages.
            if (model.CurrentPage.HasValue && model.PageSize.HasValue)
            {
                if (model.CurrentPage.Value > 1)
                    source = source.Skip((model.CurrentPage.Value - 1) * model.PageSize.Value);
                source = source.Take(model.PageSize.Value);
            }

            // From here on, work runs in memory over the paged result, so the grouping below uses
            // a compiled delegate.
            var enumerable = source.AsEnumerable();

            if (hasGroup)
            {
                // If the group lambda is null, the flat page is returned and groupKey stays null,
                // so ConstructObject builds ungrouped rows.
                var grouping = GetGroupByExpression<T>(model);
                if (grouping != null)
                {
                    groupKey = grouping.ReturnType;
                    // source.GroupBy<TSource, TKey>()
                    var groupingMethod = EnumerableGroupBy.MakeGenericMethod(typeof(T), groupKey);
                    var grouped = groupingMethod.Invoke(null, new object[] { enumerable, grouping.Compile() });
                    // AsEnumerable is closed over IGrouping<TKey, T>, so the returned object is
                    // typed as a sequence of groups that GroupingHelper can accept.
                    var asEnumerable = typeof (Enumerable).GetMethod("AsEnumerable", BindingFlags.Static | BindingFlags.Public)
                                                          .MakeGenericMethod(typeof (IGrouping<,>).MakeGenericType(grouping.ReturnType, typeof (T)));
                    return (IEnumerable)asEnumerable.Invoke(null, new object[] { grouped });
                }
            }

            return enumerable;
        }

        /// <summary>
        /// Возвращает готоую для постепенного перечисления страницу данных для таблицы.
        /// </summary>
        /// <param name="source">Источник данных.</param>
        /// <param name="model">Модель таблицы.</param>
        /// <param name="defaultSortGroups">Если <code>true</code> будет установлен стандартный (возрастающий 
        /// порядок сортировки строк в группах), иначе Linq сам определит порядок сортировки.</param>
        /// <param name="groupKey">Тип группы.</param>
        /// <returns>Готовую для преобразования в представление страницу данных.</returns>
        private static IEnumerable GetTablePage<T>(this IEnumerable<T> source, TableViewModel model, bool defaultSortGroups, out Type groupKey)
        {
            groupKey = null;

            var hasGroup = !String.IsNullOrWhiteSpace(model.GroupBy);
            var groupByExpression = hasGroup ? GetGroupByExpression<T>(model) : null;

            // Если группировка задана, но не задан порядок сортировки, сначала сортируем все по полю группировки
            if (hasGroup && defaultSortGroups)
                source = ApplySorting(source, groupByExpression, EnumerableOrderBy);

            // This is true after the group ordering, and also when the caller passed a sequence
            // that is already ordered. In that case the column sort is chained with ThenBy onto
            // the caller's order.
            var isOdered = source is IOrderedEnumerable<T>;

            // Затем сортируем по столбцу
            if (!String.IsNullOrEmpty(model.SortColumn) && model.SortAsc.HasValue)
            {
                // This path does not look at OrderByHandlers; only key lambdas from
                // SortingHandlers or DefaultHandler are used.
                source = ApplySorting(source, GetOrderByExpression<T>(model),
                    model.SortAsc.Value
                        ? isOdered ? EnumerableThenBy : EnumerableOrderBy
                        : isOdered ? EnumerableThenByDescending : EnumerableOrderByDescending);
            }

            if (model.CurrentPage.HasValue && model.PageSize.HasValue)
            {
                if (model.CurrentPage.Value > 1)
                    source = source.Skip((model.CurrentPage.Value - 1)*model.PageSize.Value);
                source = source.Take(model.PageSize.Value);
            }

            if (hasGroup)
            {
                var grouping = GetGroupByExpression<T>(model);
                if (grouping != null)
                {
                    groupKey = grouping.ReturnType;
                    // source.GroupBy<TSource, TKey>()
                    var groupingMethod = EnumerableGroupBy.MakeGenericMethod(typeof(T), groupKey);
                    // GroupBy is deferred, so the groups are built when ConstructObject or
                    // DataBuilder enumerates them. Groups come in the order of each key's first
                    // appearance.
                    return (IEnumerable)groupingMethod.Invoke(null, new object[] { source, grouping.Compile() });
                }
            }

            return source;
        }


        /// <summary>
        /// This is generic over the key type so it can be closed at run time with the groupKey
        /// found by GetTablePage.
        /// </summary>
        class GroupingHelper<TEntity, TKey, TProperty>
        {
            public static object GetGroupedData(IEnumerable<IGrouping<TKey, TEntity>> grouping, Func<TEntity, TProperty> rowConstructor, bool defaultSortGroups, string propertyTitle)
            {
                // Groups are ordered by the default comparer of TKey.
                if(defaultSortGroups)
                    grouping = grouping.OrderBy(g => g.Key);

                // With no PropertyTitle the key is its string form, e.g. key 5 becomes "5".
                // Otherwise the named property is read by reflection from the runtime type of the
                // group's first row. The outer ToList builds all groups, while each Value projects
                // its rows through rowConstructor when enumerated.
                return grouping.Select(g => new
                                            {
                                                Key = String.IsNullOrEmpty(propertyTitle)
                                                ? Convert.ToString(g.Key)
                                                : g.First().GetType().GetProperty(propertyTitle).GetValue(g.First(), null),
                                                Value = g.Select(rowConstructor)
                                            }).ToList();
            }
        }

        /// <summary>
        /// A non-null groupKey means data holds IGrouping&lt;groupKey, TEntity&gt; items, so the
        /// helper type is closed with that key type to project each group.
        /// </summary>
        private static object ConstructObject<TEntity, TProperty>(IEnumerable data, int count, Func<TEntity, TProperty> rowConstructor, Type groupKey, bool defaultSortGroups, string propertyTitle)
        {
            if (groupKey != null)
            {
                // GroupingHelper helper = new GroupingHelper<TEntity, groupKey, TProperty>();
                var helperType = typeof(GroupingHelper<,,>).MakeGenericType(typeof(TEntity), groupKey, typeof(TProperty));
                // method = helper.GetGroupedData(grouping, rowConstructor)
                var method = helperType.GetMethod("GetGroupedData", BindingFlags.Public | BindingFlags.Static);
                // count is the total before paging, so the view can compute the page count.
                return new { Count = count, Rows = method.Invoke(null, new object[]{ data, rowConstructor, defaultSortGroups, propertyTitle }) };
            }

            return new
                   {
                       Count = count,
                       Rows = ((IEnumerable<TEntity>) data).Select(rowConstructor).ToList()
                   };
        }

        /// <summary>
        /// source.Count() runs on the unsorted, unpaged query; for IQueryable this is a separate
        /// query from the page fetch.
        /// </summary>
        public static object GetTableData<TEntity, TProperty>(this IQueryable<TEntity> source, TableViewModel model, Func<TEntity, TProperty> rowConstructor, bool defaultSortGroups = true)
            where TEntity : class, IEntity
        {
            Type groupKey;
            var data = source.GetTablePage(model, defaultSortGroups, out groupKey);
            return ConstructObject(data, source.Count(), rowConstructor, groupKey, defaultSortGroups, model.PropertyTitle);
        }

        /// <summary>
        /// Возвращает данные для таблицы по шаблону.
        /// </summary>
        /// <param name="source">Источник данных.</param>
        /// <param name="model">Модель таблицы.</param>
        /// <param name="rowConstructor">Функция, которая преобразует элемент источника данных в строку таблицы.</param>
        /// <returns>Данные для таблицы по шаблону.</returns>
        public static object GetTableData<TObject, TProperty>(this IEnumerable<TObject> source, TableViewModel model, Func<TObject, TProperty> rowConstructor, bool defaultSortGroups = true)
        {
            Type groupKey;
            var data = source.GetTablePage(model, defaultSortGroups, out groupKey);
            // Count() enumerates the source again, separately from the page enumeration.
            return ConstructObject(data, source.Count(), rowConstructor, groupKey, defaultSortGroups, model.PropertyTitle);
        }

        /// <summary>
        /// Возвращает данные для таблицы по шаблону.
        /// </summary>
        /// <param name="source">Источник данных.</param>
        /// <param name="model">Модель таблицы.</param>
        /// <param name="rowConstructor">Функция, которая преобразует элемент источника данных в строку таблицы.</param>
        /// <returns>Данные для таблицы по шаблону.</returns>
        public static object GetTableData<TObject, TProperty>(this IList<TObject> source, TableViewModel model, Func<TObject, TProperty> rowConstructor, bool defaultSortGroups = true)
        {
            Type groupKey;
            // The cast picks the IEnumerable overload of GetTablePage, and the list's Count
            // property supplies the total without enumerating.
            var data = ((IEnumerable<TObject>)source).GetTablePage(model, defaultSortGroups, out groupKey);
            return ConstructObject(data, source.Count, rowConstructor, groupKey, defaultSortGroups, model.PropertyTitle);
        }

        /// <summary>
        /// Произвести построение данных для dataTable
        /// </summary>
        /// <param name="rowConstructor">Функция построения новой строки таблицы по сущности</param>
        public static void DataBuilder<TObject>(this IEnumerable<TObject> source, TableViewModel model, Action<TObject> rowConstructor)
        {
            Type groupKey;
            // With defaultSortGroups false, there is no group-key ordering. Groups, if any, keep
            // the order of first appearance in the page.
            var page = source.GetTablePage(model, false, out groupKey);
            // IGrouping<TKey, TObject> implements IEnumerable<TObject>, so the groups can be cast
            // and flattened back into single rows for rowConstructor.
            var data = groupKey != null
                ? page.Cast<IEnumerable<TObject>>().SelectMany(g => g)
                : (IEnumerable<TObject>)page;
            foreach (var element in data)
                rowConstructor(element);
        }

        /// <summary>
        /// These MethodInfo fields are open generic definitions set by the static constructor and
        /// shared read-only; each use closes them with MakeGenericMethod.
        /// </summary>
        static readonly MethodInfo QueryableOrderBy;

        static readonly MethodInfo QueryableOrderByDescending;

        static readonly MethodInfo QueryableThenBy;

        static readonly MethodInfo QueryableThenByDescending;

        static readonly MethodInfo EnumerableOrderBy;

        static readonly MethodInfo EnumerableOrderByDescending;

        static readonly MethodInfo EnumerableThenBy;

        static readonly MethodInfo EnumerableThenByDescending;

        static readonly MethodInfo EnumerableGroupBy;

        /// <summary>
        /// Метод элемента <code>ToLower</code> класса <code>System.String</code>.
        /// </summary>
        static readonly MethodInfo StringToLower;

    }
}

/*
 * Runs one foreach level of a report template. It builds the item sequence for the statement, then
 * optionally filters, orders and groups it. For each item it stores the item in ctx.Iterators
 * under the alias and runs the child steps in the order they were added. RowStep children render a
 * template row, and ForeachStep children recurse, so AddForeach and AddRow build a tree of nested
 * loops. Apply(ctx, writer) streams rows to the XmlWriter, while Apply(ctx) collects rendered rows
 * with sort keys so that MakeSparceTable can reorder them when SortRange is set.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Dynamic;
using System.Linq.Expressions;
using System.Reflection;
using System.Text.RegularExpressions;
using System.Xml;
using System.Xml.Linq;
using Calvanex.Domain.Exam;
using Calvanex.Domain.Exam.Entities;
using Calvanex.Domain.Exam.NHibernate;
using Calvanex.Domain.Exam.NHibernate.Schema;
using Calvanex.Domain.LearningCenter.Entities;
using Calvanex.Reporting.Orl.Expressions;
using JALNOTIX.Core.Data;
using JALNOTIX.Core.Extensions;
using Attempt = Calvanex.Domain.Exam.Entities.Attempt;

namespace Calvanex.Reporting.Orl
{
	internal class ForeachStep : StepBase
	{
		/// <summary>
		/// Resolves the Enumerable methods once per type. The GroupBy overload taken is the first
		/// generic one with two parameters (source and key selector), later closed over element and
		/// key types in GroupCollection.
		/// </summary>
		static ForeachStep()
		{
			_groupByMethod = typeof(Enumerable).GetMethods(BindingFlags.Public | BindingFlags.Static)
				.Where(m => m.IsGenericMethod && m.Name.Equals("GroupBy"))
				.FirstOrDefault(m => m.GetParameters().Count() == 2);
			_castMethod = typeof(Enumerable).GetMethod("Cast", BindingFlags.Static | BindingFlags.Public);
		}

		/// <summary>
		/// Inclusive start and end cell positions of the sort-key columns, set only by a
		/// SparseTableRange mode; null keeps rows in iteration order.
		/// </summary>
		public Tuple<int, int> SortRange;

		public ForeachStep(ForeachStatementBase forEach, ForeachStep parent) : base(parent)
		{
			InitializeMods(forEach);
			ForEach = forEach;
			Steps = new List<StepBase>();
		}
		public ForeachStatementBase ForEach { get; private set; }
		public IList<StepBase> Steps { get; private set; }

		public ForeachStep AddForeach(ForeachStatementBase forEach)
		{
			// Parses the child's mode into this step's SortRange too, so a SparseTableRange on a
			// nested loop makes this parent gather that child's rows through Apply(ctx) in
			// Apply(ctx, writer); the new child step parses the same mode again for itself.
			InitializeMods(forEach);
			var step = new ForeachStep(forEach, this);
			Steps.Add(step);
			return step;
		}

		public RowStep AddRow(OrlRow row)
		{
			var step = new RowStep(row, this);
			Steps.Add(step);
			return step;
		}

		/// <summary>
		/// Mode is a ';'-separated list of 'name:params' entries, with blank entries skipped and
		/// unknown names ignored. Example: "SparseTableRange:1,3" gives SortRange (1, 3), while a
		/// list with other than two numbers leaves SortRange unchanged. Int32.Parse throws on a
		/// non-numeric part.
		/// </summary>
		public void InitializeMods(ForeachStatementBase forEach)
		{
			if (forEach.Mode == null) return;
			var mods = forEach.Mode.Split(';').Where(e => !String.IsNullOrWhiteSpace(e)).ToList();
			foreach (var mod in mods)
			{
				List<string> modsParams = mod.Split(':').Where(e => !String.IsNullOrWhiteSpace(e)).ToList();
				switch (modsParams[0].Trim())
				{
					case "SparseTableRange":
					{
						var range = modsParams[1].Split(',').Where(e => !String.IsNullOrWhiteSpace(e)).Select(e=> Int32.Parse(e.Trim())).ToList();
						if (range.Count == 2)
							SortRange = new Tuple<int, int>(range[0], range[1]);
						break;
					}
				}
			}
		}

		/// <summary>
		/// Compiles the lambda once and lazily yields only the items for which it returns true, so
		/// filtering happens when the caller enumerates.
		/// </summary>
		protected virtual IEnumerable CreateFilterEnumerable(IEnumerable enumerable, LambdaExpression lambda)
		{
			var func = lambda.Compile();
			foreach (var item in enumerable)
			{
				if ((Boolean)func.DynamicInvoke(item)) yield return item;
			}
		}

		/// <summary>
		/// Array types have the trailing brackets stripped from the type name and are resolved in
		/// the array's assembly, so 'Ns.Item[]' becomes 'Ns.Item'. Otherwise the generic argument
		/// of the first interface passing the IEnumerable&lt;&gt; check is used, and failing that,
		/// the runtime type of the first item. An empty untyped sequence gives object, and a null
		/// argument gives null.
		/// </summary>
		private Type GetEnumerableElementType(IEnumerable enumerable)
		{
			if (enumerable == null) return null;

			var t = enumerable.GetType();

			if (typeof(Array).IsAssignableFrom(t))
			{
				string elementTypeName = t.FullName.TrimEnd('[', ']');
				return t.Assembly.GetType(elementTypeName);
			}

			var types = enumerable.GetType().GetInterfaces()
				.Where(i => i.IsGenericType && typeof(IEnumerable<>).IsAssignableFrom(i.GetGenericTypeDefinition())).ToList();

			if (types.Count >= 1)
			{
				return types.First().GetGenericArguments().First();
			}

			foreach (var item in enumerable)
			{
				return item.GetType();
			}

			return typeof(object);
		}

		/// <summary>
		/// The condition becomes a Dynamic LINQ string with positional args, and NullValue args
		/// turn into null. A TypeReferenceExpression collection is queried from the repository;
		/// otherwise the expression is compiled against ctx. A null result gives an empty object
		/// sequence, a condition filters in memory, an IEnumerable is returned as is, and any other
		/// value becomes a one-item sequence.
		/// </summary>
		protected virtual IEnumerable GetCollection(ExecutionContext ctx, out Type elementType)
		{
			var stmt = ForEach.ToForeachStatement();
			var args = new List<object>();
			var condition = ConditionUtil.PrepareCondition(ctx, stmt.Condition, stmt.Alias, args);
			args = args.Select(v => v is NullValue ? null : v).ToList();

			var typeReference = stmt.Collection as TypeReferenceExpression;
			if (typeReference != null)
			{
				elementType = typeReference.Type;
				//Exam特殊处理
				if (elementType == typeof(ExamAttemptSchema) && ctx.Variables.ContainsKey("GroupIdsForUser"))
				{
					// When GroupIdsForUser is set, attempt schemas are narrowed to attempts of
					// active employees in those groups before the condition is added.
					var where = ExpressionByGroupIdsForUser((IEnumerable<Int32>)ctx.Variables["GroupIdsForUser"]);
					var q = Repository.Of<ExamAttemptSchema, Guid>().Where(where);
					if (condition != null)
						q = q.Where(condition, args.ToArray());
					return q;
				}
				else
					return condition != null ? Repository.Of(elementType).Where(condition, args.ToArray()) : Repository.Of(elementType).AsQueryable();
			}

			var coll = stmt.Collection.Compile(ctx);
			if (coll == null)
			{
				elementType = typeof(Object);
				return Enumerable.Empty<object>();
			}

			if (condition != null)
			{
				// A null element type means the value is not enumerable, so the condition is
				// skipped and the value falls through to the single-item case.
				elementType = GetEnumerableElementType(coll as IEnumerable);
				if (elementType != null)
				{
					var lambda = System.Linq.Dynamic.DynamicExpression.ParseLambda(elementType, typeof(Boolean), condition, args.ToArray());
					return CreateFilterEnumerable((IEnumerable)coll, lambda);
				}
			}

			if (coll is IEnumerable enumerable)
			{
				elementType = GetEnumerableElementType(enumerable);
				return enumerable;
			}

			elementType = coll.GetType();
			return Enumerable.Repeat(coll, 1);
		}

		/// <summary>
		/// With elementType object no typed key lambda can be parsed, so entities come back
		/// ungrouped. Otherwise entities are cast to IEnumerable&lt;T&gt;, and
		/// Enumerable.GroupBy&lt;T, TKey&gt; runs with the compiled key selector, where TKey is the
		/// lambda body's type. OrlGroupWrapper then wraps the groupings.
		/// </summary>
		protected virtual IEnumerable GroupCollection(ExecutionContext ctx, IEnumerable entities, Type elementType, ForeachGroupStatement groupBy)
		{
			if (elementType == typeof(object)) return entities;

			var args = new List<object>();
			var condition = ConditionUtil.PrepareCondition(ctx, groupBy.GroupBy, groupBy.Alias, args);
			args = args.Select(v => v is NullValue ? null : v).ToList();
			var lambda = System.Linq.Dynamic.DynamicExpression.ParseLambda(elementType, null, condition, args.ToArray());

			var method = _groupByMethod.MakeGenericMethod(elementType, lambda.Body.Type);
			var genEntities = _castMethod.MakeGenericMethod(elementType).Invoke(null, new object[] { entities });
			var result = (IEnumerable)method.Invoke(null, new[] { genEntities, lambda.Compile() });
			return OrlGroupWrapper.WrapCollection(result, lambda.Body.Type, elementType);
		}

		/// <summary>
		/// Pairs each row's sort key, returned by ApplyStatements for SortRange, with its rendered
		/// element. Rows that RowHasData finds empty are dropped, and ctx.DecrementRows is called
		/// for them. Nested loops' rows are appended in place, so the list keeps document order
		/// until MakeSparceTable sorts it.
		/// </summary>
		public IEnumerable<Tuple<List<string>, PresentingRow>> Apply(ExecutionContext ctx)
		{
			var coll = GetCollection(ctx, out var elementType);

			// Ordering applies only to attempt schemas and runs before grouping, so groups appear
			// in order of their first member in the sorted sequence.
			if (ctx.Variables.ContainsKey("OrderBy"))
			{
				if (elementType == typeof(ExamAttemptSchema))
					coll = ExamAttemptSchemaOrderBy((IEnumerable<ExamAttemptSchema>)coll, (String)ctx.Variables["OrderBy"]);
			}

			var groupBy = ForEach as ForeachGroupStatement;
			if (groupBy != null) coll = GroupCollection(ctx, coll, elementType, groupBy);

			ctx.EnterForeach(ForEach);
			var rows = new List<Tuple<List<string>, PresentingRow>>();
			foreach (var item in coll)
			{
				// Overwriting the alias for each item lets child rows and nested loops read the
				// current item by name.
				ctx.Iterators[ForEach.Alias] = item;
				foreach (var step in Steps)
				{
					var rowStep = step as RowStep;
					if (rowStep != null)
					{
						var elemSortKey = rowStep.Row.ApplyStatements(ctx, SortRange);
						var rowHasData = XmlHelper.RowHasData(elemSortKey.Value, rowStep.Row);
						if (rowHasData) rows.Add(new Tuple<List<string>, PresentingRow>( elemSortKey.Key, new PresentingRow(){ Element = elemSortKey.Value, Row = rowStep.Row})); else ctx.DecrementRows();
					}

					var forStep = step as ForeachStep;
					if (forStep != null)
					{
						rows.AddRange(forStep.Apply(ctx));
					}
				}
			}

			ctx.ExitForeach();

			return SortRange != null ? MakeSparceTable(rows) : rows;
		}

		/// <summary>
		/// Writes rows directly without the empty-row check. A nested loop is streamed too, unless
		/// this step has a SortRange; then its rows are gathered through Apply(ctx) and written
		/// raw.
		/// </summary>
		public void Apply(ExecutionContext ctx, XmlWriter writer)
		{
			var coll = GetCollection(ctx, out var elementType);

			if (ctx.Variables.ContainsKey("OrderBy"))
			{
				if (elementType == typeof(ExamAttemptSchema))
					coll = ExamAttemptSchemaOrderBy((IEnumerable<ExamAttemptSchema>)coll, (String)ctx.Variables["OrderBy"]);
			}

			var groupBy = this.ForEach as ForeachGroupStatement;
			if (groupBy != null) coll = GroupCollection(ctx, coll, elementType, groupBy);

			ctx.EnterForeach(this.ForEach);
			foreach (var item in coll)
			{
				ctx.Iterators[this.ForEach.Alias] = item;
				foreach (var step in Steps)
				{
					var rowStep = step as RowStep;
					if (rowStep != null)
					{
						rowStep.Row.ApplyStatements(ctx, writer);
					}

					var forStep = step as ForeachStep;
					if (forStep != null)
					{
						if (SortRange == null) forStep.Apply(ctx, writer);
						else
						{
							var r = forStep.Apply(ctx);
							foreach (var e in r) XmlHelper.WriteRaw(e.Item2.Element, writer);
						}
					}
				}
			}

			ctx.ExitForeach();
		}

		/// <summary>
		/// Сортирует тестовые попытки по ФИО сотрудника, по организации или по свойству сотрудника.
		/// </summary>
		/// <param name="entities">The entities.</param>
		/// <param name="orderByExpression">Поле и направление сортировки, разделенные "#*#" (asc или desc).</param>
		/// <returns></returns>
		private IEnumerable<ExamAttemptSchema> ExamAttemptSchemaOrderBy(IEnumerable<ExamAttemptSchema> entities, String orderByExpression)
		{
			// Example: 'FIO#*#desc' splits into 'FIO' and 'desc' and orders by the employee's
			// ToString, descending. A direction other than asc or desc leaves the order unchanged.
			// Each item is cast to Attempt.
			if (!String.IsNullOrEmpty(orderByExpression))
			{
				var expressionParts = orderByExpression.Split(new[] { "#*#" });
				if (expressionParts[0] == "FIO")
				{
					if (expressionParts[1] == "asc") return entities.OrderBy(a => ((Attempt)a).Employee.ToString());
					if (expressionParts[1] == "desc") return entities.OrderByDescending(a => ((Attempt)a).Employee.ToString());
				}
				if (expressionParts[0] == "Company")
				{
					if (expressionParts[1] == "asc") return entities.OrderBy(a => ((Attempt)a).Employee.Company?.ToString());
					if (expressionParts[1] == "desc") return entities.OrderByDescending(a => ((Attempt)a).Employee.Company?.ToString());
				}
				// Any other field name is read by reflection as a public property of that name on
				// each attempt's employee.
				if (expressionParts[1] == "asc") return entities.OrderBy(a => ((Attempt)a).Employee.GetType().GetProperty(expressionParts[0]).GetValue(((Attempt)a).Employee));
				if (expressionParts[1] == "desc") return entities.OrderByDescending(a => ((Attempt)a).Employee.GetType().GetProperty(expressionParts[0]).GetValue(((Attempt)a).Employee));
			}
			return entities;
		}

		/// <summary>
		/// Sorts rows by their key columns, then blanks cells that repeat the previous key group's
		/// values. Example with SortRange (1, 2) and keys [A,x], [A,y], [B,x]: in row two, the cell
		/// at position 1 is emptied because A repeats, and y differs so that row becomes the
		/// reference. In row three, B differs, so nothing is blanked.
		/// </summary>
		private IEnumerable<Tuple<List<string>, PresentingRow>> MakeSparceTable(IEnumerable<Tuple<List<string>, PresentingRow>> r)
		{
			r = r.ToList();
			var start = SortRange.Item1;
			var end = SortRange.Item2;
			// Stable OrderBy passes run from the last key to the first, so key 0 decides the
			// primary order and later keys break ties. ToList runs each pass before the captured i
			// changes.
			for (var i = end - start; i >= 0; i--)
			{
				r = r.OrderBy(e => e.Item1[i]).ToList();
			}

			// This cast holds because r was materialised as a List above, whether or not the sort
			// loop ran.
			var rows = (IList<Tuple<List<string>, PresentingRow>>)r;
			if (rows.Any())
			{
				var prev = rows.ElementAt(0);
				for (var i = 1; i < rows.Count; i++)
				{
					var sortRow = rows.ElementAt(i).Item1;
					var cells = rows.ElementAt(i).Item2.Element.Elements(XName.Get("Cell", "urn:schemas-microsoft-com:office:spreadsheet"));
					var j = 0;
					var index = 0;
					foreach (var cell in cells)
					{
						// Only Cell elements at positions start..end hold key values; j walks the
						// key list while index counts Cell elements in order.
						if (index < start || index > end)
						{
							index++;
							continue;
						}
						if (sortRow[j] == prev.Item1[j])
						{
							// Only the first text node of the cell's Data is emptied; the Data
							// element stays.
							var text = cell?.Element(XName.Get("Data", "urn:schemas-microsoft-com:office:spreadsheet"))
								?.Nodes().FirstOrDefault(n => n is XText);
							if (text == null)
							{
								j++;
								index++;
								continue;
							}
							((XText)text).ReplaceWith(String.Empty);
						}
						else
						{
							// The first differing key column makes this row the new reference and
							// stops blanking for it, so only a leading run of repeated keys is
							// cleared.
							if (i < rows.Count)
							{
								prev = rows.ElementAt(i);
								break;
							}
						}
						j++;
						index++;
					}
				}
			}
			return rows;
		}
		/// <summary>
		/// employeeIds queries active employees whose group id is in groupIds; the predicate keeps
		/// attempts whose ConcreteEmployeeId is non-null and in that set.
		/// </summary>
		private static Expression<Func<ExamAttemptSchema, bool>> ExpressionByGroupIdsForUser(IEnumerable<Int32> groupIds)
		{
			var employeeIds = Repository.Of<Employee, Guid>()
				.Where(e => e.IsActive && groupIds.Contains(e.Group.Id))
				.Select(e => e.Id);

			return a => (a.ConcreteEmployeeId != null) && employeeIds.Contains(a.ConcreteEmployeeId);
		}
		/// <summary>
		/// Set once in the static constructor and shared by every instance.
		/// </summary>
		static readonly MethodInfo _groupByMethod;
		static readonly MethodInfo _castMethod;
	}
}

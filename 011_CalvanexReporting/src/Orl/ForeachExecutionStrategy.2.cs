/*
 * Expands a foreach block of template rows into output rows. BuildStrategy dequeues rows from the
 * context's shared queue into a tree of steps: each ForeachStatement opens a step nested under the
 * current one, each row is attached to the step current at its first statement, and an
 * EndStatement with the current Level returns to the parent. Building stops once the outermost
 * step closes, leaving later rows queued for the caller. Execute runs the root step's Apply, which
 * gets the collection, pushes an iterator scope, binds each element to the alias, emits rows or
 * recurses, and pops the scope. Output is lazy and is produced while table.Add enumerates it.
 */
using System.Xml.Linq;
using Calvanex.Reporting.Orl.Expressions;
using JALNOTIX.Core.Data;
using System.Collections.Generic;
using System.Linq.Dynamic;
using System.Linq.Expressions;
using System.Linq;
using System;
using System.Collections;

namespace Calvanex.Reporting.Orl
{
    public class ForeachExecutionStrategy
    {
        /// <summary>
        /// Root of the step tree; null only if no foreach was seen.
        /// </summary>
        private ForeachStep _strategy;
        private ExecutionContext _ctx;

        public ForeachExecutionStrategy(ExecutionContext ctx)
        {
            // Peek throws on an empty queue.
            if (!ctx.Rows.Peek().IsForeachRow)
                throw new System.InvalidOperationException("Top row in queue should be foreach row");

            _ctx = ctx;
            this.BuildStrategy(ctx.Rows);
        }

        private void BuildStrategy(Queue<OrlRow> rows)
        {
            ForeachStep current = null;

            // Rows are consumed from ctx.Rows, so the caller continues after the block.
            while (rows.Any())
            {
                OrlRow row = rows.Dequeue();
                int index = 0;
                foreach (var statement in row.Statements)
                {
                    if (statement as ForeachStatement != null)
                    {
                        // The first foreach becomes a root step; later ones nest under the current
                        // step.
                        if (current == null)
                            current = new ForeachStep(statement as ForeachStatement, current);
                        else
                            current = current.AddForeach(statement as ForeachStatement);

                        if (_strategy == null)
                            _strategy = current;
                    }

                    // Example: rows [Foreach x, Value], [Value], [End] are all attached to step x;
                    // the foreach row itself is added after its step is created, and the end row
                    // before its step closes.
                    if (++index == 1 && current != null)
                        current.AddRow(row);

                    // Only an end with the innermost foreach's Level closes it.
                    if (statement as EndStatement != null && (statement as EndStatement).Level == current.ForEach.Level)
                        current = current.Parent;
                }

                // Null means the outermost loop has closed.
                if (current == null)
                    break;
            }
        }

        /// <summary>
        /// Add child rows to the specified XML table
        /// </summary>
        /// <param name="table"></param>
        public void Execute(XElement table)
        {
            if (_strategy != null)
            {
                // Rows whose cells hold no non-whitespace text are dropped; the rest lose Index
                // and xmlns attributes and get AutoFitHeight set.
                var allRows = _strategy.Apply(_ctx)
                    .Where(r => XmlHelper.RowHasData(r))
                    .Select(r => XmlHelper.RemoveRowAttributes(r))
                    .Select(r => XmlHelper.SetAutoFitHeightAttribute(r));

                table.Add(allRows);
            }
        }
    }

    /// <summary>
    /// Common node of the step tree; Parent is null for the root.
    /// </summary>
    internal class StepBase
    {
        public ForeachStep Parent { get; private set; }

        public StepBase(ForeachStep parent)
        { Parent = parent; }
    }

    internal class ForeachStep : StepBase
    {
        public ForeachStatement ForEach { get; private set; }

        public IList<StepBase> Steps { get; private set; }

        public ForeachStep(ForeachStatement forEach, ForeachStep parent)
            : base(parent)
        {
            ForEach = forEach;
            Steps = new List<StepBase>();
        }

        public ForeachStep AddForeach(ForeachStatement forEach)
        {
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
        /// Invokes the compiled lambda on each item and keeps those where it returns true.
        /// </summary>
        protected virtual IEnumerable CreateFilterEnumerable(IEnumerable enumerable, LambdaExpression lambda)
        {
            var compiledFilter = lambda.Compile();
            foreach (var item in enumerable)
            {
                if ((bool)compiledFilter.DynamicInvoke(item))
                    yield return item;
            }
        }

        /// <summary>
        /// Returns a repository query for a type expression, an empty sequence for null, a filtered
        /// or plain enumerable, or a single value wrapped as a one-item sequence.
        /// </summary>
        protected virtual IEnumerable GetCollection(ExecutionContext ctx)
        {
            var filterArgs = new List<object>();
            var cond = ConditionUtil.PrepareCondition(ctx, ForEach.Condition, ForEach.Alias, filterArgs);

            // NullValue markers become real nulls so Dynamic LINQ compares against null.
            filterArgs = filterArgs.Select(v => v is NullValue ? null : v).ToList();

            var typeExpr = ForEach.Collection as TypeReferenceExpression;
            if (typeExpr != null)
            {
                // The condition is passed to the repository query with its positional arguments.
                return Repository.Of(typeExpr.Type).Where(cond, filterArgs.ToArray());
            }

            var compiled = ForEach.Collection.Compile(ctx);
            if (compiled == null)
                return Enumerable.Empty<object>();

            var type = compiled.GetType();

            if (cond != null)
            {
                Type typeInEnumerable = null;
                // Generic collections give their element type from the generic argument, e.g.
                // List<Order> gives Order.
                if (type.IsGenericType && typeof(IEnumerable).IsAssignableFrom(type))
                {
                    typeInEnumerable = type.GetGenericArguments().Single();
                }
                else if (typeof(Array).IsAssignableFrom(type))
                {
                    // Arrays give the element type by trimming "[]" from the name, e.g. "Order[]"
                    // becomes "Order", looked up in the array's assembly.
                    var typeName = type.FullName.TrimEnd(new char[] { '[', ']' });
                    typeInEnumerable = type.Assembly.GetType(typeName);
                }

                // Without an element type the condition is ignored and the collection is returned
                // unfiltered.
                if (typeInEnumerable != null)
                {
                    var filterFunc = DynamicExpression.ParseLambda(typeInEnumerable, typeof(bool), cond, filterArgs.ToArray());
                    return CreateFilterEnumerable((IEnumerable)compiled, filterFunc);
                }
            }

            // A string counts as IEnumerable and is iterated character by character.
            if (compiled is IEnumerable)
                return (IEnumerable)compiled;
            else
                return Enumerable.Repeat(compiled, 1);
        }

        public IEnumerable<XElement> Apply(ExecutionContext ctx)
        {
            // Evaluated before EnterForeach, so the collection and condition see the outer scope,
            // not this loop's alias.
            var entities = GetCollection(ctx);

            // ExitForeach runs only after the whole sequence has been enumerated, since this is an
            // iterator method.
            ctx.EnterForeach(ForEach);

            foreach (var e in entities)
            {
                // Iterators is the scope just pushed, so nested steps and row statements read this
                // element.
                ctx.Iterators[ForEach.Alias] = e;

                foreach (var step in Steps)
                {
                    var rowStep = step as RowStep;

                    if (rowStep != null)
                        yield return rowStep.Row.ApplyStatements(ctx);

                    var foreachStep = step as ForeachStep;

                    if (foreachStep != null)
                    {
                        // Nested loops share the context and push their own scope above this one.
                        foreach (var subRow in foreachStep.Apply(ctx))
                            yield return subRow;
                    }
                }
            }

            ctx.ExitForeach();
        }
    }

    /// <summary>
    /// Leaf step carrying one template row to emit per element.
    /// </summary>
    internal class RowStep : StepBase
    {
        public OrlRow Row { get; private set; }

        public RowStep(OrlRow row, ForeachStep parent)
            : base(parent)
        {
            Row = row;
        }
    }
}

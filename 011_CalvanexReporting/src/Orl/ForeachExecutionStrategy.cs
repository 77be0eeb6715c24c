/*
 * Groups a foreach block from the context's row queue into a tree of ForeachStep objects and then
 * writes it out. The constructor dequeues rows until the outermost loop is closed and leaves later
 * rows in the queue. If the root loop has a sort range, Execute collects the rows first and writes
 * their elements raw; otherwise it streams the tree straight to the writer.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using System.Xml.XPath;
using Calvanex.I18N;
using Calvanex.Reporting.Orl.Expressions;
using JALNOTIX.Core;
using ServiceStack;

namespace Calvanex.Reporting.Orl
{
    public class ForeachExecutionStrategy
    {
        private ForeachStep _strategy;
        private ExecutionContext _ctx;

        public ForeachExecutionStrategy(ExecutionContext ctx)
        {
            // Peek throws on an empty queue; otherwise the first dequeued row must open the root
            // loop.
            if (!ctx.Rows.Peek().IsForeachRow)
                throw new InvalidOperationException("Top row in queue should be foreach row");

            _ctx = ctx;
            BuildStrategy(ctx.Rows);
        }

        private void BuildStrategy(Queue<OrlRow> rows)
        {
            ForeachStep currentStrategy = null;

            while (rows.Any())
            {
                var row = rows.Dequeue();
                var statementCount = 0;
                
                foreach (var statement in row.Statements)
                {
                    var foreachStatement = statement as ForeachStatementBase;

                    if (foreachStatement != null)
                    {
                        if (currentStrategy == null) 
                            currentStrategy = new ForeachStep(foreachStatement, currentStrategy);
                        else
                            currentStrategy = currentStrategy.AddForeach(foreachStatement);

                        if (_strategy == null) _strategy = currentStrategy;
                    }

                    // A row is attached once, to the step current at its first statement, so a row
                    // starting with foreach belongs to the loop it opens.
                    if (++statementCount == 1) 
                        currentStrategy?.AddRow(row);

                    var endStatement = statement as EndStatement;

                    // Only an end at the current loop's level closes it and returns to the parent.
                    if (endStatement != null && endStatement.Level == currentStrategy?.ForEach.Level)
                        currentStrategy = currentStrategy?.Parent;
                }

                // Null means the outermost loop has closed, so remaining rows stay queued.
                if (currentStrategy == null) 
                    return;
            }
        }

        public void Execute(XmlWriter writer)
        {
            var anySorting = _strategy.SortRange != null;

            if (anySorting)
            {
                var rows = _strategy?.Apply(_ctx);

                foreach (var row in rows)
                    XmlHelper.WriteRaw(row.Item2.Element, writer);
            }
            else _strategy?.Apply(_ctx, writer);
        }
    }
}

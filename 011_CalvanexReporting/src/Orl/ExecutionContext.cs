/*
 * Holds the mutable state of one report run: the queue of template rows still to process, the
 * current output row number, global variables, and a stack of scopes for nested foreach loops.
 * EnterForeach pushes a scope that copies the enclosing one. ExitForeach pops it and drops the
 * constants and counter cached for it, so calls must be paired. Page breaks are collected per
 * column and per row during the run and turned into one Excel PageBreaks element at the end.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using System.Xml.XPath;
using Calvanex.Reporting.Orl.Expressions;

namespace Calvanex.Reporting.Orl
{
    public class ExecutionContext
    {
        private static readonly XNamespace Excel = "urn:schemas-microsoft-com:office:excel";

        public ExecutionContext(OrlDomProvider dom)
        {
            Variables = new Dictionary<string, object>();
            _lifetimeStack = new Stack<IDictionary<string, object>>();
            // The root scope is case-insensitive, and every pushed scope copies that comparer,
            // whereas Variables keeps the default case-sensitive comparison.
            _lifetimeStack.Push(new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase));

            _constantsCache = new Dictionary<object, ConstantExpression>();
            _localCounterCache = new Dictionary<object, ConstantExpression.Counter>();
            _colBreaks = new Dictionary<int, XElement>();
            _rowBreaks = new Dictionary<int, XElement>();

            // A new queue is filled from dom.Rows, so dequeuing rows, as ForeachExecutionStrategy
            // does while grouping loop rows, does not consume dom.Rows itself.
            Rows = new Queue<OrlRow>(dom.Rows);
            OrlDom = dom;
        }

        public void InsertPageBreak(PageBreakStatement pageBreak)
        {
            // Only the first break per column and per row is kept; two breaks at cell 3 on row 10
            // still yield one ColBreak and one RowBreak.
            if (!_colBreaks.ContainsKey(pageBreak.CellIndex))
                _colBreaks.Add(pageBreak.CellIndex, new XElement(Excel+"ColBreak", new XElement(Excel+"Column", pageBreak.CellIndex)));

            if (!_rowBreaks.ContainsKey(CurrentRowNumber))
                _rowBreaks.Add(CurrentRowNumber, new XElement(Excel + "RowBreak", new XElement(Excel + "Row", CurrentRowNumber)));
        }

        public XElement BuildPageBreaksElement()
        {
            // Sorted by index so output order does not depend on insertion order; with no breaks
            // the ColBreaks and RowBreaks elements are empty.
            var elements = _colBreaks.OrderBy(p => p.Key).Select(p => p.Value);
            var colBreaks = new XElement(Excel + "ColBreaks", elements);
            elements = _rowBreaks.OrderBy(p => p.Key).Select(p => p.Value);
            var rowBreaks = new XElement(Excel + "RowBreaks", elements);
            return new XElement(Excel+"PageBreaks", 
                colBreaks, rowBreaks);
        }

        public OrlDomProvider OrlDom { get; private set; }
        public int CurrentRowNumber { get; private set; }
        public Queue<OrlRow> Rows { get; private set; }
        private Stack<IDictionary<string, object>> _lifetimeStack;
        private IDictionary<object, ConstantExpression> _constantsCache;
        private IDictionary<object, ConstantExpression.Counter> _localCounterCache;
        private IDictionary<int, XElement> _colBreaks;
        private IDictionary<int, XElement> _rowBreaks;

        public virtual object GetConstant(string name)
        {
            // The cache key is the scope dictionary with the name, so each loop scope gets its own
            // constant per name, and a new EnterForeach starts a new one.
            var currentIterator = _lifetimeStack.Peek();
            var key = Tuple.Create(currentIterator, name);
            if (!_constantsCache.TryGetValue(key, out var constant))
            {
                constant = new ConstantExpression(name);
                _constantsCache.Add(key, constant);
            }

            // Compiled against this context on every call; only the expression object is reused.
            return constant.Compile(this);
        }

        internal virtual ConstantExpression.Counter GetLocalCounter()
        {
            var currentIterator = _lifetimeStack.Peek();

            // Keyed by the scope dictionary's identity, so each loop level gets one counter shared
            // by all its callers until ExitForeach.
            if (!_localCounterCache.TryGetValue(currentIterator, out var counter))
            {
                counter = new ConstantExpression.Counter();
                _localCounterCache.Add(currentIterator, counter);
            }

            return counter;
        }

        public IDictionary<string, object> Iterators
        {
            get
            {
                return _lifetimeStack.Peek();
            }
        }

        public IDictionary<string, object> Variables { get; private set; }
        
        public void EnterForeach(ForeachStatementBase statement)
        {
            // Copying the outer scope keeps enclosing aliases visible, and the new alias, null
            // until a value is assigned, shadows any outer alias of the same name in any letter
            // case.
            var values = new Dictionary<string, object>(_lifetimeStack.Peek(), StringComparer.OrdinalIgnoreCase);
            values[statement.Alias] = null;
            _lifetimeStack.Push(values);
        }

        public void ExitForeach()
        {
            // Must follow a matching EnterForeach; popping the root leaves no scope for Iterators,
            // GetConstant or GetLocalCounter to peek.
            var popped = _lifetimeStack.Pop();
            foreach (var key in _constantsCache.Keys.OfType<Tuple<IDictionary<string, object>, string>>().Where(k => k.Item1 == popped).ToList())
                _constantsCache.Remove(key);
            _localCounterCache.Remove(popped);
        }

        public void IncrementRows()
        {
            // Starts at zero and is the row index InsertPageBreak records.
            CurrentRowNumber++;
        }

        public void DecrementRows()
        {
            CurrentRowNumber--;
        }
    }
}

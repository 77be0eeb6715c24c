/*
 * Holds the mutable state of one report run: the copied queue of template rows, the user
 * variables, and a stack of iterator scopes that grows by one per nested foreach. Constants and
 * counters are cached per scope, keyed by the scope dictionary at the top of the stack, so a
 * "Count" constant advances only within its own loop level. EnterForeach and ExitForeach must be
 * called in matched pairs; ExitForeach pops the top scope and drops every cache entry tied to it.
 */
using Calvanex.Reporting.Orl.Expressions;
using System;
using System.Collections.Generic;

namespace Calvanex.Reporting.Orl
{
    public class ExecutionContext
    {
        /// <summary>
        /// The bottom entry is the root scope pushed by the constructor; each EnterForeach pushes a
        /// copy of the current top.
        /// </summary>
        private Stack<IDictionary<string, object>> _lifetimeStack;
        /// <summary>
        /// Keys are tuples of scope dictionary and constant name, so the same name in two scopes
        /// gets separate ConstantExpression instances.
        /// </summary>
        private IDictionary<object, ConstantExpression> _constantsCache;
        /// <summary>
        /// One counter per scope dictionary instance, so each loop level numbers independently.
        /// </summary>
        private IDictionary<object, ConstantExpression.Counter> _localCounterCache;

        public ExecutionContext(OrlDomProvider dom)
        {
            _lifetimeStack = new Stack<IDictionary<string, object>>();
            // Case-insensitive alias lookup; EnterForeach passes the same comparer to every copied
            // scope.
            _lifetimeStack.Push(new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase));
            _constantsCache = new Dictionary<object, ConstantExpression>();
            _localCounterCache = new Dictionary<object, ConstantExpression.Counter>();

            this.Variables = new Dictionary<string, object>();
            // The queue is built from dom.Rows, so ForeachExecutionStrategy can dequeue rows
            // without touching the provider's row list.
            this.Rows = new Queue<OrlRow>(dom.Rows);

            this.OrlDom = dom;
        }

        #region Public properties

        public OrlDomProvider OrlDom { get; private set; }

        public Queue<OrlRow> Rows { get; private set; }

        /// <summary>
        /// Always the innermost scope, so writes here land in the current foreach and disappear
        /// when it exits.
        /// </summary>
        public IDictionary<string, object> Iterators { get { return _lifetimeStack.Peek(); } }

        public IDictionary<string, object> Variables { get; private set; }

        #endregion

        #region Public methods

        public virtual object GetConstant(string name)
        {
            var lifetime = _lifetimeStack.Peek();
            // Tuple equality compares the dictionary item with its own Equals, which for
            // Dictionary is reference equality, so the key separates scope instances.
            var key = Tuple.Create(lifetime, name);
            ConstantExpression constant;

            if (!_constantsCache.TryGetValue(key, out constant))
            {
                constant = new ConstantExpression(name);
                _constantsCache.Add(key, constant);
            }

            return constant.Compile(this);
        }

        internal virtual ConstantExpression.Counter GetLocalCounter()
        {
            var lifetime = _lifetimeStack.Peek();
            ConstantExpression.Counter counter;

            if (!_localCounterCache.TryGetValue(lifetime, out counter))
            {
                counter = new ConstantExpression.Counter();
                _localCounterCache.Add(lifetime, counter);
            }

            return counter;
        }

        public void EnterForeach(ForeachStatement statement)
        {
            // Copying the outer scope lets nested loops still read outer aliases; the new alias
            // stays null until ForeachStep.Apply assigns each element.
            var newIterators = new Dictionary<string, object>(this._lifetimeStack.Peek(), StringComparer.OrdinalIgnoreCase);
            newIterators[statement.Alias] = null;
            _lifetimeStack.Push(newIterators);
        }

        public void ExitForeach()
        {
            var lifetime = _lifetimeStack.Pop();

            // Keys are copied into a list first because removing entries while enumerating the
            // Keys collection would throw.
            foreach (var key in new List<object>(_constantsCache.Keys))
            {
                var scoped = key as Tuple<IDictionary<string, object>, string>;
                if (scoped != null && scoped.Item1 == lifetime)
                    _constantsCache.Remove(key);
            }
            // Each EnterForeach creates a fresh dictionary, so a later loop gets a new counter
            // starting at 1 anyway; this removal releases the old one.
            _localCounterCache.Remove(lifetime);
        }

        #endregion
    }
}

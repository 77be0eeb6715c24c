/*
 * Resolves named constants. Names found in a case-insensitive table produce their value once, at
 * construction: "Today" captures the current date, "Count" yields a marker type. Any other name
 * evaluates to its own text. Compile turns the Count marker into the next number of the context's
 * counter for the current scope, so repeated compiles return 1, 2, 3.
 */
using System;
using System.Collections.Generic;

namespace Calvanex.Reporting.Orl.Expressions
{
    public class ConstantExpression : OrlExpression
    {
        /// <summary>
        /// Builders keyed by constant name; a builder runs once per ConstantExpression instance.
        /// </summary>
        private static IDictionary<string, Func<object>> _constants;
        private object _value;

        static ConstantExpression()
        {
            var constants = new Dictionary<string, Func<object>>(StringComparer.OrdinalIgnoreCase);
            constants.Add("Today", () => DateTime.Today);
            constants.Add("Count", () => typeof(Counter));

            _constants = constants;
        }

        public ConstantExpression(string name)
        {
            this.Name = name;
            Func<object> builder;
            if (!_constants.TryGetValue(name, out builder))
                builder = () => name;

            // Evaluated here, so "Today" stays fixed for the lifetime of this instance, which
            // ExecutionContext keeps per scope.
            _value = builder();
        }

        public string Name { get; private set; }

        public override object Compile(ExecutionContext context)
        {
            // The Counter type is a marker: instead of returning it, the scope's counter is
            // advanced.
            if (_value != null && _value is Type && typeof(Counter).Equals((Type)_value))
                return context.GetLocalCounter().NextValue();

            return _value;
        }

        public override string CompileDisplay()
        {
            // Display has no context, so Count is shown by its name rather than compiled.
            var value = typeof(Counter).Equals(_value) ? Name : Compile(null);

            if (Name.Equals("Today", StringComparison.OrdinalIgnoreCase))
            {
                return string.Format("{0:d}", value);
            }

            return Convert.ToString(value);
        }

        public override string ToString()
        {
            return string.Format("[Constant: {0}]", this.Name);
        }

        /// <summary>
        /// Starts at 0, so the first NextValue returns 1.
        /// </summary>
        internal class Counter
        {
            private int _count;

            public Counter()
            {
                _count = 0;
            }

            public int NextValue()
            {
                return ++_count;
            }
        }
    }
}

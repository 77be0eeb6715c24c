/*
 * Provides named constants for templates. The name is looked up case-insensitively: "Today" yields
 * the current date, "Count" yields a running number from the context's local counter, and any
 * other name is kept as literal text.
 */
using System;
using System.Collections.Generic;

namespace Calvanex.Reporting.Orl.Expressions
{
    public class ConstantExpression : OrlExpression
    {
        static ConstantExpression()
        {
            _constants = new Dictionary<string, Func<object>>(StringComparer.OrdinalIgnoreCase)
            {
                { "Today", () => DateTime.Today },
                { "Count", () => typeof(Counter) }
            };
        }

        private static IDictionary<string, Func<object>> _constants;
        private object _value;

        public ConstantExpression(string name)
        {
            Name = name;
            Func<object> func;
            if (!_constants.TryGetValue(name, out func))
                func = () => name;

            // The value is computed once here, so "Today" holds the date at construction, not at
            // each Compile.
            _value = func();
        }

        public string Name { get; private set; }

        public override object Compile(ExecutionContext context)
        {
            // Each Compile of a "Count" constant advances the counter, giving 1, 2, 3 on
            // successive calls.
            if (_value != null && _value is Type && typeof(Counter).Equals((Type)_value))
                return context.GetLocalCounter().NextValue();
            else
                return _value;
        }

        public override string CompileDisplay()
        {
            // Display leaves the counter untouched and shows the name "Count" instead; "Today" is
            // shown in the short date format.
            var result = typeof(Counter).Equals(_value) ? Name : Compile(null);
            if (Name.Equals("Today", StringComparison.OrdinalIgnoreCase))
            {
                return string.Format("{0:d}", result);
            }
            return Convert.ToString(result);
        }

        public override string ToString()
        {
            return string.Format("[Constant: {0}]", Name);
        }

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

/*
 * Writes an expression's value into a cell as text. Enum values become headers from
 * OrlStatementFactory._enumsHeaders, and string values pass through the modes listed in Mode.
 */
using System;
using System.Linq;
using System.Text.RegularExpressions;
using System.Xml.Linq;

namespace Calvanex.Reporting.Orl.Expressions
{
    public class ValueStatement : OrlStatement
    {
        public ValueStatement(XElement cell, OrlExpression expression, string mode)
            : base(cell)
        {
            Value = expression;
            Mode = mode;
        }

        public OrlExpression Value { get; private set; }

        public string Mode { get; private set; }

        public override void Execute(ExecutionContext ctx, XElement cell)
        {
            string stringValue = ExecuteString(ctx, cell);

            SetNewValue(cell, stringValue);
        }

        public override string ExecuteString(ExecutionContext ctx, XElement cell)
        {
            object value = Value.Compile(ctx);

            Type valueType = value?.GetType();
            
            if (value != null && typeof(Enum).IsAssignableFrom(valueType))
            {
                // An enum without an entry, or with a null function, is written as its own name
                // through Convert.ToString.
                if (OrlStatementFactory._enumsHeaders.TryGetValue(value, out var func) && func != null)
                    value = func();
            }
            else if (value != null && typeof(String).IsAssignableFrom(valueType))
            {
                value = ApplyMods((string) value);
            }

            // Null becomes empty text.
            return Convert.ToString(value);
        }

        public override string ToString() => $"[Value of {Value}]";

        private string ApplyMods(string value)
        {
            if (Mode == null) return value;
            // Mode is a ";"-separated list whose entries may carry ":" parameters, such as
            // "InnerText;Other:1"; only the name before the first colon is used.
            foreach (string mode in Mode.Split(';').Where(e => !string.IsNullOrWhiteSpace(e)).ToList())
            {
                var parameters = mode.Split(':').Where(e => !string.IsNullOrWhiteSpace(e)).ToList();

                var modeName = parameters[0].Trim();
                switch(modeName)
                {
                    case "InnerText":
                        // "InnerText" drops everything from "<" to the nearest ">", so "<b>Hi</b>
                        // there" becomes "Hi there"; unknown names leave the value unchanged.
                        value = Regex.Replace(value, "<.*?>", string.Empty);
                        break;
                }
            }

            return value;
        }
    }
}

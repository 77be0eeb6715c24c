/*
 * Writes a date into a cell as a short date string in the current culture, with optional fallback
 * text for the default DateTime.
 */
using System;
using System.Xml.Linq;

namespace Calvanex.Reporting.Orl.Expressions
{
    public class DateStatement : OrlStatement
    {
        public DateStatement(XElement cell, OrlExpression expression, OrlExpression fallbackValue) : base(cell)
        {
            Value = expression;
            FallbackValue = fallbackValue;
        }

        public OrlExpression Value { get; private set; }

        public OrlExpression FallbackValue { get; private set; }

        public override void Execute(ExecutionContext ctx, XElement cell)
        {
            var formattedDate = ExecuteString(ctx, cell);
            SetNewValue(cell, formattedDate);
        }

        public override string ExecuteString(ExecutionContext ctx, XElement cell)
        {
            var value = Value.Compile(ctx);
            // Null and blank strings give an empty cell; other values go through
            // Convert.ToDateTime, which throws for text it cannot parse.
            if (value == null) return string.Empty;

            if (value is string && string.IsNullOrWhiteSpace((string)value)) return string.Empty;

            var date = Convert.ToDateTime(value);

            string result;
            // DateTime.MinValue with a fallback writes the fallback's text instead of the minimum
            // date.
            if (date == default(DateTime) && FallbackValue != null)
                result = Convert.ToString(FallbackValue.Compile(ctx));
            else
                result = date.ToShortDateString();

            return result;
        }

        public override string ToString() => $"[Date of {Value}]";
    }
}

/*
 * Joins the items of a collection value into a cell with a separator; both the separator and the
 * collection are given as expressions.
 */
using System;
using System.Collections;
using System.Linq;
using System.Xml.Linq;

namespace Calvanex.Reporting.Orl.Expressions
{
    internal class JoinCollectionStatement : OrlStatement
    {
        public OrlExpression Separator { get; private set; }

        public OrlExpression Collection { get; private set; }

        public JoinCollectionStatement(XElement cell, OrlExpression separator, OrlExpression collection)
            : base(cell)
        {
            if (separator == null) throw new ArgumentNullException("separator");
            if (collection == null) throw new ArgumentNullException("collection");

            Separator = separator;
            Collection = collection;
        }

        public override void Execute(ExecutionContext ctx, XElement cell)
        {
            var value = ExecuteString(ctx, cell);

            SetNewValue(cell, value);
        }

        public override string ExecuteString(ExecutionContext ctx, XElement cell)
        {
            var separator = Convert.ToString(Separator.Compile(ctx));
            // Anything that is not IEnumerable throws; a string counts as one, so "ab" with "-"
            // gives "a-b".
            var collection = Collection.Compile(ctx) as IEnumerable;
            if (collection == null) throw new InvalidOperationException("Collection must inherit IEnumerable");

            // Items are written with their ToString and a null item as empty text, so ", " with 1,
            // 2, 3 gives "1, 2, 3".
            return string.Join(separator, collection.Cast<object>());
        }
    }
}

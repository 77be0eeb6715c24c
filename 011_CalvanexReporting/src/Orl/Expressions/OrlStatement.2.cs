/*
 * Base for template statements bound to a spreadsheet cell. Each subclass's Execute writes into or
 * clears the cell passed in, using SetNewValue to replace the first text node of the cell's Data
 * element, or ClearValue to remove child elements.
 */
using System.Linq;
using System.Xml.Linq;

namespace Calvanex.Reporting.Orl.Expressions
{
    public abstract class OrlStatement
    {
        protected OrlStatement(XElement cell)
        {
            this.Cell = cell;
        }

        public abstract void Execute(ExecutionContext ctx, XElement cell);

        #region Protected methods

        /// <summary>
        /// Keeps the Data element and its attributes, swapping only its first text node.
        /// </summary>
        protected virtual void SetNewValue(XElement cell, object value)
        {
            var textNode = cell.Element(XName.Get("Data", "urn:schemas-microsoft-com:office:spreadsheet")).Nodes().FirstOrDefault(n => n is XText) as XText;
            // A Data element without text is left unchanged.
            if (textNode == null)
                return;

            // Null becomes empty text.
            var str = System.Convert.ToString(value);
            textNode.ReplaceWith(new XText(str));
        }

        /// <summary>
        /// Removes the cell's child elements, leaving the cell's attributes in place.
        /// </summary>
        protected virtual void ClearValue(XElement cell)
        {
            foreach (var node in cell.Elements())
                node.Remove();
        }

        #endregion

        #region Public properties

        public virtual XElement Cell { get; private set; }

        #endregion
    }
}

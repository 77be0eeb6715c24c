/*
 * Turns one template spreadsheet row plus its per-cell statements into output, either as a filled
 * clone of the row element or streamed straight to an XmlWriter. Cells and statements are paired
 * by position, so the statement list needs at least as many entries as the row has Cell elements.
 * Each emitting path calls ctx.IncrementRows once per produced row. IsSkipRow decides which
 * streamed rows are control rows that produce nothing.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using Calvanex.Reporting.Orl.Expressions;

namespace Calvanex.Reporting.Orl
{
    public class OrlRow
    {
        private readonly Lazy<IList<OrlStatement>> _statements;

        public OrlRow(XElement row, IEnumerable<OrlStatement> statements)
        {
            _statements = new Lazy<IList<OrlStatement>>(() => statements.ToList());
            // Reading IsForeachRow here materializes the lazy statement list during construction.
            Row = IsForeachRow ? XmlHelper.SetAutoFitHeightAttribute(row) : row;
        }

        /// <summary>
        /// True only when the first statement is a foreach statement; an empty list gives false.
        /// </summary>
        public bool IsForeachRow => (Statements.FirstOrDefault() as ForeachStatementBase) != null;

        public XElement ApplyStatements(ExecutionContext ctx)
        {
            // Statements run against the copy, so the template Row stays reusable for every
            // iteration.
            var clone= new XElement(Row);
            var childCells = clone.Elements(XName.Get("Cell", "urn:schemas-microsoft-com:office:spreadsheet"));
            ctx.IncrementRows();

            var j = 0;
            foreach (var childCell in childCells)
            {
                Statements[j++].Execute(ctx, childCell);
            }
            return clone;
        }
        
        /// <summary>
        /// write to xml writer
        /// </summary>
        /// <param name="ctx"></param>
        /// <param name="writer"></param>
        public void ApplyStatements(ExecutionContext ctx, System.Xml.XmlWriter writer)
        {
            var childCells = Row.Elements(XName.Get("Cell", "urn:schemas-microsoft-com:office:spreadsheet"));
            
            // Skipped rows return before IncrementRows, so they are not counted.
            if (IsSkipRow(childCells)) //foreach end block or one of constant cells
                return;
            ctx.IncrementRows();
            
            //write current row to xml
            writer.WriteStartElement("Row", Row.Name.Namespace.NamespaceName);
            foreach (var attr in Row.Attributes())
                writer.WriteAttributeString(OrlParser.NamespaceDict[attr.Name.Namespace.NamespaceName], attr.Name.LocalName,null, attr.Value);

            //for row's items - we call orl expression
            var j = 0;
            var columnsToWrite = new List<string>();
            foreach (var childCell in childCells)
            {
                //write current cell to xml
                writer.WriteStartElement("Cell", childCell.Name.Namespace.NamespaceName);
                foreach (var attr in childCell.Attributes())
                    WriteCellAttribute(writer, attr);
                
                // A null result leaves the cell written without a Data child.
                var s = Statements[j].ExecuteString(ctx, childCell);
                if (s != null)
                {
                    // A non-null result needs the template cell to contain a Data element, whose
                    // attributes are copied.
                    var data = childCell.Element(XName.Get("Data", "urn:schemas-microsoft-com:office:spreadsheet"));
                    writer.WriteStartElement("Data", data.Name.Namespace.NamespaceName);
                    foreach (var at in data.Attributes())
                        WriteCellAttribute(writer, at);

                    writer.WriteValue(s);
                    writer.WriteEndElement();
                }
                j++;
                writer.WriteEndElement();
            }

            writer.WriteEndElement();
        }
        
        public KeyValuePair<List<string>, XElement> ApplyStatements(ExecutionContext ctx, Tuple<int, int> range)
        {
            var clone = new XElement(Row);
            var childCells = clone.Elements(XName.Get("Cell", "urn:schemas-microsoft-com:office:spreadsheet"));
            ctx.IncrementRows();

            var j = 0;
            var columnsToWrite = new List<string>();
            foreach (var childCell in childCells)
            {
                Statements[j].Execute(ctx, childCell);
                // The range is inclusive and positional: for range (1, 2) on four cells, the
                // values of the second and third cells are collected after their statements run.
                if (range != null && j >= range.Item1 && j <= range.Item2)
                {
                    columnsToWrite.Add(childCell.Value);
                }
                j++;
            }
            return new KeyValuePair<List<string>, XElement>(columnsToWrite, clone);
        }

        public bool IsSkipRow(IEnumerable<XElement> cells)
        {
            // Counts Data text nodes that are not blank across all cells.
            var textNodes = cells.Elements(XName.Get("Data", "urn:schemas-microsoft-com:office:spreadsheet")).Nodes().OfType<XText>();
            var columnsCount = textNodes.Count(n => !String.IsNullOrWhiteSpace(n.Value));

            // Skip when every statement is foreach, end or constant, and the foreach/end count
            // equals that text count; e.g. one foreach plus two constants with empty Data gives 1
            // == 1, so skipped.
            return Statements.All(st => st is ForeachStatementBase || st is EndStatement || st is ConstantCellStatement) &&
                   Statements.Count(st => st is ForeachStatementBase || st is EndStatement) == columnsCount;
        }


        private static void WriteCellAttribute(System.Xml.XmlWriter writer, XAttribute attr)
        {
            if (attr.IsNamespaceDeclaration)
                return;
            string prefix;
            // Known namespaces get their mapped prefix; others pass the namespace URI and the
            // writer chooses a prefix.
            if (OrlParser.NamespaceDict.TryGetValue(attr.Name.NamespaceName, out prefix))
                writer.WriteAttributeString(prefix, attr.Name.LocalName, null, attr.Value);
            else
                writer.WriteAttributeString(attr.Name.LocalName, attr.Name.NamespaceName, attr.Value);
        }

        public XElement Row { get; private set; }
        public IList<OrlStatement> Statements { get { return _statements.Value; } }
    }
}

/*
 * Holds a parsed ORL table element with its rows, and derives the variable declarations from rows
 * whose first statement declares a variable. Both lists are built on first access and then reused.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using JALNOTIX.Core;
using Calvanex.Reporting.Orl;
using Calvanex.Reporting.Orl.Expressions;

namespace Calvanex.Reporting
{
    public class OrlDomProvider
    {
        private Lazy<IList<OrlRow>> _rows;
        private Lazy<IList<IVariableDeclaration>> _variables;

        public OrlDomProvider(XElement table, IEnumerable<OrlRow> rows)
        {
            Table = table;
            // The row sequence is copied once, on the first read of Rows, so later changes to the
            // source sequence are not seen.
            _rows = new Lazy<IList<OrlRow>>(() => rows.ToList());
            _variables = new Lazy<IList<IVariableDeclaration>>(GetVariables);
        }

        private IList<IVariableDeclaration> GetVariables()
        {
            // Rows with no statements, or with another kind of first statement, yield null here
            // and are dropped.
            return Rows.Select(r => r.Statements.FirstOrDefault() as VariableDeclarationStatement)
                .Where(s => s != null).Cast<IVariableDeclaration>().ToList();
        }

        public XElement Table { get; private set; }
        public IList<OrlRow> Rows { get { return _rows.Value; } }
        public IList<IVariableDeclaration> Variables { get { return _variables.Value; } }
    }
}

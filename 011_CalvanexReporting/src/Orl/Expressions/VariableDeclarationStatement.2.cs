/*
 * Declares a report variable with a name, type, default value and caption expressions.
 * ConditionUtil reads declarations by Name and Type from OrlDom.Variables to type a null variable;
 * Execute only clears the declaring cell.
 */
using System;
using System.Xml.Linq;

namespace Calvanex.Reporting.Orl.Expressions
{
    public class VariableDeclarationStatement : OrlStatement, IVariableDeclaration
    {
        public VariableDeclarationStatement(XElement cell, string name, Type type, OrlExpression defaultValue, OrlExpression caption) : base(cell)
        {
            this.Name = name;
            this.Type = type;
            this.DefaultValue = defaultValue;
            this.Caption = caption;
        }

        public string Name { get; private set; }

        public OrlExpression Caption { get; private set; }

        public OrlExpression DefaultValue { get; private set; }

        public Type Type { get; private set; }

        public override void Execute(ExecutionContext ctx, XElement cell)
        {
            ClearValue(cell);
        }

        public override string ToString()
        {
            // Placeholders are ordered Name, Type, DefaultValue, Caption.
            return string.Format("[Declare @{0} as {3} = {2}| '{1}']", Name, Caption, DefaultValue, Type);
        }
    }
}

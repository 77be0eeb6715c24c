/*
 * Declares a template variable with its name, type, default value, caption and mode flags, and
 * exposes them through IVariableDeclaration. Executing it removes every child element of its cell,
 * and it produces no text.
 */
using System;
using System.Collections.Generic;
using System.Xml.Linq;

namespace Calvanex.Reporting.Orl.Expressions
{
    public class VariableDeclarationStatement : OrlStatement, IVariableDeclaration
    {
        public VariableDeclarationStatement(XElement cell,
            bool isInternal,
            string name, Type type, string typeName,
            OrlExpression defaultValue, OrlExpression caption,
            DeclarationStatementMode statementMode,
            List<string> functions,
            List<string> parametrs)
            : base(cell)
        {
            IsInternal = isInternal;
            Name = name;
            Type = type;
            TypeName = typeName;
            DefaultValue = defaultValue;
            Caption = caption;
            StatementMode = statementMode;
            // Functions and Parameters keep the lists that were passed in, not copies, so later
            // changes made by the caller show through.
            Functions = functions;
            Parameters = parametrs;
        }

        public bool IsInternal { get; private set; }

        public string Name { get; private set; }

        public OrlExpression Caption { get; private set; }

        public OrlExpression DefaultValue { get; private set; }

        public Type Type { get; private set; }

        public string TypeName { get; private set; }

        public override void Execute(ExecutionContext ctx, XElement cell)
        {
            ClearValue(cell);
        }

        /// <summary>
        /// Multiple, NotRequired and ForceSingleRequired each report one DeclarationStatementMode
        /// flag; HasFlag is true when that flag's bits are set, whatever other flags are combined
        /// with it.
        /// </summary>
        public bool Multiple => StatementMode.HasFlag(DeclarationStatementMode.SelectOthersWithSameName);

        public bool NotRequired => StatementMode.HasFlag(DeclarationStatementMode.NotRequired);

        public bool ForceSingleRequired => StatementMode.HasFlag(DeclarationStatementMode.ForceSingleRequired);

        public List<string> Functions { get; private set; }

        public List<string> Parameters { get; private set; }

        public DeclarationStatementMode StatementMode { get; private set; }

        public override string ToString() => $"[Declare @{Name} as {Type} = {DefaultValue}| '{Caption}']";

        public override string ExecuteString(ExecutionContext ctx, XElement cell) => null;
    }
}

using System;

namespace Calvanex.Reporting.Orl.Expressions
{
    public interface IVariableDeclaration
    {
        OrlExpression Caption { get; }

        OrlExpression DefaultValue { get; }

        string Name { get; }

        Type Type { get; }
    }
}

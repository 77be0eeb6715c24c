/*
 * An internal IVariableDeclaration built from only a type and a name. It has an empty caption and
 * the type's default value, and none of its properties can change after construction.
 */
using Calvanex.Reporting.Orl.Expressions;
using System;

namespace Calvanex.Reporting.Orl
{
    public class FakeVariableDeclaration : IVariableDeclaration
    {
        public FakeVariableDeclaration(Type type, string name)
        {
            IsInternal = true;
            Name = name;
            Type = type;
            // A value type gets its zero instance through Activator.CreateInstance, for example 0
            // for int and false for bool. A reference type gets null.
            DefaultValue = new PrimitiveExpression(type.IsValueType ? Activator.CreateInstance(type) : null);
            Caption = new PrimitiveExpression("");
        }

        public OrlExpression Caption
        {
            get; private set;
        }

        public OrlExpression DefaultValue
        {
            get; private set;
        }

        public string Name
        {
            get; private set;
        }

        public Type Type
        {
            get; private set;
        }

        public bool IsInternal
        {
            get; private set;
        }
    }
}

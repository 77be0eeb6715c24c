/*
 * Describes a variable from only a type and a name, so it can stand in wherever an
 * IVariableDeclaration is needed; its default and its caption come from the type rather than from
 * any parsed source.
 */
using System;
using Calvanex.Reporting.Orl.Expressions;

namespace Calvanex.Reporting.Orl
{
  public class FakeVariableDeclaration : IVariableDeclaration
  {
    public FakeVariableDeclaration(Type type, string name)
    {
      Name = name;
      Type = type;
      // Value types get their zero-initialized instance (int gives 0, bool gives false); reference
      // types get null.
      DefaultValue = new PrimitiveExpression(type.IsValueType ? Activator.CreateInstance(type) : null);
      Caption = new PrimitiveExpression("");
    }

    public OrlExpression Caption { get; private set; }

    public OrlExpression DefaultValue { get; private set; }

    public string Name { get; private set; }

    public Type Type { get; private set; }
  }
}

/*
 * Keeps a lazily looked-up MethodInfo for Enumerable.Contains and closes it over an element type
 * on request.
 */
using System;
using System.Linq;
using System.Linq.Expressions;
using System.Reflection;

namespace Calvanex.Reporting
{
  public static class LinqEnumerableMethods
  {
    private static Lazy<MethodInfo> _contains;

    public static MethodInfo Contains { get { return _contains.Value; } }

    static LinqEnumerableMethods()
    {
      // Takes the first public Enumerable method named Contains that reflection returns; the
      // lookup runs once, on first access.
      _contains = new Lazy<MethodInfo>(() => typeof(Enumerable).GetMethods().First(n => n.Name.Equals("Contains")));
    }

    public static MethodInfo ContainsGenericMethod(Type type)
    {
      return Contains.MakeGenericMethod(type);
    }
  }
}

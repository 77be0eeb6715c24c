/*
 * Creates an instance of a type looked up by name in an assembly, returning the default of T when
 * the name matches no type there.
 */
using System.Reflection;

namespace JALNOTIX.Core.Extensions
{
    internal static class AssemblyExtensions
    {
        #region Method(s)

        public static T Instantiate<T>(this Assembly assembly, string typeName)
        {
            var type = assembly.GetType(typeName);
            if (type == null)
            {
                return default(T);
            }
            
            return (T)System.Activator.CreateInstance(type);
        }

        #endregion Method(s)
    }
}

using System;
using System.Reflection;

namespace JALNOTIX.Core
{
    /// <summary>
    /// Reflection shorthands the report engine reads models with.
    /// </summary>
    public static class Types
    {
        public const BindingFlags PublicInstanceProperty = BindingFlags.Public | BindingFlags.Instance;

        /// <summary>
        /// A property that holds one value rather than an object to read further: primitives,
        /// enums, string, decimal, dates and Guid, or a nullable of one of them.
        /// </summary>
        public static bool IsSimpleType(PropertyInfo property)
        {
            var type = Nullable.GetUnderlyingType(property.PropertyType) ?? property.PropertyType;
            return type.IsPrimitive || type.IsEnum || type == typeof(string) || type == typeof(decimal)
                || type == typeof(DateTime) || type == typeof(DateTimeOffset) || type == typeof(TimeSpan) || type == typeof(Guid);
        }
    }
}

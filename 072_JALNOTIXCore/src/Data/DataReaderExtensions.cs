using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Reflection;

namespace JALNOTIX.Core.Data
{
    /// <summary>
    /// Reads the rows of a data reader into a list of T: a simple T (number, string, Guid, date,
    /// enum) from the first column, any other T by setting its properties from the columns of the
    /// same name (case-insensitive). The files took this from ServiceStack.OrmLite's
    /// IDataReader.ConvertToList; it stands here, internal, until the platform references the
    /// OrmLite replacement in stubs/.
    /// </summary>
    internal static class DataReaderExtensions
    {
        public static List<T> ConvertToList<T>(this IDataReader reader)
        {
            var result = new List<T>();
            var type = typeof(T);
            var underlying = Nullable.GetUnderlyingType(type) ?? type;
            var simple = underlying.IsPrimitive || underlying.IsEnum || underlying == typeof(string) || underlying == typeof(decimal)
                || underlying == typeof(Guid) || underlying == typeof(DateTime) || underlying == typeof(DateTimeOffset) || underlying == typeof(TimeSpan)
                || underlying == typeof(byte[]);
            PropertyInfo[] columns = null;
            while (reader.Read())
            {
                if (simple)
                {
                    result.Add((T)ConvertValue(reader.GetValue(0), type));
                    continue;
                }
                if (columns == null)
                {
                    var properties = type.GetProperties(BindingFlags.Instance | BindingFlags.Public).Where(p => p.CanWrite).ToList();
                    columns = Enumerable.Range(0, reader.FieldCount)
                        .Select(i => properties.FirstOrDefault(p => string.Equals(p.Name, reader.GetName(i), StringComparison.OrdinalIgnoreCase)))
                        .ToArray();
                }
                var item = Activator.CreateInstance<T>();
                for (var i = 0; i < columns.Length; i++)
                {
                    if (columns[i] != null)
                        columns[i].SetValue(item, ConvertValue(reader.GetValue(i), columns[i].PropertyType), null);
                }
                result.Add(item);
            }
            return result;
        }

        private static object ConvertValue(object value, Type type)
        {
            var underlying = Nullable.GetUnderlyingType(type) ?? type;
            if (value == null || value is DBNull)
                return type.IsValueType && Nullable.GetUnderlyingType(type) == null ? Activator.CreateInstance(type) : null;
            if (underlying.IsInstanceOfType(value))
                return value;
            if (underlying.IsEnum)
                return value is string ? Enum.Parse(underlying, (string)value, true) : Enum.ToObject(underlying, value);
            if (underlying == typeof(Guid))
                return Guid.Parse(Convert.ToString(value));
            return Convert.ChangeType(value, underlying);
        }
    }
}

// Part of the ServiceStack.OrmLite v3 stand-in, written for this back end from its callers: what a
// class means as a table (its [Alias] or class name; one column per public read-write property that
// is not [Ignore]d, named by its [Alias] or its name), and how values go to and come from columns
// (enums by name, other complex values as JSV text through ServiceStack.Text).
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using ServiceStack.DataAnnotations;
using ServiceStack.Text;

namespace ServiceStack.OrmLite
{
    internal class FieldDefinition
    {
        public PropertyInfo Property;
        /// <summary>Property name.</summary>
        public string Name;
        /// <summary>Column name before the dialect's naming ([Alias] or property name).</summary>
        public string FieldName;
        public Type FieldType;
        public bool IsPrimaryKey;
        public bool AutoIncrement;
        public bool IsNullable;
        public bool IsIndexed;
        public bool IsUnique;
        public Type ForeignKeyType;
        public string DefaultValue;

        public object GetValue(object obj)
        {
            return Property.GetValue(obj, null);
        }

        public void SetValue(object obj, object dbValue)
        {
            Property.SetValue(obj, DbValues.FromDbValue(dbValue, FieldType), null);
        }
    }

    internal class ModelDefinition
    {
        private static readonly ConcurrentDictionary<Type, ModelDefinition> Cache = new ConcurrentDictionary<Type, ModelDefinition>();

        public Type ModelType;
        /// <summary>Table name before the dialect's naming ([Alias] or class name).</summary>
        public string ModelName;
        public List<FieldDefinition> Fields;
        /// <summary>[Ignore]d properties: no column of the table, but filled from a raw query's result column of their name.</summary>
        public List<FieldDefinition> IgnoredFields;
        public FieldDefinition PrimaryKey;

        public static ModelDefinition For(Type type)
        {
            return Cache.GetOrAdd(type, Create);
        }

        private static ModelDefinition Create(Type type)
        {
            var alias = (AliasAttribute)type.GetCustomAttributes(typeof(AliasAttribute), true).FirstOrDefault();
            var fields = new List<FieldDefinition>();
            var ignored = new List<FieldDefinition>();
            foreach (PropertyInfo property in type.GetProperties(BindingFlags.Public | BindingFlags.Instance))
            {
                if (!property.CanRead || property.GetSetMethod() == null || property.GetIndexParameters().Length > 0)
                    continue;
                if (property.IsDefined(typeof(IgnoreAttribute), true))
                {
                    ignored.Add(new FieldDefinition { Property = property, Name = property.Name, FieldName = property.Name, FieldType = property.PropertyType, IsNullable = true });
                    continue;
                }
                if (fields.Any(f => f.Name == property.Name))
                    continue; // a property hidden by 'new' in a derived class
                var propertyAlias = (AliasAttribute)property.GetCustomAttributes(typeof(AliasAttribute), true).FirstOrDefault();
                var index = (IndexAttribute)property.GetCustomAttributes(typeof(IndexAttribute), true).FirstOrDefault();
                var foreignKey = (ForeignKeyAttribute)property.GetCustomAttributes(typeof(ForeignKeyAttribute), true).FirstOrDefault();
                var defaultValue = (DefaultAttribute)property.GetCustomAttributes(typeof(DefaultAttribute), true).FirstOrDefault();
                bool required = property.IsDefined(typeof(System.ComponentModel.DataAnnotations.RequiredAttribute), true);
                Type propertyType = property.PropertyType;
                fields.Add(new FieldDefinition
                {
                    Property = property,
                    Name = property.Name,
                    FieldName = propertyAlias != null ? propertyAlias.Name : property.Name,
                    FieldType = propertyType,
                    IsPrimaryKey = property.IsDefined(typeof(PrimaryKeyAttribute), true),
                    AutoIncrement = property.IsDefined(typeof(AutoIncrementAttribute), true),
                    IsNullable = !required && (!propertyType.IsValueType || Nullable.GetUnderlyingType(propertyType) != null),
                    IsIndexed = index != null,
                    IsUnique = index != null && index.Unique,
                    ForeignKeyType = foreignKey != null ? foreignKey.Type : null,
                    DefaultValue = defaultValue != null ? defaultValue.DefaultValue : null,
                });
            }

            FieldDefinition primaryKey = fields.FirstOrDefault(f => f.IsPrimaryKey)
                ?? fields.FirstOrDefault(f => string.Equals(f.Name, "Id", StringComparison.OrdinalIgnoreCase))
                ?? fields.FirstOrDefault();
            if (primaryKey != null)
                primaryKey.IsPrimaryKey = true;

            return new ModelDefinition
            {
                ModelType = type,
                ModelName = alias != null ? alias.Name : type.Name,
                Fields = fields,
                IgnoredFields = ignored,
                PrimaryKey = primaryKey,
            };
        }

        /// <summary>The field of a property name, or null.</summary>
        public FieldDefinition GetFieldByPropertyName(string name)
        {
            return Fields.FirstOrDefault(f => f.Name == name)
                ?? Fields.FirstOrDefault(f => string.Equals(f.Name, name, StringComparison.OrdinalIgnoreCase));
        }

        /// <summary>The field or [Ignore]d property a raw query's result column of this name fills, ignoring case, or null.</summary>
        public FieldDefinition GetResultFieldByName(string name)
        {
            return GetFieldByName(name)
                ?? IgnoredFields.FirstOrDefault(f => string.Equals(f.Name, name, StringComparison.OrdinalIgnoreCase));
        }

        /// <summary>The field of a column name (alias) or property name, ignoring case, or null.</summary>
        public FieldDefinition GetFieldByName(string name)
        {
            return Fields.FirstOrDefault(f => string.Equals(f.FieldName, name, StringComparison.OrdinalIgnoreCase))
                ?? Fields.FirstOrDefault(f => string.Equals(f.Name, name, StringComparison.OrdinalIgnoreCase));
        }
    }

    internal static class DbValues
    {
        /// <summary>Types read from the first column of a row rather than as a row object.</summary>
        public static bool IsScalar(Type type)
        {
            Type t = Nullable.GetUnderlyingType(type) ?? type;
            return t.IsPrimitive || t.IsEnum || t == typeof(string) || t == typeof(Guid) || t == typeof(DateTime)
                || t == typeof(DateTimeOffset) || t == typeof(TimeSpan) || t == typeof(decimal) || t == typeof(byte[]);
        }

        /// <summary>A property value as a column value: enums by name, complex values as JSV text.</summary>
        public static object ToDbValue(object value)
        {
            if (value == null)
                return DBNull.Value;
            Type type = value.GetType();
            if (type.IsEnum)
                return value.ToString();
            if (type == typeof(char))
                return value.ToString();
            if (IsScalar(type))
                return value;
            return TypeSerializer.SerializeToString(value, type);
        }

        /// <summary>A value of a raw query's parameter: as a column value, but arrays stay arrays.</summary>
        public static object ToParamValue(object value)
        {
            if (value is Array && !(value is byte[]))
                return value;
            return ToDbValue(value);
        }

        public static object FromDbValue(object value, Type type)
        {
            Type underlying = Nullable.GetUnderlyingType(type) ?? type;
            if (value == null || value is DBNull)
                return type.IsValueType && underlying == type ? Activator.CreateInstance(type) : null;
            if (underlying.IsInstanceOfType(value))
                return value;
            if (underlying.IsEnum)
            {
                var text = value as string;
                if (text != null)
                    return Enum.Parse(underlying, text, true);
                return Enum.ToObject(underlying, Convert.ChangeType(value, Enum.GetUnderlyingType(underlying), CultureInfo.InvariantCulture));
            }
            if (underlying == typeof(Guid))
            {
                var bytes = value as byte[];
                return bytes != null ? new Guid(bytes) : new Guid(value.ToString());
            }
            if (underlying == typeof(string))
                return Convert.ToString(value, CultureInfo.InvariantCulture);
            if (underlying == typeof(DateTime) && value is string)
                return DateTime.Parse((string)value, CultureInfo.InvariantCulture);
            if (underlying == typeof(TimeSpan) && value is long)
                return TimeSpan.FromTicks((long)value);
            if (value is string && !IsScalar(underlying))
                return TypeSerializer.DeserializeFromString((string)value, type);
            if (value is IConvertible && typeof(IConvertible).IsAssignableFrom(underlying))
                return Convert.ChangeType(value, underlying, CultureInfo.InvariantCulture);
            return value;
        }

        /// <summary>Public properties (or dictionary entries) of a raw query's parameter object.</summary>
        public static IEnumerable<KeyValuePair<string, object>> GetParams(object anonType)
        {
            if (anonType == null)
                yield break;
            var dictionary = anonType as IDictionary<string, object>;
            if (dictionary != null)
            {
                foreach (var pair in dictionary)
                    yield return pair;
                yield break;
            }
            foreach (PropertyInfo property in anonType.GetType().GetProperties(BindingFlags.Public | BindingFlags.Instance))
            {
                if (property.GetIndexParameters().Length == 0 && property.CanRead)
                    yield return new KeyValuePair<string, object>(property.Name, property.GetValue(anonType, null));
            }
        }
    }
}

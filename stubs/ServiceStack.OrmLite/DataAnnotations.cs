// Stand-in for the ServiceStack.DataAnnotations attributes the legacy code puts on its OrmLite
// schema and DTO classes, written for this back end from their uses; read by ModelDefinition.cs.
// No RequiredAttribute here: the code takes System.ComponentModel.DataAnnotations' one.
using System;

namespace ServiceStack.DataAnnotations
{
    /// <summary>Table name (on a class) or column name (on a property).</summary>
    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Property | AttributeTargets.Field)]
    public class AliasAttribute : Attribute
    {
        public AliasAttribute(string name)
        {
            Name = name;
        }

        public string Name { get; set; }
    }

    [AttributeUsage(AttributeTargets.Property)]
    public class PrimaryKeyAttribute : Attribute
    {
    }

    /// <summary>A serial column: left out of INSERTs, its value read back by GetLastInsertId.</summary>
    [AttributeUsage(AttributeTargets.Property)]
    public class AutoIncrementAttribute : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.Property)]
    public class IndexAttribute : Attribute
    {
        public bool Unique { get; set; }
    }

    /// <summary>The column references the primary key of the given table type.</summary>
    [AttributeUsage(AttributeTargets.Property)]
    public class ForeignKeyAttribute : Attribute
    {
        public ForeignKeyAttribute(Type type)
        {
            Type = type;
        }

        public Type Type { get; set; }
    }

    /// <summary>The property is no column.</summary>
    [AttributeUsage(AttributeTargets.Property | AttributeTargets.Field)]
    public class IgnoreAttribute : Attribute
    {
    }

    /// <summary>Column default, given as SQL text (e.g. typeof(bool), "false").</summary>
    [AttributeUsage(AttributeTargets.Property)]
    public class DefaultAttribute : Attribute
    {
        public DefaultAttribute(Type defaultType, string defaultValue)
        {
            DefaultType = defaultType;
            DefaultValue = defaultValue;
        }

        public Type DefaultType { get; set; }
        public string DefaultValue { get; set; }
    }
}

/*
 * Tells Fluent NHibernate's automapper what to map. Only types assignable to IEntity are mapped,
 * and members that redeclare a public property of the base type are skipped. Every hierarchy is
 * discriminated by a TypeId column, and constructions of the generic Entity<> are treated as layer
 * supertypes.
 */
using System;
using FluentNHibernate.Automapping;

namespace JALNOTIX.Core.Data.NHibernate
{
    public class AutoMappingConfiguration : DefaultAutomappingConfiguration
    {
        /// <summary>
        /// True when the member is declared on the type it was reflected from and that type's base
        /// type has a public instance property with the same name, for example a property
        /// redeclared with new or override. A declaring type with no base type gives false.
        /// </summary>
        private bool IsOverridenProperty(FluentNHibernate.Member m)
        {
            Type moduleType = m.MemberInfo.DeclaringType;
            Type entityType = moduleType.BaseType;
            if (entityType == null)
            {
                return false;
            }
            Type reflected = m.MemberInfo.ReflectedType;
            // A member inherited from a base and seen through a subclass is not treated as
            // redeclared, so base.ShouldMap alone decides for it.
            if (!moduleType.Equals(reflected))
            {
                return false;
            }
            return entityType.GetProperty(   
                    m.MemberInfo.Name, 
                    System.Reflection.BindingFlags.Public | 
                    System.Reflection.BindingFlags.Instance | 
                    System.Reflection.BindingFlags.FlattenHierarchy
                ) != null;
        }

        public override bool ShouldMap(FluentNHibernate.Member member)
        {
            // A redeclared member is skipped, so only the base type's declaration of that property
            // is mapped.
            return base.ShouldMap(member) && !IsOverridenProperty(member);
        }

        public override bool ShouldMap(Type type)
        {
            // Both tests must pass; an IEntity type can still be refused by the default rules.
            return typeof(IEntity).IsAssignableFrom(type) && base.ShouldMap(type);
        }

        public override bool IsDiscriminated(Type type)
        {
            // Subclasses are mapped into their base table and told apart by the column named in
            // GetDiscriminatorColumn.
            return true;
        }

        public override bool AbstractClassIsLayerSupertype(Type type)
        {
            // Only generic types whose definition is Entity<> count; any other abstract class
            // returns false here.
            if (type.IsGenericType && typeof(Entity<>).Equals(type.GetGenericTypeDefinition()))
            {
                return true;
            }
            return false;
        }

        public override string GetDiscriminatorColumn(Type type)
        {
            return "TypeId";
        }
    }
}

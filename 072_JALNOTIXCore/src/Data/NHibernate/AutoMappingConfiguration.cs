/*
 * Steers FluentNHibernate auto-mapping. Only IEntity types are mapped, and properties a subclass
 * redeclares are skipped when the base type already has them. Closed Entity<> types count as layer
 * supertypes, and every hierarchy is discriminated by a TypeId column.
 */
using System;
using System.Reflection;
using FluentNHibernate;
using FluentNHibernate.Automapping;

namespace JALNOTIX.Core.Data.NHibernate
{
    public class AutoMappingConfiguration : DefaultAutomappingConfiguration
    {
        /// <summary>
        /// Returns true when the member is declared on the type it was read from and the base type
        /// has a public instance property of the same name, as with an override or new property.
        /// </summary>
        private bool IsOverridenProperty(Member m)
        {
            var childType = m.MemberInfo.DeclaringType;
            var parentType = childType.BaseType;
            if (parentType == null)
            {
                return false;
            }

            var reflectedType = m.MemberInfo.ReflectedType;
            // A ReflectedType that differs from DeclaringType means the member was reached through
            // a derived type, so it is inherited and not redeclared.
            if (!childType.Equals(reflectedType))
            {
                return false;
            }

            return parentType.GetProperty(m.MemberInfo.Name, BindingFlags.Public | BindingFlags.Instance | BindingFlags.FlattenHierarchy)
                != null;
        }

        public override bool ShouldMap(Member member)
        {
            return base.ShouldMap(member) && !IsOverridenProperty(member);
        }

        public override bool ShouldMap(Type type)
        {
            return typeof(IEntity).IsAssignableFrom(type) && base.ShouldMap(type);
        }

        public override bool IsDiscriminated(Type type)
        {
            // Returning true for every type maps subclasses through the discriminator column
            // rather than as joined subclasses.
            return true;
        }

        public override bool AbstractClassIsLayerSupertype(Type type)
        {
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

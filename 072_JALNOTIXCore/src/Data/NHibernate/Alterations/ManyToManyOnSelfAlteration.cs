/*
 * Adds a many-to-many override from one entity type to itself through one of its collection
 * properties, with join columns ParentId and ChildId. The entity type is only known at run time,
 * so Alter closes the two generic helpers over it by reflection. GetOverrideAction builds the
 * mapping action, and DoOverride registers it on the model.
 */
using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using System.Reflection;
using FluentNHibernate.Automapping;
using FluentNHibernate.Automapping.Alterations;

namespace JALNOTIX.Core.Data.NHibernate.Alterations
{
    public class ManyToManyOnSelfAlteration : IAutoMappingAlteration
    {
        private Type _mappingType;
        private PropertyInfo _manyToManyProperty;

        public ManyToManyOnSelfAlteration(Type mappingType, PropertyInfo manyToManyProperty)
        {
            _mappingType = mappingType;
            _manyToManyProperty = manyToManyProperty;
        }

        private static Action<AutoMapping<T>> GetOverrideAction<T>(PropertyInfo propertyInfo)
        {
            var parent = Expression.Parameter(typeof(T), "parent");
            // Builds parent => parent.Property typed as Func<T, IEnumerable<T>>; if the property
            // type cannot be converted to IEnumerable<T>, Expression.Lambda throws.
            var expression = Expression.Lambda<Func<T, IEnumerable<T>>>(Expression.Property(parent, propertyInfo), parent);

            Action<AutoMapping<T>> autoMappingAction =
                autoMapping =>
                    autoMapping
                        .HasManyToMany(expression)
                        .ParentKeyColumn("ParentId")
                        .ChildKeyColumn("ChildId");

            return autoMappingAction;
        }

        private static void DoOverride<T>(AutoPersistenceModel model, Action<AutoMapping<T>> action)
        {
            model.Override(action);
        }

        public void Alter(AutoPersistenceModel model)
        {
            // The helpers are looked up by name, so renaming either one makes GetMethod return
            // null and Alter fail at run time.
            var getOverrideActionGenericMethod = typeof (ManyToManyOnSelfAlteration).GetMethod("GetOverrideAction", BindingFlags.Static | BindingFlags.NonPublic);
            var getOverrideActionMethod = getOverrideActionGenericMethod.MakeGenericMethod(new[] {_mappingType});
            var overrideAction = getOverrideActionMethod.Invoke(null, new object[] { _manyToManyProperty });

            var doOverrideGenericMethod = typeof (ManyToManyOnSelfAlteration).GetMethod("DoOverride", BindingFlags.Static | BindingFlags.NonPublic);
            var doOverrideMethod = doOverrideGenericMethod.MakeGenericMethod(new[] {_mappingType});
            doOverrideMethod.Invoke(null, new [] {model, overrideAction});
        }
    }
}

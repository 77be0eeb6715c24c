/*
 * Lets automapping overrides be registered as types at run time and applied to an
 * AutoPersistenceModel. It also provides helpers that test whether a type is an entity or an
 * override. Alter creates one instance of each registered type. For every IAutoMappingOverride<T>
 * that type implements, it builds a typed delegate and passes it to model.Override<T> through
 * reflection, because T is known only at run time.
 */
using System;
using System.Collections.Generic;
using FluentNHibernate.Automapping;
using FluentNHibernate.Automapping.Alterations;

namespace Calvanex.Core.Data
{
    public static class TypeUtility
    {
        /// <summary>
        /// The open generic definition that each interface's generic definition is compared
        /// against.
        /// </summary>
        private static readonly Type _autoMappingOverride = typeof(IAutoMappingOverride<>);
        public static bool IsEntity(Type t)
        {
            return typeof(JALNOTIX.Core.Data.IEntity).IsAssignableFrom(t);
        }

        public static bool IsAutoMappingOverride(Type t)
        {
            return System.Linq.Enumerable.Any(t.GetInterfaces(), 
                i => i.IsGenericType && i.GetGenericTypeDefinition().Equals(_autoMappingOverride));
        }
    }

    public class RuntimeAutoMappingOverrideAlteration : IAutoMappingAlteration
    {
        #region Members

        IList<Type> _overrides;

        public RuntimeAutoMappingOverrideAlteration()
        {
            _overrides = new List<Type>();
        }

        #endregion
        #region Methods

        /// <summary>
        /// Duplicates are kept, so a type registered twice is instantiated and applied twice.
        /// </summary>
        public void Register(Type type)
        {
            _overrides.Add(type);
        }
        
        /// <summary>
        /// This and DoOverride are generic bridges found by name through reflection in Alter.
        /// Renaming either, or making it anything other than private static, breaks those lookups.
        /// </summary>
        private static Action<AutoMapping<T>> GetOverrideAction<T>(IAutoMappingOverride<T> autoMappingOverride)
        {
            return autoMapping => autoMappingOverride.Override(autoMapping);
        }

        private static void DoOverride<T>(AutoPersistenceModel model, Action<AutoMapping<T>> action)
        {
            model.Override<T>(action);
        }

        #endregion
        #region IAutoMappingAlteration Members

        public void Alter(AutoPersistenceModel model)
        {
            model.Override<int>(mapping => { throw new NotImplementedException("Override delegate is not implemented."); });
            foreach (var type in _overrides)
            {
                var interfaces = System.Linq.Enumerable.Select(
                    System.Linq.Enumerable.Where(type.GetInterfaces(), i => i.IsGenericType && 
                        i.GetGenericTypeDefinition().Equals(typeof(IAutoMappingOverride<>))),
                    i => System.Linq.Enumerable.First(i.GetGenericArguments()));

                // Needs a public parameterless constructor. One instance serves every override
                // interface the type implements.
                object instance = Activator.CreateInstance(type);
                foreach (var interfce in interfaces)
                {
                    // For a type implementing IAutoMappingOverride<Order>, T is Order, the
                    // delegate is an Action<AutoMapping<Order>>, and the call becomes
                    // model.Override<Order>(delegate).
                    var del = (typeof(RuntimeAutoMappingOverrideAlteration)
                        .GetMethod("GetOverrideAction", System.Reflection.BindingFlags.Static
                            | System.Reflection.BindingFlags.NonPublic))
                            .MakeGenericMethod(interfce)
                            .Invoke(null, new[] { instance });
                    (typeof(RuntimeAutoMappingOverrideAlteration)
                        .GetMethod("DoOverride", System.Reflection.BindingFlags.Static
                            | System.Reflection.BindingFlags.NonPublic))
                            .MakeGenericMethod(interfce)
                            .Invoke(null, new[] { model, del });
                }
            }
        }

        #endregion
    }
}

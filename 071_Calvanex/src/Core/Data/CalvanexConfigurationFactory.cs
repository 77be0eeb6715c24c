using System;
using System.Collections.Generic;
using System.Linq;
using FluentNHibernate;
using FluentNHibernate.Automapping;
using FluentNHibernate.Cfg;
using FluentNHibernate.Diagnostics;
using FluentNHibernate.Conventions;
using FluentNHibernate.Conventions.Helpers;
using JALNOTIX.Core.Data;
using JALNOTIX.Core.Data.NHibernate;

namespace Calvanex.Core.Data
{
    /// <summary>
    /// Implements the default configuration factory for an Calvanex module.
    /// </summary>
    public class CalvanexConfigurationFactory : AutoMappingConfigurationFactory
    {
        #region Methods

        /// <summary>
        /// The base conventions are applied first, then these. There is no auto-import, and loading
        /// is lazy everywhere. Cascades are off. Insert and update SQL include only the columns
        /// that are set or changed.
        /// </summary>
        protected override void SetConventions(IConventionFinder conventions)
        {
            base.SetConventions(conventions);
            conventions.Add(AutoImport.Never());
            conventions.Add(LazyLoad.Always());
            conventions.Add(DefaultLazy.Always());
            conventions.Add(DefaultCascade.None());
            conventions.Add(DynamicInsert.AlwaysTrue());
            conventions.Add(DynamicUpdate.AlwaysTrue());
        }

        /// <summary>
        /// Types mapped in addition to the entities found in the scanned assemblies.
        /// </summary>
        protected virtual IEnumerable<Type> AdditionalTypes()
        {
            return new Type[]
            {
                typeof(Calvanex.Configuration.Setting),
                typeof(Calvanex.Configuration.SettingAutoMappingOverride)
            };
        }

        /// <summary>
        /// Requires a CalvanexConfigurationCreateContext. Plugin assemblies come first and the
        /// module's own assembly last.
        /// </summary>
        protected virtual IEnumerable<System.Reflection.Assembly> GetEntityAssemblies(NHibernateConfigurationCreateContext ctx)
        {
            CalvanexConfigurationCreateContext context = ctx as CalvanexConfigurationCreateContext;
            return context.Plugins.Select(t => t.Context.Assembly).Concat(Enumerable.Repeat(ctx.Assembly, 1));
        }

        /// <summary>
        /// Every module's parts are built into one assembly (Calvanex.dll), so of an entity assembly
        /// only the module's own types are mapped: by default those under this factory's namespace.
        /// </summary>
        protected virtual bool IsModuleType(Type type)
        {
            return type.Namespace != null && type.Namespace.StartsWith(GetType().Namespace);
        }

        /// <summary>
        /// Automaps the entities of the entity assemblies and the additional types, with the
        /// overrides their assemblies hold (an override of a type that is not mapped does nothing).
        /// </summary>
        protected override void ConfigureMapping(NHibernateConfigurationCreateContext ctx, MappingConfiguration mapping)
        {
            var types = GetEntityAssemblies(ctx).SelectMany(a => a.GetExportedTypes()).Where(IsModuleType).Concat(AdditionalTypes()).Distinct().ToList();
            var autoMappingConfiguration = (IAutomappingConfiguration)Activator.CreateInstance(ctx.AutoMappingConfiguration);
            var model = AutoMap.Source(new TypeListSource(types), autoMappingConfiguration)
                .Alterations(a => AddManyToManyOnSelfAlterations(a, types.Where(t => typeof(IEntity).IsAssignableFrom(t))));
            foreach (var assembly in types.Select(t => t.Assembly).Distinct())
                model.UseOverridesFromAssembly(assembly);
            mapping.AutoMappings.Add(model
                .Conventions.Setup(ctx.DbConfiguration.SetupSpecificConventions)
                .Conventions.Setup(SetConventions));
        }

        private class TypeListSource : ITypeSource
        {
            private readonly IEnumerable<Type> _types;

            public TypeListSource(IEnumerable<Type> types)
            {
                _types = types;
            }

            public IEnumerable<Type> GetTypes()
            {
                return _types;
            }

            public void LogSource(IDiagnosticLogger logger)
            {
            }

            public string GetIdentifier()
            {
                return "CalvanexConfigurationFactory";
            }
        }

        #endregion
    }
}

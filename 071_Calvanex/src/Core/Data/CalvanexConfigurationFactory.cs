using System;
using System.Collections.Generic;
using System.Linq;
using FluentNHibernate.Automapping;
using FluentNHibernate.Conventions;
using FluentNHibernate.Conventions.Helpers;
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

        #endregion
    }
}

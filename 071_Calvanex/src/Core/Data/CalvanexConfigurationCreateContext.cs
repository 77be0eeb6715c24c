/*
 * Extends the NHibernate creation context with the module's plugins. They are read once in the
 * constructor so that configuration factories can map entity types from plugin assemblies as well.
 */
using JALNOTIX.Core;
using JALNOTIX.Core.Data.NHibernate;
using System.Collections.Generic;
using System.Reflection;

namespace Calvanex.Core.Data
{
    public class CalvanexConfigurationCreateContext : NHibernateConfigurationCreateContext
    {
        public CalvanexConfigurationCreateContext(IModulePluginsContext pluginsContext,
            Assembly assembly, bool debugMode, ModuleDatabaseProvider moduleDatabaseProvider)
            : base(assembly, debugMode, moduleDatabaseProvider)
        {
            Plugins = pluginsContext.GetPlugins();
        }

        public IEnumerable<PluginModule> Plugins { get; private set; }
    }
}

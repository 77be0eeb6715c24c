/*
 * Describes one loaded module: its assembly, node, load flags, database provider and the providers
 * for distribution info and exclusive activation. Name, folder and config file path are derived
 * lazily from the assembly's simple name and the default platform paths. Each of them is computed
 * once on first read.
 */
using System;
using System.IO;
using System.Reflection;
using JALNOTIX.Core.Security;

namespace JALNOTIX.Core
{
    public class PModuleContext : IModuleContext
    {
        private Lazy<string> _location;
        private Lazy<string> _name;
        private Lazy<string> _configFile;


        public PModuleContext(NodeData node, Assembly assembly, ModuleLoadFlags flags, 
            IDistributionInfoProvider distributionInfoProvier, IExclusiveActivationChecker exclusiveActivationChecker,
            ModuleDatabaseProvider databaseProvider)
        {
            // Only these two providers are required; node, assembly and database provider may be
            // null, though reading Name needs the assembly.
            if (distributionInfoProvier == null) throw new ArgumentNullException("distributionInfoProvier");
            if (exclusiveActivationChecker == null) throw new ArgumentNullException("exclusiveActivationChecker");

            this.DistributionInfoProvider = distributionInfoProvier;
            this.ExclusiveActivationChecker = exclusiveActivationChecker;
            this.NodeData = node;
            this.Assembly = assembly;
            this.Flags = flags;
            this.DatabaseProvider = databaseProvider;

            _name = new Lazy<string>(() => this.Assembly.GetName().Name);
            _location = new Lazy<string>(() => Path.Combine(PlatformPaths.Default.Modules, Name));
            // Example: assembly "Foo" gives Location <root>/modules/Foo and ConfigFile
            // <root>/modules/Foo/Foo.dll.config; the lazies chain, so reading ConfigFile also
            // computes Name and Location.
            _configFile = new Lazy<string>(() => Path.Combine(this.Location, this.Name + ".dll.config"));
        }

        public virtual NodeData NodeData { get; private set; }

        /// <summary>
        /// Null when no node data was given.
        /// </summary>
        public virtual string NodeName { get { return NodeData == null ? null : NodeData.Name; } }

        /// <summary>
        /// Calls the provider on every read; nothing is cached here.
        /// </summary>
        public virtual DistributionInfo DistributionInfo { get { return DistributionInfoProvider.Get(); } }
        public virtual string Location { get { return _location.Value; } }
        public virtual string Name { get { return _name.Value; } }
        public virtual string ConfigFile { get { return _configFile.Value; } }

        public virtual Assembly Assembly { get; private set; }


        public IDistributionInfoProvider DistributionInfoProvider { get; private set; }
        public IExclusiveActivationChecker ExclusiveActivationChecker { get; private set; }

        public ModuleLoadFlags Flags { get; private set; }
        public ModuleDatabaseProvider DatabaseProvider { get; private set; }
    }
}

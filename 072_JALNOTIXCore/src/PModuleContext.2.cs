/*
 * Describes one loaded module: its node, assembly, load flags and database provider, plus paths
 * derived from the assembly's simple name. Name, Location and ConfigFile are each computed lazily,
 * once. DistributionInfo is read from the module's .edi file on first request and then kept.
 */
using System;
using System.IO;
using System.Reflection;
using log4net;
using JALNOTIX.Core;
using JALNOTIX.Core.Security;

namespace JALNOTIX.Core
{
    public class PModuleContext : IModuleContext
    {
        /// <summary>
        /// The lock is static, so .edi reads are serialized across all contexts.
        /// </summary>
        private static object _distributionInfoLock;

        private Lazy<string> _location;
        private Lazy<string> _name;
        private Lazy<string> _configFile;
        private DistributionInfo _distributionInfo;

        static PModuleContext()
        {
            _distributionInfoLock = new object();
        }

        public PModuleContext(string nodeName, Assembly assembly, ModuleLoadFlags flags, ModuleDatabaseProvider databaseProvider)
        {
            NodeName = nodeName;
            Assembly = assembly;
            Flags = flags;
            DatabaseProvider = databaseProvider;

            // The lambdas read the virtual properties, so a subclass that overrides Name also
            // changes Location and ConfigFile.
            _name = new Lazy<string>(() =>
                {
                    return Assembly.GetName().Name;
                });

            _location = new Lazy<string>(() =>
                {
                    // Always under the default root's modules folder, whatever the node; for
                    // example, assembly Foo gives modules/Foo, with config file
                    // modules/Foo/Foo.dll.config.
                    return Path.Combine(PlatformPaths.Default.Modules, Name);
                });

            _configFile = new Lazy<string>(() =>
                {
                    return Path.Combine(Location, Name + ".dll.config");
                });
        }

        private DistributionInfo GetDistributionInfo()
        {
            if (_distributionInfo != null)
            {
                return _distributionInfo;
            }

            // A missing file is not cached, so each request checks the disk again.
            var eciPath = Path.Combine(PlatformPaths.Default.Modules, Name, Name + ".edi");
            if (System.IO.File.Exists(eciPath) == false)
            {
                return null;
            }

            // Double-checked: the second test stops two threads that both passed the first test
            // from both reading the file.
            lock (_distributionInfoLock)
            {
                if (_distributionInfo != null)
                {
                    return _distributionInfo;
                }

                // If Read returns null, later requests read the file again.
                _distributionInfo = LicFile.Read(eciPath);
            }

            return _distributionInfo;
        }

        public virtual string NodeName { get; private set; }

        public virtual string Location
        {
            get
            {
                return _location.Value;
            }
        }

        public virtual string Name
        {
            get
            {
                return _name.Value;
            }
        }

        public virtual string ConfigFile
        {
            get
            {
                return _configFile.Value;
            }
        }

        public virtual System.Reflection.Assembly Assembly
        {
            get;
            private set;
        }

        public virtual DistributionInfo DistributionInfo
        {
            get
            {
                return GetDistributionInfo();
            }
        }

        public ModuleLoadFlags Flags { get; private set; }

        public ModuleDatabaseProvider DatabaseProvider { get; private set; }
    }
}

/*
 * Builds module contexts, creating a distribution-info provider and an exclusive-activation
 * checker for each module from two replaceable factories. Both factories fall back to file-system
 * implementations on first read. The default checker factory is built from whatever
 * distribution-info factory is current at that moment.
 */
using System;
using System.Reflection;
using JALNOTIX.Core.Security;

namespace JALNOTIX.Core
{
    public class PModuleContextFactory : IModuleContextFactory
    {
        private IDistributionInfoProviderFactory _distributionInfoProviderFactory;

        /// <summary>
        /// Factory to create <see cref="IDistributionInfoProvider"/> instances (defaults to <see cref="FileSystemDistributionInfoProviderFactory"/>)
        /// </summary>
        public IDistributionInfoProviderFactory DistributionInfoProviderFactory
        {
            get
            {
                // Assigns through the setter, so later reads return the same default instance.
                if (_distributionInfoProviderFactory == null)
                    DistributionInfoProviderFactory = new FileSystemDistributionInfoProviderFactory();

                return _distributionInfoProviderFactory;
            }
            set
            {
                // Null is rejected with InvalidOperationException, which keeps the getters from
                // ever returning null.
                if (value == null)
                    throw new InvalidOperationException("DistributionInfoProviderFactory can't be set to null");

                _distributionInfoProviderFactory = value;
            }
        }


        private IExclusiveActivationCheckerFactory _exclusiveActivationCheckerFactory;

        /// <summary>
        /// Factory for creating <see cref="IExclusiveActivationChecker"/> instances (defaults to <see cref="FileSystemExclusiveActivationCheckerFactory"/>)
        /// </summary>
        public IExclusiveActivationCheckerFactory ExclusiveActivationCheckerFactory
        {
            get
            {
                // The default captures the current distribution-info factory: replace
                // DistributionInfoProviderFactory before this getter is first read, or the checker
                // keeps using the old one.
                if (_exclusiveActivationCheckerFactory == null)
                    ExclusiveActivationCheckerFactory = new FileSystemExclusiveActivationCheckerFactory(DistributionInfoProviderFactory);

                return _exclusiveActivationCheckerFactory;
            }
            set
            {
                if (value == null)
                    throw new InvalidOperationException("ExclusiveActivationCheckerFactory can't be set to null");

                _exclusiveActivationCheckerFactory = value;
            }
        }

        public IModuleContext CreateContext(NodeData node, Assembly moduleAssembly, ModuleLoadFlags flags, ModuleDatabaseProvider databaseProvider)
        {
            var moduleName = moduleAssembly.GetName().Name;
            // Both providers are keyed by the assembly's simple name, and each call creates fresh
            // ones for that module.
            var distributionInfoProvider = DistributionInfoProviderFactory.Create(moduleName);
            var exclusiveActivationChecker = ExclusiveActivationCheckerFactory.Create(moduleName);
            return new PModuleContext(node, moduleAssembly, flags, distributionInfoProvider, exclusiveActivationChecker, databaseProvider);
        }
    }
}

/*
 * Defines the client module and its plugins context; the client borrows extension points, views
 * and resources from a separately loaded Calvanex module. The static constructor only sets up a
 * lazy load of that module's assembly with full load flags. The plugins and resources contexts
 * read it through Value, so the load happens the first time either context is created and is then
 * shared by every client module instance. RegisterModuleAndPlugins registers the borrowed module's
 * extension points and views before the base registration runs.
 */
using System;

using NHibernate;

using Calvanex.Configuration;
using Calvanex.Core;
using Calvanex.Core.Cluster;
using Calvanex.Core.Cluster.Local;
using Calvanex.Core.Extensibility;
using Calvanex.Core.PhoneDevice;
using Calvanex.Core.Printing;
using Calvanex.Core.Security;
using Calvanex.Domain.LearningCenter;
using Calvanex.I18N;

using JALNOTIX.Core;
using JALNOTIX.Core.Data;
using JALNOTIX.Core.ModuleLoading;
using JALNOTIX.Core.Web;
using JALNOTIX.Core.Security;
using JALNOTIX.Core.Packing;
using JALNOTIX.Core.Validation;

namespace Calvanex.Domain.CalvanexClient
{
    public class CalvanexClientModulePluginsContext : CalvanexModulePluginsContext {
        public CalvanexClientModulePluginsContext(IModule module, IModule calvanexModule) : base(module) {
            CalvanexModule = calvanexModule;
        }

        /// <summary>
        /// Used only for Calvanex.Client for determining extension points
        /// </summary>
        internal IModule CalvanexModule { get; private set; }

        protected override PluginCollector CreatePluginCollector() {
            return new CalvanexClientPluginCollector();
        }

        protected override IExtender CreateExtender() {
            return new Core.Extensibility.Extender(true);
        }

        /// <summary>
        /// The Calvanex module's extension points and views are registered before the base call, so
        /// they are already in place for whatever the base registration does next.
        /// </summary>
        public override void RegisterModuleAndPlugins() {
            // Client extension points lives in the Calvanex module
            GetExtender().RegisterExtensionPoints(CalvanexModule);

            RegisterViews(CalvanexModule);

            base.RegisterModuleAndPlugins();
        }

        /// <summary>
        /// Registers the Calvanex module's extensions on the given extender ahead of the base
        /// registration.
        /// </summary>
        protected override void RegisterExtensions(IExtender extender) {
            //Register Client extensions into the Calvanex module
            extender.RegisterExtensions(CalvanexModule);

            base.RegisterExtensions(extender);
        }


    }

    #region CalvanexClientModule

    public class CalvanexClientModule : CalvanexMaterialsModule {
        /// <summary>
        /// A Lazy built from a delegate alone uses the thread-safe execution mode, so concurrent
        /// first reads of Value load the assembly only once.
        /// </summary>
        static CalvanexClientModule() {
            _calvanexModule = new Lazy<IModule>(delegate() {
                var assembly = ModuleFactory.LoadModuleAssembly("Calvanex");
                return new ModuleFactory().CreateModule(assembly, ModuleLoadFlags.FullLoad);
            });
        }

        public CalvanexClientModule(IModuleContext ctx, IModuleKernel kernel)
            : base(ctx, kernel) {
        }

        /// <summary>
        /// Reading Value here triggers the Calvanex module load if it has not happened yet, and an
        /// exception from that load is thrown from this call.
        /// </summary>
        protected override IModulePluginsContext CreatePluginsContext() {
            return new CalvanexClientModulePluginsContext(this, _calvanexModule.Value);
        }


        protected override IModuleResourcesContext CreateResourcesContext() {
            return new CalvanexClientModuleResourcesContext(this, _calvanexModule.Value);
        }

        protected override IModuleDatabaseContext CreateDatabaseContext() {
            return new CalvanexClientModuleDatabaseContext(this);
        }

        protected override IModuleActivationContext CreateActivationContext() {
            IConnectionStringProviderFactory connvctionStringProviderFactory =
                Database.ConnectionStringProviderFactory;
            return new CalvanexClientActivationContext(this, connvctionStringProviderFactory);
        }

        public override IModuleUpdater GetUpdater() {
            return new CalvanexClientModuleUpdater(this);
        }

        #region private fields

        private static Lazy<IModule> _calvanexModule;

        #endregion
    }
    #endregion
}

using System;
using Calvanex.Core.Security;
using JALNOTIX.Core;
using JALNOTIX.Core.Web;

namespace Calvanex.Core
{
    /// <summary>
    /// A Calvanex module: a web module (CalvanexRunner serves it through its HttpServerFactory) with plugins (modules/Calvanex.* folders, through its
    /// plugins context) and an activation context (the licence state LimitUsers and
    /// CheckActivation read). Both are created on first use by the virtual factories.
    /// </summary>
    public abstract class CalvanexModule : AspNetModule
    {
        private Lazy<IModulePluginsContext> _plugins;
        private readonly Lazy<IModuleActivationContext> _activation;

        protected CalvanexModule(IModuleContext context, IModuleKernel kernel)
            : base(context, kernel)
        {
            _activation = new Lazy<IModuleActivationContext>(CreateActivationContext);
        }

        /// <summary>
        /// Also read while the base constructor creates the database context (before this class's
        /// constructor has run), so the lazy value is made on first read.
        /// </summary>
        public IModulePluginsContext Plugins => (_plugins ?? (_plugins = new Lazy<IModulePluginsContext>(CreatePluginsContext))).Value;

        public IModuleActivationContext Activation => _activation.Value;

        protected virtual IModulePluginsContext CreatePluginsContext()
        {
            return new CalvanexModulePluginsContext(this);
        }

        /// <summary>
        /// A module that does not build its own activation context has none: reading Activation
        /// then fails, so no licence check passes on it.
        /// </summary>
        protected virtual IModuleActivationContext CreateActivationContext()
        {
            throw new InvalidOperationException("Module " + Context.Name + " has no activation context.");
        }
    }
}

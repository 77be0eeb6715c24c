namespace Calvanex.Core.Cluster.Local
{
    using System;
    using JALNOTIX.Core;

    /// <summary>
    /// The context of factories for local engine cluster.
    /// This isn't a universal service factory. This factory should be used only to create services
    /// related to management of local node (node on the same machine as a caller).
    /// </summary>
    /// <remarks>
    /// All explained requirments are fully fitted by "Analytics" module and for now we can't see a reason
    /// to create and use another one. If we need - it can be implemented in a straightforward and simple way,
    /// because all needed abstractions are already presented/created.
    /// </remarks>
    public class CalvanexLocalClusterContext : IModuleLocalClusterContext
    {
        private Lazy<ILocalNodeStartupRegistry> _startupRegistry;
        private IModule _module;
        /// <summary>
        /// Initializes a new instance of <see cref="CalvanexLocalClusterContext"/> class.
        /// </summary>
                /// <param name="module">The module.</param>
        public CalvanexLocalClusterContext(IModule module)
        {
            _startupRegistry = new Lazy<ILocalNodeStartupRegistry>(CreateStartupRegistry);
            _module = module;
        }

        /// <summary>
        /// Creates an instance of <see cref="ILocalNodeStartupRegistry"/>.
        /// </summary>
        protected virtual ILocalNodeStartupRegistry CreateStartupRegistry()
        {
            return new LocalNodeStartupRegistry(_module);
        }

        /// <summary>
        /// Gets startup registry.
        /// </summary>
        /// <returns>The instance of <see cref="ILocalNodeStartupRegistry" />.</returns>
        public ILocalNodeStartupRegistry GetStartupRegistry()
        {
            return _startupRegistry.Value;
        }
    }
}

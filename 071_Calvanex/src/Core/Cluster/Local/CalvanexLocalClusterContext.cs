namespace Calvanex.Core.Cluster.Local
{
    using System;
    using JALNOTIX.Core;
    using Calvanex.Domain.Common.Nodes;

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
    public abstract class CalvanexLocalClusterContext : IModuleLocalClusterContext
    {
        private Lazy<INodesRepository> _startupRegistry;
        private IModuleContext _context;
        /// <summary>
        /// Initializes a new instance of <see cref="CalvanexLocalClusterContext"/> class.
        /// </summary>
        /// <param name="context">The module's context.</param>
        protected CalvanexLocalClusterContext(IModuleContext context)
        {
            _startupRegistry = new Lazy<INodesRepository>(CreateStartupRegistry);
            _context = context;
        }

        /// <summary>
        /// Creates the registry of the nodes known at startup (the module's nodes repository).
        /// </summary>
        protected abstract INodesRepository CreateStartupRegistry();

        /// <summary>
        /// Gets startup registry.
        /// </summary>
        /// <returns>The instance of <see cref="INodesRepository" />.</returns>
        public INodesRepository GetStartupRegistry()
        {
            return _startupRegistry.Value;
        }
    }
}

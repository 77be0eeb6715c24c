using System;
using Calvanex.Domain.Common.Nodes;

namespace Calvanex.Core.Activation
{
    /// <summary>
    /// The activation keys kept on the nodes of the startup registry (the nodes repository): a node
    /// that can be activated holds its key; any other node, or one not registered, has none.
    /// </summary>
    public class StartupRegistryActivationKeyProvider : IActivationKeyProvider
    {
        private readonly INodesRepository _registry;

        public StartupRegistryActivationKeyProvider(INodesRepository registry)
        {
            if (registry == null)
                throw new ArgumentNullException(nameof(registry));

            _registry = registry;
        }

        public string GetActivationKey(string nodeName)
        {
            return (_registry.GetByName(nodeName) as IActivatableNode)?.ActivationKey;
        }

        public void SetActivationKey(string nodeName, string activationKey)
        {
            var node = _registry.GetByName(nodeName);
            var activatable = node as IActivatableNode;
            if (activatable == null)
                throw new InvalidOperationException("Node " + nodeName + " can't be activated.");

            activatable.ActivationKey = activationKey;
            _registry.Update(node);
        }
    }
}

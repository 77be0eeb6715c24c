namespace Calvanex.Core.Cluster.Local
{
    using System;
    using System.IO;
    using System.Runtime.Remoting.Activation;
    using System.Text;
    using Calvanex.Core.Security;
    using ProtoBuf;

    /// <summary>
    /// Default local node activator implementation.
    /// </summary>
    /// <remarks>
    /// All methods of the class are thread-safe.
    /// </remarks>
    public class DefaultLocalNodeActivator : ILocalNodeActivator
    {
        private ILocalNodeStartupRegistry _startupRegistry;
        private IActivationKeyAccessor _keyAccessor;
        /// <summary>
        /// Initializes a new instance of <see cref="DefaultLocalNodeActivator"></see> class.
        /// </summary>
        /// <param name="keyAccessor">The activation key accessor.</param>
        /// <param name="startupRegistry">The startup registry interface.</param>
        public DefaultLocalNodeActivator(IActivationKeyAccessor keyAccessor, ILocalNodeStartupRegistry startupRegistry)
        {
            if (keyAccessor == null)
                throw new ArgumentNullException("keyAccessor");

            if (startupRegistry == null)
                throw new ArgumentNullException("startupRegistry");

            _startupRegistry = startupRegistry;
            _keyAccessor = keyAccessor;
        }

        /// <summary>
        /// Gets activation key.
        /// </summary>
        /// <param name="nodeName">The node name.</param>
        /// <param name="usersQuota">The quota users limit; [0:int.MaxValue].</param>
        /// <returns>Activation key for the node.</returns>
        protected virtual string GetActivationKey(string nodeName, int usersQuota)
        {
            var stub = new NodeActivationKeySerializer.SerializationStub()
            {
                UsersQuota = usersQuota,
                NodeName = nodeName,
                ActivationKey = _keyAccessor.Get()
            };

            using (var stream = new MemoryStream())
            {
                using (var ts = new JALNOTIX.Core.Security.TransitionStream(stream))
                {
                    Console.WriteLine("_Set quota: {0}", stub.UsersQuota);
                    using (var encStream = NodeActivationKeySerializer.GetStream(ts, JALNOTIX.Core.Security.CryptoDirection.Encrypt))
                    {
                        Serializer.Serialize(encStream, stub);
                    }

                    return Encoding.ASCII.GetString(stream.ToArray());
                }
            }
        }

        private void UpdateActivationKey(string name, string activationKey)
        {
            NodeInfo nodeInfo;
            if (!_startupRegistry.AllNodes.TryGetValue(name, out nodeInfo))
                throw new InvalidOperationException("Node " + name + " wasn't found");

            var localNodeInfo = nodeInfo as LocalNodeInfo;
            if (localNodeInfo == null)
                throw new InvalidOperationException("Node " + name + " isn't LocalNode");

            localNodeInfo.ActivationKey = activationKey;
            _startupRegistry.Update(localNodeInfo);
        }

        /// <summary>
        /// Activates node.
        /// </summary>
        /// <param name="name">The node name.</param>
        /// <param name="usersQuota">The quota users limit; [0:int.MaxValue].</param>
        public void Activate(string name, int usersQuota)
        {
            var activationKey = GetActivationKey(name, usersQuota);
            UpdateActivationKey(name, activationKey);
        }

        /// <summary>
        /// Deactivates node.
        /// </summary>
        /// <param name="name">The node name.</param>
        public void Deactivate(string name)
        {
            UpdateActivationKey(name, null);
        }
    }
}

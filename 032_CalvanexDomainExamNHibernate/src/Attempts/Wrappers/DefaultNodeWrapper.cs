/*
 * Stands for a default node known only by its Guid and loads the full node from the node
 * repository the first time any overridden member is used. Every overridden property and
 * UpdateWith go through the Node getter, so after one successful load all reads and writes act on
 * that loaded instance. Id is the only value held before loading.
 */
using System;
using System.Collections.Generic;
using Calvanex.Domain.Common.Nodes;

namespace Calvanex.Domain.Exam.NHibernate.Attempts.Wrappers
{
    public class DefaultNodeWrapper : DefaultNode
    {
        /// <summary>
        /// Looks the node up by Id on first use and caches it. A null result isn't cached, so every
        /// access retries the lookup and throws NodeNotFoundException until one succeeds. A node of
        /// another type fails the cast with InvalidCastException.
        /// </summary>
        protected virtual DefaultNode Node
        {
            get
            {
                if (_node == null)
                    _node = (DefaultNode)_nodeRepository.GetById(Id);

                if (_node == null)
                    throw new NodeNotFoundException(Id);

                return _node;
            }
        }

        private DefaultNode _node;
        private readonly INodesRepository _nodeRepository;


        public DefaultNodeWrapper(Guid nodeId, INodesRepository nodeRepository)
        {
            if (nodeRepository == null)
                throw new ArgumentNullException(nameof(nodeRepository));
            _nodeRepository = nodeRepository;
            // Id must be set here, because the Node getter looks the node up by it.
            Id = nodeId;
        }

        public override string DistributionLabel
        {
            get => Node.DistributionLabel;
            set => Node.DistributionLabel = value;
        }

        public override string ActivationKey
        {
            get => Node.ActivationKey;
            set => Node.ActivationKey = value;
        }

        public override int ActivationNumber
        {
            get => Node.ActivationNumber;
            set => Node.ActivationNumber = value;
        }

        public override DateTime? LastActivation
        {
            get => Node.LastActivation;
            set => Node.LastActivation = value;
        }

        /// <summary>
        /// The setter is empty, so assigning Params is silently ignored; reads return the loaded
        /// node's Params.
        /// </summary>
        public override Dictionary<string, string> Params
        {
            get => Node.Params;
            protected set { }
        }

        public override Dictionary<string, string> Settings
        {
            get => Node.Settings;
            protected set { }
        }

        public override int Port
        {
            get => Node.Port;
            set => Node.Port = value;
        }

        public override int? ProxyPort
        {
            get => Node.ProxyPort;
            set => Node.ProxyPort = value;
        }

        /// <summary>
        /// The result comes from the loaded node, which is fetched first if this is the first use.
        /// </summary>
        public override bool UpdateWith(Node nodeInfo)
        {
            return Node.UpdateWith(nodeInfo);
        }
    }
}

/*
 * Represents a local node by its Guid and fetches the real LocalNode from the node repository the
 * first time any overridden member is touched. After that, Name, activation data, Quota, ports,
 * Params, Settings and UpdateWith all read from or write to that one loaded instance. The name
 * given to the base constructor is never returned, because Name reads the loaded node.
 */
using System;
using System.Collections.Generic;
using Calvanex.Domain.Common.Nodes;

namespace Calvanex.Domain.Exam.NHibernate.Attempts.Wrappers
{
    public class LocalNodeWrapper : LocalNode
    {
        private LocalNode _node;
        private readonly INodesRepository _nodeRepository;

        /// <summary>
        /// Looks the node up by Id and caches it on success. A null lookup isn't cached, so each
        /// access queries again and throws NodeNotFoundException. A node of another type throws
        /// InvalidCastException at the cast.
        /// </summary>
        protected virtual LocalNode Node
        {
            get
            {
                if (_node == null)
                    _node = (LocalNode)_nodeRepository.GetById(Id);

                if (_node == null)
                    throw new NodeNotFoundException(Id);

                return _node;
            }
        }

        public LocalNodeWrapper(Guid nodeId, INodesRepository nodeRepository) : base(nodeId, "temporary name")
        {
            if (nodeRepository == null)
                throw new ArgumentNullException(nameof(nodeRepository));

            _nodeRepository = nodeRepository;
        }

        /// <summary>
        /// Name, Params and Settings have empty setters, so assigning them is ignored.
        /// </summary>
        public override string Name
        {
            get => Node.Name;
            protected set { }
        }

        public override string ActivationKey
        {
            get => Node.ActivationKey;
            set => Node.ActivationKey = value;
        }

        public override string DistributionLabel
        {
            get => Node.DistributionLabel;
            set => Node.DistributionLabel = value;
        }

        /// <summary>
        /// Even a write loads the node first, so setting Quota on an unknown Id throws
        /// NodeNotFoundException.
        /// </summary>
        public override int Quota
        {
            get => Node.Quota;
            set => Node.Quota = value;
        }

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
        /// Returns the loaded node's own result.
        /// </summary>
        public override bool UpdateWith(Node nodeInfo)
        {
            return Node.UpdateWith(nodeInfo);
        }
    }
}

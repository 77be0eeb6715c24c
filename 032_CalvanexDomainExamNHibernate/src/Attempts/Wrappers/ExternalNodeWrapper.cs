/*
 * Represents an external node by its Guid and loads the real node from the node repository on
 * first use of any overridden member. After that, all reads, writes and UpdateWith act on the
 * loaded instance. The base constructor receives the Guid and a fixed name string, but Name itself
 * always reads the loaded node.
 */
using System;
using System.Collections.Generic;
using Calvanex.Domain.Common.Nodes;

namespace Calvanex.Domain.Exam.NHibernate.Attempts.Wrappers
{
    public class ExternalNodeWrapper : ExternalNode
    {
        private ExternalNode _node;
        private readonly INodesRepository _nodeRepository;

        /// <summary>
        /// Fetches by Id on first use and caches the result. A null result isn't cached, so each
        /// access retries and throws NodeNotFoundException. A node of another type fails the cast
        /// with InvalidCastException.
        /// </summary>
        protected virtual ExternalNode Node
        {
            get
            {
                if (_node == null)
                    _node = (ExternalNode)_nodeRepository.GetById(Id);

                if (_node == null)
                    throw new NodeNotFoundException(Id);

                return _node;
            }
        }

        public ExternalNodeWrapper(Guid nodeId, INodesRepository nodeRepository) : base(nodeId, "temporary name")
        {
            if (nodeRepository == null)
                throw new ArgumentNullException(nameof(nodeRepository));
            _nodeRepository = nodeRepository;
        }

        /// <summary>
        /// Assigning Name, Params or Settings does nothing, because their setters are empty.
        /// </summary>
        public override string Name
        {
            get => Node.Name;
            protected set { }
        }

        public override Dictionary<string, string> Params
        {
            get => Node.Params;
            protected set { }
        }

        public override string Path
        {
            get => Node.Path;
            set => Node.Path = value;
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

        public override Dictionary<string, string> Settings
        {
            get => Node.Settings;
            protected set { }
        }

        /// <summary>
        /// Loads the node if needed, then returns that node's own result.
        /// </summary>
        public override bool UpdateWith(Node nodeInfo)
        {
            return Node.UpdateWith(nodeInfo);
        }
    }
}

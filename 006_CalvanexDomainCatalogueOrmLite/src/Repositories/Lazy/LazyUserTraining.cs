namespace Calvanex.Domain.Catalogue.OrmLite.Repositories.Lazy
{
    using System;
    using Entities;
    using global::Calvanex.Domain.Common;
    using global::Calvanex.Domain.Common.Nodes;

    /// <summary>
    /// User training whose creator node is fetched by id on first read and then kept. A failed lookup
    /// is cached by Lazy and rethrown on later reads.
    /// </summary>
    internal class LazyUserTraining : UserTraining
    {
        private IRepository<Node, Guid> _nodeRepository;
        private Guid _nodeId;
        private Lazy<Node> _creatorNode;

        public LazyUserTraining(IRepository<Node, Guid> nodeRepository, Guid nodeId)
        {
            if (nodeRepository == null)
                throw new ArgumentNullException("nodeRepository");

            _nodeRepository = nodeRepository;
            _nodeId = nodeId;
            _creatorNode = new Lazy<Node>(GetNode);
        }

        private Node GetNode()
        {
            return _nodeRepository.GetById(_nodeId);
        }

        public override Node CreatorNode
        {
            get
            {
                return _creatorNode.Value;
            }
        }
    }
}

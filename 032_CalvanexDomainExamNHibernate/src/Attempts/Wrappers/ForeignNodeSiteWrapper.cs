/*
 * Turns a stored ForeignNodeSiteSchema into a ForeignNodeSite whose Node is built lazily. On first
 * read, MapNode picks a node wrapper class from the schema's NodeType. That wrapper loads the real
 * node from the repository only when one of its members is used, so creating the site and reading
 * Node make no repository call. Assigning Node replaces the wrapper with the given node.
 */
using System;
using Calvanex.Domain.Common.Nodes;
using Calvanex.Domain.Common.Sites;
using Calvanex.Domain.Exam.NHibernate.Schema;

namespace Calvanex.Domain.Exam.NHibernate.Attempts.Wrappers
{
    public class ForeignNodeSiteWrapper : ForeignNodeSite
    {
        private readonly ForeignNodeSiteSchema _dto;
        private readonly INodesRepository _nodeRepository;
        private Guid _nodeId;
        private Node _node;

        public ForeignNodeSiteWrapper(ForeignNodeSiteSchema dto, INodesRepository nodeRepository)
        {
            if (dto == null)
                throw new ArgumentNullException(nameof(dto));
            if (nodeRepository == null)
                throw new ArgumentNullException(nameof(nodeRepository));

            _dto = dto;
            _nodeRepository = nodeRepository;
        }

        /// <summary>
        /// Default, External and Local each map to the matching wrapper over the stored NodeId. Any
        /// other NodeType throws NotSupportedException naming the type.
        /// </summary>
        protected virtual Node MapNode()
        {
            switch (_dto.NodeType)
            {
                case NodeType.Default:
                    return new DefaultNodeWrapper(_dto.NodeId, _nodeRepository);
                case NodeType.External:
                    return new ExternalNodeWrapper(_dto.NodeId, _nodeRepository);
                case NodeType.Local:
                    return new LocalNodeWrapper(_dto.NodeId, _nodeRepository);
                default:
                    throw new NotSupportedException("Node type is not supported: " + _dto.NodeType);
            }
        }

        /// <summary>
        /// Once built or assigned, the node is kept. The setter rejects null, so Node never goes
        /// back to the lazy path.
        /// </summary>
        public override Node Node
        {
            get
            {
                if (_node == null)
                    _node = MapNode();
                return _node;
            }
            set
            {
                if (value == null)
                    throw new ArgumentNullException(nameof(value));

                _node = value;
                _nodeId = value.Id;
            }
        }
    }
}

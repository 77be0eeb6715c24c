/*
 * Converts between node domain objects and the single Schema.Node row shape that holds every node
 * kind. The NodeType column selects which subclass Map builds and which kind-specific columns it
 * reads. Unmap does the reverse by testing the runtime type and setting NodeType to match. The
 * port columns, the activation key for activatable nodes, and the params and settings collections
 * are copied after the kind-specific part.
 */
namespace Calvanex.Domain.Catalogue.OrmLite.Nodes
{
    using System;
    using Calvanex.Domain.Catalogue.OrmLite.Schema.Dto;
    using Calvanex.Domain.Common.Nodes;

    public static class NodesMapper
    {
        public static Node Map(Schema.Node dto)
        {
            if (dto == null)
                throw new ArgumentNullException("dto");

            Node node;

            // Any NodeType outside these three cases throws NotSupportedException rather than
            // returning a partial node.
            switch (dto.NodeType)
            {
                case NodeType.Default:
                    // This branch builds the node with its parameterless constructor and passes
                    // only the activation fields; an absent activation number becomes 0.
                    node = new DefaultNode()
                    {
                        ActivationNumber = dto.DefaultNodeActivationNumber ?? 0,
                        LastActivation = dto.DefaultNodeLastActivation
                    };
                    break;
                case NodeType.External:
                    node = new ExternalNode(dto.Id, dto.Name)
                    {
                        Path = dto.ExternalNodePath
                    };
                    break;
                case NodeType.Local:
                    var localNode = new LocalNode(dto.Id, dto.Name);
                    ((Node)localNode).DistributionLabel = dto.LocalNodeDistributionLabel;
                    // A null quota column becomes 0.
                    localNode.Quota = dto.LocalNodeQuota ?? 0;
                    node = localNode;
                    break;
                default:
                    throw new NotSupportedException("Nodes of type + " + dto.NodeType + " are not supported");
            }

            var activatableNode = node as IActivatableNode;
            // Only node types implementing IActivatableNode receive the stored activation key.
            if (activatableNode != null)
                activatableNode.ActivationKey = dto.ActivatableNodeActivationKey;

            node.Port = dto.Port;
            node.ProxyPort = dto.ProxyPort;

            // Each stored pair is added to the node's own Params and Settings collections.
            foreach (var p in dto.Params)
                node.Params.Add(p.Key, p.Value);
            foreach (var p in dto.Settings)
                node.Settings.Add(p.Key, p.Value);

            return node;
        }

        public static Schema.Node Unmap(Node node)
        {
            var dto = new Schema.Node()
            {
                Id = node.Id,
                Name = node.Name,
                Port = node.Port,
                ProxyPort = node.ProxyPort
            };

            var defaultNode = node as DefaultNode;
            var localNode = node as LocalNode;
            var externalNode = node as ExternalNode;

            // The checks run local, then external, then default, and the first match decides
            // NodeType; any other node type throws before the params are copied.
            if (localNode != null)
            {
                dto.LocalNodeDistributionLabel = ((Node)localNode).DistributionLabel;
                dto.LocalNodeQuota = localNode.Quota;
                dto.NodeType = NodeType.Local;
            }
            else if (externalNode != null)
            {
                dto.ExternalNodePath = externalNode.Path;
                dto.NodeType = NodeType.External;
            }
            else if (defaultNode != null)
            {
                dto.DefaultNodeActivationNumber = defaultNode.ActivationNumber;
                dto.DefaultNodeLastActivation = defaultNode.LastActivation;
                dto.NodeType = NodeType.Default;
            }
            else
                throw new NotSupportedException("Nodes of type " + node.GetType().FullName + " aren't supported");

            var activatableNode = node as IActivatableNode;
            if (activatableNode != null)
                dto.ActivatableNodeActivationKey = activatableNode.ActivationKey;

            // Each key/value pair becomes a new NodeParamDto in the row's collections.
            foreach (var p in node.Params)
                dto.Params.Add(new NodeParamDto() { Key = p.Key, Value = p.Value });
            foreach (var p in node.Settings)
                dto.Settings.Add(new NodeParamDto() { Key = p.Key, Value = p.Value });

            return dto;
        }
    }
}

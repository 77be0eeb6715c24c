using System;
using Calvanex.Domain.Common.Nodes;
using Calvanex.LocalNodes.Contracts.LocalNodeController.DataContracts.Nodes;
// In one assembly with Calvanex.Core, a namespace Calvanex.Core.Calvanex would hide the root Calvanex
// namespace from every Calvanex.Core file, so the mapper stands in the catalogue namespace it names.

namespace Calvanex.Domain.Catalogue
{
	public static class NodeMapper
	{
		public static NodeInfoContract MapNodeInfo(Node nodeInfo)
		{
			// A null node maps to null rather than throwing.
			if (nodeInfo == null)
			{
				return null;
			}

			// The first matching type wins, so a subclass check must come before its base class
			// check.
			ExternalNode externalNodeInfo = nodeInfo as ExternalNode;
			if (externalNodeInfo != null)
			{
				return new ExternalNodeInfoContract(externalNodeInfo);
			}

			LocalNode localNodeInfo = nodeInfo as LocalNode;
			if (localNodeInfo != null)
			{
				return new LocalNodeInfoContract(localNodeInfo);
			}

			DefaultNode defaultPotentialNode = nodeInfo as DefaultNode;
			if (defaultPotentialNode != null)
			{
				return new DefaultNodeInfoContract(defaultPotentialNode);
			}

			throw new NotSupportedException("Nodes of type " + nodeInfo.GetType() + " not supported");
		}

	}
}

/*
 * Exception for a missing node, keeping its Guid in NodeId and in the message.
 */
using System;

namespace Calvanex.Domain.Common.Nodes
{
	public class NodeNotFoundException : Exception
	{
		public Guid NodeId { get; private set; }

		public NodeNotFoundException(Guid nodeId)
			: base("Node not found: " + nodeId)
		{
			NodeId = nodeId;
		}
	}
}

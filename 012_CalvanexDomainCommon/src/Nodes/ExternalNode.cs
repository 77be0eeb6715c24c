/*
 * A non-default node with a Path; its constructor refuses the default node's id or name, and
 * Node's Name setter refuses blank names.
 */
using System;

namespace Calvanex.Domain.Common.Nodes
{
	public class ExternalNode : Node
	{
		public ExternalNode(Guid id, string name)
		{
			if (IsDefaultNodeId(id))
			{
				throw new ArgumentException("Can't have default node's id");
			}

			if (IsDefaultNodeName(name))
			{
				throw new ArgumentException("Can't have default node's name");
			}

			Id = id;
			Name = name;
		}

		public virtual string Path { get; set; }

		/// <summary>
		/// Path is copied only from another ExternalNode and does not affect the returned flag.
		/// </summary>
		public override bool UpdateWith(Node nodeInfo)
		{
			var paramsChanged = base.UpdateWith(nodeInfo);

			if (nodeInfo is ExternalNode node)
			{
				Path = node.Path;
			}

			return paramsChanged;
		}
	}
}

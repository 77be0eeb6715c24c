/*
 * A non-default, activatable node with a Quota; construction refuses the default node's id, the
 * default node's name (compared ignoring case) and blank names.
 */
using System;

namespace Calvanex.Domain.Common.Nodes
{
	public class LocalNode : Node, IActivatableNode
	{
		public LocalNode(Guid id, string name)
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

		public virtual int Quota { get; set; }

		public override string DistributionLabel { get; set; }

		public virtual string ActivationKey { get; set; }

		public override bool UpdateWith(Node nodeInfo)
		{
			var paramsChanged = base.UpdateWith(nodeInfo);

			if (!(nodeInfo is LocalNode node))
			{
				return paramsChanged;
			}

			// Compared before Quota is overwritten below, so a different quota makes UpdateWith
			// report a change; a source that is not a LocalNode leaves ActivationKey,
			// DistributionLabel and Quota untouched.
			paramsChanged |= Quota != node.Quota;
			ActivationKey = node.ActivationKey;
			DistributionLabel = node.DistributionLabel;
			Quota = node.Quota;

			return paramsChanged;
		}
	}
}

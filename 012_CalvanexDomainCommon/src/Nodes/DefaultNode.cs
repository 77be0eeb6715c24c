/*
 * The node that stands for the default installation: its constructor takes Id and Name from
 * NodesSettings.Default, so Node.IsDefaultNodeId and IsDefaultNodeName hold for it, and it carries
 * activation data through IActivatableNode.
 */
using System;
using Calvanex.Domain.Common.Properties;

namespace Calvanex.Domain.Common.Nodes
{
    public class DefaultNode : Node, IActivatableNode
	{
		public DefaultNode()
		{
            Id = NodesSettings.Default.DefaultNodeId;
            Name = NodesSettings.Default.DefaultNodeName;
		}

		public virtual string ActivationKey { get; set; }

		public virtual int ActivationNumber { get; set; }

		public virtual DateTime? LastActivation { get; set; }

		public override string DistributionLabel { get; set; }

		/// <summary>
		/// Does not call the base method but repeats its steps, and also copies ActivationKey and
		/// DistributionLabel when the source is activatable; ActivationNumber and LastActivation
		/// are not copied. Both dictionary updates are stored in locals before the || so neither is
		/// skipped.
		/// </summary>
		public override bool UpdateWith(Node nodeInfo)
		{
			Port = nodeInfo.Port;
			ProxyPort = nodeInfo.ProxyPort;
			var activableNode = nodeInfo as IActivatableNode;

			if (activableNode != null)
			{
				ActivationKey = activableNode.ActivationKey;
				DistributionLabel = activableNode.DistributionLabel;
			}

			var updatedSettings = UpdateSettings(nodeInfo);
			var updatedParams = UpdateParams(nodeInfo);

			return updatedParams || updatedSettings;
		}
	}
}

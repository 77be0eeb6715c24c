/*
 * Converts a DefaultNode to a data contract and back, carrying ActivationKey on top of the base
 * fields. Converting back builds a bare DefaultNode, then CopyData fills the base fields before
 * ActivationKey.
 */
using System;
using System.Runtime.Serialization;
using Calvanex.Domain.Common.Nodes;

namespace Calvanex.LocalNodes.Contracts.LocalNodeController.DataContracts.Nodes
{
	[DataContract]
	public class DefaultNodeInfoContract : NodeInfoContract
	{
		public DefaultNodeInfoContract(DefaultNode defaultNodeInfo)
			: base(defaultNodeInfo)
		{
			this.ActivationKey = defaultNodeInfo.ActivationKey;
		}

		protected override Node CreateNodeInfo()
		{
			return new DefaultNode();
		}

		protected override void CopyData(Node dest)
		{
			base.CopyData(dest);
			DefaultNode defaultNodeInfo = (DefaultNode)dest;
			defaultNodeInfo.ActivationKey = this.ActivationKey;
		}

		public DefaultNode ToDefaultNodeInfo()
		{
			// The cast matches the DefaultNode that CreateNodeInfo builds.
			return (DefaultNode)this.ToNodeInfo();
		}

		[DataMember]
		public virtual String ActivationKey { get; set; }
	}

}

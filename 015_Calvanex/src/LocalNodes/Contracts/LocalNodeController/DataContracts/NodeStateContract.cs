/*
 * Serializable state record pairing a node's contract with IsActive and IsAlive flags; instances
 * built in code must be given a node.
 */
using System;
using System.Runtime.Serialization;
using Calvanex.LocalNodes.Contracts.LocalNodeController.DataContracts.Nodes;

namespace Calvanex.LocalNodes.Contracts.LocalNodeController.DataContracts
{
	[DataContract]
	public class NodeStateContract
	{
		public NodeStateContract(NodeInfoContract nodeInfo)
		{
			// DataContractSerializer skips constructors, so this check covers only instances built
			// in code.
			if (nodeInfo == null)
			{
				throw new ArgumentNullException(nameof(nodeInfo));
			}
			this.Node = nodeInfo;
		}

		[DataMember]
		public NodeInfoContract Node { get; protected set; }

		[DataMember]
		public Boolean IsActive { get; set; }

		[DataMember]
		public Boolean IsAlive { get; set; }
	}
}

/*
 * Converts an ExternalNode to a data contract and back, adding Path to the base fields.
 */
using System.Runtime.Serialization;
using Calvanex.Domain.Common.Nodes;

namespace Calvanex.LocalNodes.Contracts.LocalNodeController.DataContracts.Nodes
{
	[DataContract]
	public class ExternalNodeInfoContract : NodeInfoContract
	{
		/// <summary>
		/// The base constructor still creates empty Params and Settings, so CopyData can enumerate
		/// them.
		/// </summary>
		public ExternalNodeInfoContract()
		{
		}

		public ExternalNodeInfoContract(ExternalNode externalNodeInfo)
			: base(externalNodeInfo)
		{
			this.Path = externalNodeInfo.Path;
		}

		[DataMember(IsRequired = true)]
		public virtual string Path { get; set; }

		/// <summary>
		/// Id and Name go through the ExternalNode constructor because base CopyData does not copy
		/// them.
		/// </summary>
		protected override Node CreateNodeInfo()
		{
			return new ExternalNode(this.Id, this.Name);
		}

		protected override void CopyData(Node dest)
		{
			base.CopyData(dest);
			ExternalNode externalResource = (ExternalNode)dest;
			externalResource.Path = this.Path;
		}

		public ExternalNode ToExternalNodeInfo()
		{
			return (ExternalNode)this.ToNodeInfo();
		}
	}
}

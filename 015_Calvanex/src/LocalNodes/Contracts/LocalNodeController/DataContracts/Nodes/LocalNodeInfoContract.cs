/*
 * Converts a LocalNode to a data contract and back, adding Quota, DistributionLabel and
 * ActivationKey to the base fields, and gives contracts value equality by Name and Id.
 */
using System;
using System.Runtime.Serialization;
using Calvanex.Domain.Common.Nodes;

namespace Calvanex.LocalNodes.Contracts.LocalNodeController.DataContracts.Nodes
{
	[DataContract]
	public class LocalNodeInfoContract : NodeInfoContract
	{
		public LocalNodeInfoContract()
		{
		}

		public LocalNodeInfoContract(LocalNode localNodeInfo)
			: base(localNodeInfo)
		{
			this.Quota = localNodeInfo.Quota;
			this.DistributionLabel = localNodeInfo.DistributionLabel;
			this.ActivationKey = localNodeInfo.ActivationKey;
		}

		[DataMember]
		public Int32 Quota { get; set; }

		[DataMember]
		public String DistributionLabel { get; set; }

		[DataMember]
		public String ActivationKey { get; set; }


		protected override Node CreateNodeInfo()
		{
			return new LocalNode(this.Id, this.Name);
		}

		protected override void CopyData(Node dest)
		{
			base.CopyData(dest);
			LocalNode localNodeInfo = (LocalNode)dest;
			localNodeInfo.ActivationKey = this.ActivationKey;
			localNodeInfo.DistributionLabel = this.DistributionLabel;
			localNodeInfo.Quota = this.Quota;
		}

		public LocalNode ToLocalNodeInfo()
		{
			return (LocalNode)this.ToNodeInfo();
		}

		/// <summary>
		/// Two contracts are equal when their Names match ignoring case and their Ids match. Quota,
		/// DistributionLabel, ActivationKey, ports and dictionaries are ignored. For example, Name
		/// "Edge" and Name "EDGE" with the same Id compare equal.
		/// </summary>
		public override Boolean Equals(Object obj)
		{
			LocalNodeInfoContract other = obj as LocalNodeInfoContract;

			if (other == null)
			{
				return false;
			}

			if (String.Equals(this.Name, other.Name, StringComparison.OrdinalIgnoreCase))
			{
				return this.Id.Equals(other.Id);
			}

			return false;
		}

		public override Int32 GetHashCode()
		{
			// Hashes Name with the same case-insensitive comparer that Equals uses, so "Edge" and
			// "EDGE" hash alike. A null Name hashes as empty.
			return StringComparer.OrdinalIgnoreCase.GetHashCode(this.Name ?? String.Empty) ^ this.Id.GetHashCode();
		}
	}
}

/*
 * Base data contract holding the fields shared by the node kinds, built from a domain Node and
 * turned back into one. ToNodeInfo has the subclass create the right Node in CreateNodeInfo, then
 * runs CopyData. Each CopyData override calls this base first, so the shared fields are filled
 * before the kind-specific ones.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using Calvanex.Domain.Common.Nodes;

namespace Calvanex.LocalNodes.Contracts.LocalNodeController.DataContracts.Nodes
{
	[DataContract]
	[KnownType(typeof(DefaultNodeInfoContract))]
	[KnownType(typeof(LocalNodeInfoContract))]
	[KnownType(typeof(ExternalNodeInfoContract))]
	public abstract class NodeInfoContract
	{
		protected abstract Node CreateNodeInfo();

		public NodeInfoContract()
		{
			this.Params = new Dictionary<String, String>();
			this.Settings = new Dictionary<String, String>();
		}

		public NodeInfoContract(Node nodeInfo)
		{
			this.Id = nodeInfo.Id;
			this.Name = nodeInfo.Name;
			this.Port = nodeInfo.Port;
			this.ProxyPort = nodeInfo.ProxyPort;
			// Fresh dictionaries are built, so later changes to the contract do not alter the
			// source node's collections.
			this.Params = new Dictionary<String, String>(nodeInfo.Params);
			this.Settings = new Dictionary<String, String>(nodeInfo.Settings);
		}

		[DataMember]
		public Guid Id { get; set; }

		[DataMember]
		public virtual String Name { get; set; }

		[DataMember]
		public virtual Int32 Port { get; set; }

		[DataMember]
		public virtual Int32? ProxyPort { get; set; }

		[DataMember]
		public virtual Dictionary<String, String> Params { get; protected set; }

		[DataMember]
		public Dictionary<String, String> Settings { get; protected set; }

		protected virtual void CopyData(Node dest)
		{
			dest.Port = this.Port;
			dest.ProxyPort = this.ProxyPort;

			// Entries are added rather than overwritten, so dest is expected not to hold these
			// keys already.
			foreach (var param in this.Params)
			{
				dest.Params.Add(param.Key, param.Value);
			}

			foreach (var setting in this.Settings)
			{
				dest.Settings.Add(setting.Key, setting.Value);
			}
		}

		public virtual Node ToNodeInfo()
		{
			Node node = this.CreateNodeInfo();
			this.CopyData(node);
			return node;
		}
	}
}

using System;
using System.Collections.Generic;
using Calvanex.Domain.Catalogue.OrmLite.Schema.Dto;
using Calvanex.Domain.Common.Nodes;
using ServiceStack.DataAnnotations;

namespace Calvanex.Domain.Catalogue.OrmLite.Schema
{
	/// <summary>
	/// A node row (missing from the checkout; columns from NodesMapper, OrmLiteNodeRepository and the
	/// DTOs mapped to "Nodes"): one table for all node kinds, NodeType telling which columns apply.
	/// A deleted node is kept with IsDeleted set. Params and Settings are stored as text.
	/// </summary>
	[Alias("Nodes")]
	public class Node
	{
		public Node()
		{
			Params = new List<NodeParamDto>();
			Settings = new List<NodeParamDto>();
		}

		[PrimaryKey]
		public Guid Id { get; set; }

		[Index]
		public string Name { get; set; }

		public NodeType NodeType { get; set; }

		public bool IsDeleted { get; set; }

		public int Port { get; set; }

		public int? ProxyPort { get; set; }

		public IList<NodeParamDto> Params { get; set; }

		public IList<NodeParamDto> Settings { get; set; }

		public int? LocalNodeQuota { get; set; }

		public string LocalNodeDistributionLabel { get; set; }

		public string ActivatableNodeActivationKey { get; set; }

		public int? DefaultNodeActivationNumber { get; set; }

		public DateTime? DefaultNodeLastActivation { get; set; }

		public string ExternalNodePath { get; set; }
	}
}

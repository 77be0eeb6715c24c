/*
 * OrmLite link row between a user and a node.
 */
using System;
using ServiceStack.DataAnnotations;
using ServiceStack.OrmLite;

namespace Calvanex.Domain.Catalogue.OrmLite.Schema
{
    [Alias("UsersOnNodes")]
	public class UserOnNode
	{
		/// <summary>
		/// Computed key: user 5 on node G gives "5/G", so each pair can appear only once.
		/// </summary>
		[PrimaryKey]
		public string Id
		{
			get { return UserId + "/" + NodeId; }
		}

		[ForeignKey(typeof(User))]
		public int UserId { get; set; }

		[ForeignKey(typeof(Node))]
		public Guid NodeId { get; set; }
	}
}

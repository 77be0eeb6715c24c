/*
 * OrmLite row mapping an LDAP group DN to a role name and an access level, optionally tied to one
 * node when NodeId is set.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using ServiceStack.DataAnnotations;
using ServiceStack.OrmLite;
using RequiredAttribute = System.ComponentModel.DataAnnotations.RequiredAttribute;

namespace Calvanex.Domain.Catalogue.OrmLite.Schema
{
	[Alias("LdapPermissionRules")]
	public class LdapPermissionRule
	{
		[PrimaryKey]
		[AutoIncrement]
		public int Id { get; set; }

		[Required]
		public string RoleName { get; set; }

		[Required]
		public string LdapGroupDN { get; set; }

		[ForeignKey(typeof(Node))]
		public Guid? NodeId { get; set; }

		/// <summary>
		/// OrmLite creates no child table for this; it stores the sequence serialized into a single
		/// text column.
		/// </summary>
		public IEnumerable<string> ExcludedPermissions { get; set; }

		[ForeignKey(typeof(AccessLevel))]
		public int AccessLevelId { get; set; }

		public string Description { get; set; }
	}
}

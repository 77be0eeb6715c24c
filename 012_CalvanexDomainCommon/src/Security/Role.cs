/*
 * Abstract role whose subclasses supply Title and Permissions; roles are equal when their Ids
 * match ignoring case, which lets UserBase's HashSet of roles keep one per Id.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Calvanex.Domain.Common.Security
{
	public abstract class Role
	{
		public string Id { get; set; }
		public abstract string Title { get; }
		public abstract ICollection<string> Permissions { get; }

		/// <summary>
		/// True if any argument is granted, ignoring case; with no arguments it returns false,
		/// unlike UserBase.HasPermission.
		/// </summary>
		public virtual bool HasPermission(params string[] permissions) =>
			permissions.Any(p => Permissions.Contains(p, StringComparer.OrdinalIgnoreCase));

		/// <summary>
		/// Per-role exclusions that UserBase.GetPermissions subtracts, compared case-sensitively
		/// there.
		/// </summary>
		public ICollection<string> ExcludedPermissions { get; } = new HashSet<string>();

		public static ICollection<string> GlobalExcludedPermissions { get; } = new System.Collections.ObjectModel.Collection<string>();

		public virtual void AddPermissionsOfRole(Role role)
		{
			foreach (var permission in role.Permissions)
			{
				Permissions.Add(permission);
			}
		}

		public virtual bool CanBeAddedWithPermissions(params string[] permissions) => true;

		public override bool Equals(object obj)
		{
			var right = obj as Role;
			if (right == null)
			{
				return false;
			}

			return string.Equals(Id, right.Id, StringComparison.OrdinalIgnoreCase);
		}

		/// <summary>
		/// A null Id hashes like an empty one, keeping hashes consistent with Equals.
		/// </summary>
		public override int GetHashCode() => StringComparer.OrdinalIgnoreCase.GetHashCode(Id ?? string.Empty);
	}
}

/*
 * A user account whose effective permissions are its roles' permissions minus role and user
 * exclusions. HasPermission and IsInRole return false for blocked users, except that an empty
 * permission request is always granted. Passwords are kept only as a Base64 SHA-256 hash of their
 * UTF-8 bytes, set by ChangePassword and checked by PasswordEquals recomputing the hash.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Security.Cryptography;
using System.Text;

namespace Calvanex.Domain.Common.Security
{
	public class UserBase
	{
		private ICollection<Role> _roles;

		public UserBase() => ExcludedPermissions = new System.Collections.ObjectModel.Collection<string>();

		public virtual int Id { get; set; }

		public virtual string Login { get; set; }

		public ICollection<string> ExcludedPermissions { get; set; }

		public virtual bool IsBlocked { get; set; }

		public virtual string PasswordHash { get; protected set; }

		public virtual ICollection<Role> Roles
		{
			// Created lazily; the HashSet relies on Role.Equals, so two roles with the same Id are
			// kept once.
			get => _roles ?? (_roles = new HashSet<Role>());

			protected set => _roles = value ?? throw new ArgumentNullException(nameof(value));
		}

		/// <summary>
		/// Returns set of distinct permissions from user's roles.
		/// </summary>
		public virtual IEnumerable<string> GetPermissions()
		{
			// Role permissions and role exclusions compare case-sensitively, user exclusions
			// ignore case: roles giving "Read" and "read" keep both until a user exclusion of
			// "READ" removes both.
			var permissions = Roles.SelectMany(r => r.Permissions).Distinct();
			var globalExcludePermissions = Roles.SelectMany(r => r.ExcludedPermissions).Distinct().ToList();
			if (globalExcludePermissions.Any())
			{
				permissions = permissions.Except(globalExcludePermissions);
			}
			// Exclude permissions
			if (ExcludedPermissions != null && ExcludedPermissions.Any())
			{
				permissions = permissions.Except(ExcludedPermissions, StringComparer.OrdinalIgnoreCase);
			}
			return permissions;
		}

		protected virtual string GetPasswordHash(string password)
		{
			var passwordBytes = Encoding.UTF8.GetBytes(password);
			var hashBytes = SHA256.Create().ComputeHash(passwordBytes);
			return Convert.ToBase64String(hashBytes);
		}

		public virtual void ChangePassword(string newPassword) => PasswordHash = GetPasswordHash(newPassword);

		/// <summary>
		/// Before any ChangePassword, PasswordHash is null, so this is false for every password.
		/// </summary>
		public virtual bool PasswordEquals(string password) => PasswordHash == GetPasswordHash(password);

		public virtual bool HasPermission(params string[] permissions)
		{
			// Checked before IsBlocked, so an empty request succeeds even for a blocked user; two
			// or more permissions need only one match.
			if (permissions.Length == 0)
			{
				return true;
			}

			if (IsBlocked)
			{
				return false;
			}

			var userPermissions = GetPermissions();
			if (permissions.Length == 1)
			{
				return userPermissions.Contains(permissions[0], StringComparer.OrdinalIgnoreCase);
			}
			else
			{
				return userPermissions.Intersect(permissions, StringComparer.OrdinalIgnoreCase).Any();
			}
		}

		public virtual bool IsInRole(string role)
		{
			if (IsBlocked)
			{
				return false;
			}

			return Roles.Any(r => string.Equals(r.Id, role, StringComparison.OrdinalIgnoreCase));
		}

		public override string ToString() => $"{{Id: {Id}, Login: {Login}}}";
	}
}

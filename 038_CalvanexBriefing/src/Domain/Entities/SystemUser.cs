/*
 * Holds a user account with role, contact fields and subdivisions; new users start with login
 * allowed and no subdivisions. The password is write-only: assigning it stores only the hash from
 * GetPasswordHash. Because that method is public and static, a candidate password can be hashed
 * the same way and compared with PasswordHash.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Security.Cryptography;
using System.Text;
using Calvanex.Core;
using Calvanex.Core.ComponentModel;
using Calvanex.Domain.LearningCenter.NotPersisted;
using Calvanex.I18N;
using JALNOTIX.Core.Data;

namespace Calvanex.Briefing.Domain.Entities
{
	public class SystemUser : Entity<int>, IEntityWithSubdivisions
	{
		public SystemUser()
		{
			IsLoginAllowed = true;
			Subdivisions = new List<Subdivision>();
		}

		public virtual string Login { get; set; }

		/// <summary>
		/// Reading throws NotSupportedException, and the setter keeps no plain text.
		/// </summary>
		public virtual string Password
		{
			get { throw new NotSupportedException(); }
			set
			{
				PasswordHash = GetPasswordHash(value);
			}
		}

		public virtual string PasswordHash { get; protected set; }

		[Obsolete]
		public virtual string PlainPassword { get; set; }

		public virtual SystemUserRole Role { get; set; }

		/// <summary>
		/// FullName, Company and Email are limited to 160, 100 and 50 characters, with localized
		/// messages.
		/// </summary>
		[StringLength(160, ErrorMessageResourceType = typeof(PlatformShared), ErrorMessageResourceName = "StringLengthInvalid")]
		[LocalizedDisplayName(DisplayNameResourceType = typeof(Calvanex.I18N.Domain.SystemUser), DisplayNameResourceName = "FullName")]
		public virtual string FullName { get; set; }

		[StringLength(100, ErrorMessageResourceType = typeof(PlatformShared), ErrorMessageResourceName = "StringLengthInvalid")]
		[LocalizedDisplayName(DisplayNameResourceType = typeof(Calvanex.I18N.Domain.SystemUser), DisplayNameResourceName = "Company")]
		public virtual string Company { get; set; }

		[StringLength(50, ErrorMessageResourceType = typeof(PlatformShared), ErrorMessageResourceName = "StringLengthInvalid")]
		[LocalizedDisplayName(DisplayNameResourceType = typeof(Calvanex.I18N.Domain.SystemUser), DisplayNameResourceName = "Email")]
		public virtual string Email { get; set; }

		public virtual DateTime DateChanged { get; set; }

		public virtual bool IsLoginAllowed { get; set; }

		public virtual bool IsGlobal { get; set; }

		public virtual ICollection<Subdivision> Subdivisions
		{
			get;
			set;
		}

		/// <summary>
		/// Computes SHA-256 over the password's bytes in Encoding.Default and writes the 32 bytes
		/// as lowercase hex without dashes, giving 64 characters. The same text yields the same
		/// hash only under the same default encoding.
		/// </summary>
		public static string GetPasswordHash(string password)
		{
			using (var sha256 = new SHA256Managed())
			{
				return BitConverter.ToString(sha256.ComputeHash(Encoding.Default.GetBytes(password))).Replace("-", "").ToLower();
			}
		}
	}
}

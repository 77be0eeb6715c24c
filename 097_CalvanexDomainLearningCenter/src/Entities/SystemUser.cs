/*
 * Models an administrative user of the system: login, password, role, contact data and the access
 * groups it belongs to. The constructor allows login by default, and SetGroups replaces the whole
 * group set in one call.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using Calvanex.Core.ComponentModel;
using Calvanex.Domain.LearningCenter.NotPersisted;
using JALNOTIX.Core.Data;

namespace Calvanex.Domain.LearningCenter.Entities
{
	public class SystemUser : Entity<Int32>
	{
		#region Ctor
		public SystemUser()
		{
			// New users may log in until IsLoginAllowed is cleared.
			this.IsLoginAllowed = true;
			// A HashSet, so the same group object appears at most once.
			this.Groups = new HashSet<SystemGroup>();
		}
		#endregion

		/// <summary>
		/// Required, at most 50 characters.
		/// </summary>
		[Required(ErrorMessageResourceType = typeof(I18N.PlatformShared), ErrorMessageResourceName = "RequiredInvalid")]
        [StringLength(50, ErrorMessageResourceType = typeof(I18N.PlatformShared), ErrorMessageResourceName = "StringLengthInvalid")]
		[LocalizedDisplayName(DisplayNameResourceType = typeof(I18N.Domain.SystemUser), DisplayNameResourceName = "Login")]
		public virtual String Login { get; set; }

        [Required(ErrorMessageResourceType = typeof(I18N.PlatformShared), ErrorMessageResourceName = "RequiredInvalid")]
        [LocalizedDisplayName(DisplayNameResourceType = typeof(I18N.Domain.SystemUser), DisplayNameResourceName = "Password")]
		public virtual String Password { get; set; }

		public virtual SystemUserRole Role { get; set; }

        [StringLength(160, ErrorMessageResourceType = typeof(I18N.PlatformShared), ErrorMessageResourceName = "StringLengthInvalid")]
        [LocalizedDisplayName(DisplayNameResourceType = typeof(I18N.Domain.SystemUser), DisplayNameResourceName = "FullName")]
		public virtual String FullName { get; set; }

        [StringLength(100, ErrorMessageResourceType = typeof(I18N.PlatformShared), ErrorMessageResourceName = "StringLengthInvalid")]
        [LocalizedDisplayName(DisplayNameResourceType = typeof(I18N.Domain.SystemUser), DisplayNameResourceName = "Company")]
		public virtual String Company { get; set; }

        [StringLength(50, ErrorMessageResourceType = typeof(I18N.PlatformShared), ErrorMessageResourceName = "StringLengthInvalid")]
        [LocalizedDisplayName(DisplayNameResourceType = typeof(I18N.Domain.SystemUser), DisplayNameResourceName = "Email")]
		public virtual String Email { get; set; }

		public virtual DateTime DateChanged { get; set; }

		public virtual Boolean IsLoginAllowed { get; set; }

		/// <summary>
		/// The setter is protected; outside code changes membership through SetGroups or the
		/// collection's own methods.
		/// </summary>
		public virtual ICollection<SystemGroup> Groups { get; protected set; }

		/// <summary>
		/// The set is cleared first and then refilled, so it ends up holding exactly the given
		/// groups with duplicates merged; groups must be non-null.
		/// </summary>
		public virtual void SetGroups(IEnumerable<SystemGroup> groups) {
			Groups.Clear();
			foreach (var group in groups) Groups.Add(group);
		}
	}
}

using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using Calvanex.Core.ComponentModel;
using JALNOTIX.Core.Data;
using JALNOTIX.Core.Data.Entities;

namespace Calvanex.Domain.LearningCenter.Entities
{
	public class Appointment : Entity<Int32>, INamedEntity, IPermanent {
		public Appointment() {
			this.IsActive = true;
			this.IsPrivate = false;
			this.Employees = new List<Employee>();
		}
		public virtual IList<Employee> Employees { get; protected set; }

		/// <summary>
		/// The profiles assigned to everyone in it.
		/// </summary>
		public virtual ICollection<Profile> Profiles { get; set; } = new List<Profile>();

		public virtual void AddProfile(Profile profile)
		{
			Profiles.Add(profile);
		}

		public virtual Boolean IsPrivate { get; set; }

		/// <summary>
		/// The group a private appointment belongs to (null for a shared one).
		/// </summary>
		public virtual Group Group { get; set; }

		[LocalizedDisplayName(DisplayNameResourceType = typeof(I18N.Domain.Appointment), DisplayNameResourceName = "Name")]
		[Required(ErrorMessageResourceType = typeof(I18N.PlatformShared), ErrorMessageResourceName = "RequiredInvalid")]
		[StringLength(300, ErrorMessageResourceType = typeof(I18N.PlatformShared), ErrorMessageResourceName = "StringLengthInvalid")]
		public virtual String Name { get; set; }

		/// <summary>
		/// The appointment's description, as the Appointment/Edit form edits it.
		/// </summary>
		public virtual String Description { get; set; }


		#region IPermanent Members

		public virtual Boolean IsActive { get; set; }

		#endregion

		public override string ToString() {
			return Name;
		}

		/// <summary>
		/// Two appointments are the same when they have the same name in the same group (the
		/// directory's appointments carry no id).
		/// </summary>
		public static readonly IEqualityComparer<Appointment> EqualityComparer = new NameAndGroupComparer();

		private class NameAndGroupComparer : IEqualityComparer<Appointment>
		{
			public bool Equals(Appointment x, Appointment y)
			{
				if (ReferenceEquals(x, y)) return true;
				if (x == null || y == null) return false;
				return x.Name == y.Name && (x.Group == null ? y.Group == null : y.Group != null && x.Group.Id == y.Group.Id);
			}

			public int GetHashCode(Appointment obj)
			{
				return (obj.Name ?? string.Empty).GetHashCode();
			}
		}

	}
}

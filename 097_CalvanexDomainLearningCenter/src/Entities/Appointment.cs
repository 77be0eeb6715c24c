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


		#region IPermanent Members

		public virtual Boolean IsActive { get; set; }

		#endregion

		public override string ToString() {
			return Name;
		}

	}
}

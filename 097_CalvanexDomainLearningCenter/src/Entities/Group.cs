/*
 * Models a group of employees with login prefix, exam window, exam settings and a parent group.
 * SetProfile moves the group and its members to a new profile and keeps the profile's Groups and
 * Employees lists in step. Employee.SetGroup keeps this group's Employees list in step from the
 * employee side.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using Calvanex.Core.ComponentModel;
using Calvanex.Domain.LearningCenter.NotPersisted;
using JALNOTIX.Core.Data;
using JALNOTIX.Core.Data.Entities;

namespace Calvanex.Domain.LearningCenter.Entities
{
	public class Group : Entity<int>, INamedEntity, IPermanent {
		#region Ctor

		public Group()
		{
			IsActive = true;
			Employees = new List<Employee>();
		}

		/// <summary>
		/// Backs EmployeesCount, which has no setter.
		/// </summary>
		private Int32 _employeesCount;

		#endregion

		#region Fields

		[LocalizedDisplayName(DisplayNameResourceType = typeof(I18N.Domain.Group), DisplayNameResourceName = "Name")]
		[Required(ErrorMessageResourceType = typeof(I18N.PlatformShared), ErrorMessageResourceName = "RequiredInvalid")]
		[StringLength(300, ErrorMessageResourceType = typeof(I18N.PlatformShared), ErrorMessageResourceName = "StringLengthInvalid")]
		public virtual String Name { get; set; }

		/// <summary>
		/// Employee.SetGroup builds logins as "Prefix-N" from this value, so a change here affects
		/// logins created later.
		/// </summary>
		[LocalizedDisplayName(DisplayNameResourceType = typeof(I18N.Domain.Group), DisplayNameResourceName = "Prefix")]
		[Required(ErrorMessageResourceType = typeof(I18N.PlatformShared), ErrorMessageResourceName = "RequiredInvalid")]
		[StringLength(30, ErrorMessageResourceType = typeof(I18N.PlatformShared), ErrorMessageResourceName = "StringLengthInvalid")]
		public virtual String Prefix { get; set; }

		[LocalizedDisplayName(DisplayNameResourceType = typeof(I18N.Domain.Group), DisplayNameResourceName = "Description")]
		[Required(ErrorMessageResourceType = typeof(I18N.PlatformShared), ErrorMessageResourceName = "RequiredInvalid")]
		[DataType(DataType.MultilineText)]
		public virtual String Description { get; set; }

		#endregion

		#region Relationships

		[LocalizedDisplayName(DisplayNameResourceType = typeof(I18N.Domain.Group), DisplayNameResourceName = "Profile")]
		public virtual Profile Profile { get; protected set; }

		[LocalizedDisplayName(DisplayNameResourceType = typeof(I18N.Domain.Group), DisplayNameResourceName = "LoginType")]
		public virtual LoginType LoginType { get; set; }

		[LocalizedDisplayName(DisplayNameResourceType = typeof(I18N.Domain.Group), DisplayNameResourceName = "ExamBeginDate")]
		[Required(ErrorMessageResourceType = typeof(I18N.PlatformShared), ErrorMessageResourceName = "RequiredInvalid")]
		public virtual DateTime ExamBeginDate { get; set; }

        [LocalizedDisplayName(DisplayNameResourceType = typeof(I18N.Domain.Group), DisplayNameResourceName = "ExamEndDate")]
		[Required(ErrorMessageResourceType = typeof(I18N.PlatformShared), ErrorMessageResourceName = "RequiredInvalid")]
		public virtual DateTime ExamEndDate { get; set; }

		public virtual ExamSettings ExamSettings { get; set; }

		/// <summary>
		/// How many days the group's exam lasts.
		/// </summary>
		public virtual Int32 DurationOfExam { get; set; }

		/// <summary>
		/// Kept in step by Employee.SetGroup; its count is used there to number new logins.
		/// </summary>
		public virtual IList<Employee> Employees { get; protected set; }

		/// <summary>
		/// The profiles assigned to everyone in it.
		/// </summary>
		public virtual ICollection<Profile> Profiles { get; set; } = new List<Profile>();

		public virtual void AddProfile(Profile profile)
		{
			Profiles.Add(profile);
		}

		public virtual int EmployeesCount 
		{
			get { return _employeesCount; }
		}
		#endregion

		#region Methods

		/// <summary>
		/// The profile must be non-null. When the group already has a profile with a different id,
		/// every member not yet on the new profile is taken off its old profile's Employees list
		/// and added to the new one. With the same id, members are left as they are.
		/// </summary>
		public virtual void SetProfile(Profile profile)
		{
			if (Profile != null && Profile.Id != profile.Id)
				foreach (var employee in Employees) {
					if (employee.Profile.Id == profile.Id)
						continue;
					employee.Profile.Employees.Remove(employee);
					employee.Profile = profile;
					profile.Employees.Add(employee);
				}
			// The group detaches from its old profile's Groups only when the id changes; the
			// Contains check below keeps the new profile's Groups list free of duplicates.
			if (Profile != null && Profile.Id != profile.Id)
				Profile.Groups.Remove(this);
			this.Profile = profile;
			if (!profile.Groups.Contains(this))
				profile.Groups.Add(this);
		}

		#endregion

		#region IPermanent Members

		public virtual Boolean IsActive { get; set; }

		#endregion

		public virtual Group ParentGroup { get; set; }

		public virtual Boolean AllowExam { get; set; }

		public virtual Boolean AllowExamPreparation { get; set; }

		public virtual Boolean IsEmployeeVerificationRequired { get; set; }

		public virtual Boolean RequireConsentProcessingPersonalData { get; set; }

		public virtual Boolean RequireConfirmationPersonalData { get; set; }

		public virtual String ResponsibleEmail { get; set; }

		/// <summary>
		/// The group's sorting order, as the Group/EditGroup form edits it.
		/// </summary>
		public virtual Int32 SortingOrder { get; set; }

		public override string ToString() {
			return Name;
		}
	}
}

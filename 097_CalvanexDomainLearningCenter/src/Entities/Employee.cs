/*
 * Models a person who is trained and examined: login data, name parts, a profile, company,
 * appointment, group and the attempts made on courses. Several methods keep both sides of a
 * relation in step. SetGroup moves the employee between groups' Employees lists and may rebuild
 * the login from the group's prefix. AddAttempt records a new attempt on both the course and the
 * employee. Static helpers turn imported text into name parts and a birthday. ToString,
 * FetchFullName and the comparer all read the name as surname, name, given name.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using Calvanex.Core.ComponentModel;
using Calvanex.Courses.Exam;
using Calvanex.Domain.LearningCenter.NotPersisted;
using JALNOTIX.Core;
using JALNOTIX.Core.Data;
using JALNOTIX.Core.Data.Entities;

namespace Calvanex.Domain.LearningCenter.Entities
{
	public class Employee : Entity<Guid>, IPermanent, IComparable<Employee>, Interfaces.ISnils, Interfaces.IName
	{
		#region Ctor

		public Employee()
		{
			// A new employee starts active with an empty attempt list and DateCreated set to local
			// now; DateCreated has a protected setter, so only code inside the class changes it
			// later.
			IsActive = true;
			Attempts = new List<Attempt>();
			this.DateCreated = DateTime.Now;
		}

		#endregion

		#region ID Generation

		/// <summary>
		/// SetGroup overwrites this with a "Prefix-N" login when the employee moves between groups.
		/// </summary>
		[LocalizedDisplayName(DisplayNameResourceType = typeof(I18N.Domain.Employee), DisplayNameResourceName = "Login")]
		public virtual String Login { get; set; }

		[LocalizedDisplayName(DisplayNameResourceType = typeof(I18N.Domain.Employee), DisplayNameResourceName = "Password")]
		public virtual String Password { get; set; }

		[LocalizedDisplayName(DisplayNameResourceType = typeof(I18N.Domain.Employee), DisplayNameResourceName = "Number")]
		public virtual String Number { get; set; }

		#endregion

		#region Profile Fields

		[LocalizedDisplayName(DisplayNameResourceType = typeof(I18N.Domain.Employee), DisplayNameResourceName = "FirstName")]
		[Required(ErrorMessageResourceType = typeof(I18N.PlatformShared), ErrorMessageResourceName = "RequiredInvalid")]
		[StringLength(50, ErrorMessageResourceType = typeof(I18N.PlatformShared), ErrorMessageResourceName = "StringLengthInvalid")]
		public virtual String Name { get; set; }

		[LocalizedDisplayName(DisplayNameResourceType = typeof(I18N.Domain.Employee), DisplayNameResourceName = "LastName")]
		[Required(ErrorMessageResourceType = typeof(I18N.PlatformShared), ErrorMessageResourceName = "RequiredInvalid")]
		[StringLength(50, ErrorMessageResourceType = typeof(I18N.PlatformShared), ErrorMessageResourceName = "StringLengthInvalid")]
		public virtual String Surname { get; set; }

		[LocalizedDisplayName(DisplayNameResourceType = typeof(I18N.Domain.Employee), DisplayNameResourceName = "GivenName")]
		[StringLength(50, ErrorMessageResourceType = typeof(I18N.PlatformShared), ErrorMessageResourceName = "StringLengthInvalid")]
		public virtual String GivenName { get; set; }

		[LocalizedDisplayName(DisplayNameResourceType = typeof(I18N.Domain.Employee), DisplayNameResourceName = "Email")]
		[StringLength(50, ErrorMessageResourceType = typeof(I18N.PlatformShared), ErrorMessageResourceName = "StringLengthInvalid")]
		public virtual String Email { get; set; }

		#endregion

		#region Relationships

		[LocalizedDisplayName(DisplayNameResourceType = typeof(I18N.Domain.Employee), DisplayNameResourceName = "Profile")]
		public virtual Profile Profile { get; set; }

		[LocalizedDisplayName(DisplayNameResourceType = typeof(I18N.Domain.Employee), DisplayNameResourceName = "Company")]
		public virtual Company Company { get; set; }

		[LocalizedDisplayName(DisplayNameResourceType = typeof(I18N.Domain.Employee), DisplayNameResourceName = "Appointment")]
		public virtual Appointment Appointment { get; set; }

		[LocalizedDisplayName(DisplayNameResourceType = typeof(I18N.Domain.Employee), DisplayNameResourceName = "KnowledgeControlReason")]
		public virtual KnowledgeControlReason KnowledgeControlReason { get; set; }

		[LocalizedDisplayName(DisplayNameResourceType = typeof(I18N.Domain.Employee), DisplayNameResourceName = "Group")]
		public virtual Group Group { get; set; }

		/// <summary>
		/// Filled by AddAttempt; the protected setter keeps the list object itself fixed.
		/// </summary>
		public virtual IList<Attempt> Attempts { get; protected set; }

		#region Learning-center employee data
		public virtual Placement Placement { get; set; }
		public virtual String Snils { get; set; }
		public virtual DateTime? Birthday { get; set; }
		public virtual String UILocale { get; set; }
		public virtual Boolean IsAnonymous { get; set; }
		public virtual String Citizenship { get; set; }
		public virtual String IdentificationNumber { get; set; }
		public virtual String AdditionalProperty_0 { get; set; }
		public virtual String AdditionalProperty_1 { get; set; }
		public virtual String AdditionalProperty_2 { get; set; }
		public virtual String AdditionalProperty_3 { get; set; }
		public virtual String AdditionalProperty_4 { get; set; }
		public virtual Int32? LdapSchemeId { get; set; }
		public virtual Boolean IsAbsent { get; set; }
		/// <summary>
		/// Why the employee is absent, as the Employee/Edit form edits it.
		/// </summary>
		public virtual String AbsentReason { get; set; }
		public virtual Boolean BlockExam { get; set; }
		public virtual Boolean BlockExamPreparation { get; set; }
		public virtual Boolean IsVerified { get; set; }
		public virtual Boolean PersonalDataConfirmed { get; set; }
		public virtual Boolean ProcessingPersonalDataConsented { get; set; }
		public virtual Boolean AutoKnowledgeControlReason { get; set; }
		public virtual Boolean DoNotInheritIndirectProfiles { get; set; }
		/// <summary>
		/// Unlike Profiles, Appointments and Companies, this collection has no initializer, so it
		/// is null until something assigns it.
		/// </summary>
		public virtual ICollection<StudyFlow> StudyFlows { get; set; }

		/// <summary>
		/// The profiles assigned to the employee directly (beside those of the group and the
		/// appointments).
		/// </summary>
		public virtual ICollection<Profile> Profiles { get; set; } = new List<Profile>();

		/// <summary>
		/// The employee's appointments (positions).
		/// </summary>
		public virtual ICollection<Appointment> Appointments { get; set; } = new List<Appointment>();

		/// <summary>
		/// The companies the employee belongs to.
		/// </summary>
		public virtual ICollection<Company> Companies { get; set; } = new List<Company>();

		/// <summary>
		/// When the employee's profiles (directly, by group, appointment or company) last changed
		/// (the EmployeeProfileCache view reads it).
		/// </summary>
		public virtual DateTime ChangeInProfileEntitiesDate { get; set; }

		public virtual Boolean IsNotificationsDisabled { get; set; }

		/// <summary>
		/// Splits a full name "Surname Name Middle name" at white space: the first word is the
		/// surname, the second the name, the rest the middle name (null where missing).
		/// </summary>
		public static (string surname, string name, string middleName) SplitEmployeeFio(string fullName)
		{
			// Splits at spaces and tabs only and drops empty entries, so runs of blanks collapse.
			// For example, "  Smith  John Paul Lee" gives ("Smith", "John", "Paul Lee"). A null or
			// blank input gives three nulls, and a single word gives (word, null, null).
			var parts = (fullName ?? string.Empty).Split(new[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
			return (parts.Length > 0 ? parts[0] : null,
				parts.Length > 1 ? parts[1] : null,
				parts.Length > 2 ? string.Join(" ", parts.Skip(2)) : null);
		}

		public virtual void AddAppointment(Appointment appointment)
		{
			Appointments.Add(appointment);
		}

		public virtual void AddProfile(Profile profile)
		{
			Profiles.Add(profile);
		}

		/// <summary>
		/// The full name in the form ToString gives: "Surname Name GivenName".
		/// </summary>
		public static string FetchFullName(string surname, string name, string givenName)
		{
			// string.Join writes a null entry as empty text, so ("Smith", "John", null) gives
			// "Smith John " with a trailing space.
			return string.Join(" ", new[] { surname, name, givenName });
		}

		/// <summary>
		/// A birthday as a directory or a file writes it (e.g. "31.12.1980", "1980-12-31", LDAP's
		/// "19801231000000Z"); null when the text is no date.
		/// </summary>
		public static DateTime? MapBirthday(string value)
		{
			var text = (value ?? string.Empty).Trim();
			DateTime result;
			// The five exact formats are tried first, in the invariant culture, and then a general
			// invariant parse is tried. "19801231000000Z" matches the third format; the quoted 'Z'
			// is a literal, so no time zone conversion takes place. Blank or null text fails both
			// parses and gives null.
			if (DateTime.TryParseExact(text, new[] { "dd.MM.yyyy", "yyyy-MM-dd", "yyyyMMddHHmmss'Z'", "yyyyMMddHHmmss.f'Z'", "yyyyMMdd" },
				System.Globalization.CultureInfo.InvariantCulture, System.Globalization.DateTimeStyles.None, out result)
				|| DateTime.TryParse(text, System.Globalization.CultureInfo.InvariantCulture, System.Globalization.DateTimeStyles.None, out result))
			{
				// Only the date part is kept, so "19801231153000Z" also gives 1980-12-31 00:00.
				return result.Date;
			}
			return null;
		}

		/// <summary>
		/// The names of the employee's appointments, comma separated ("" when none is named).
		/// </summary>
		public virtual string AppointmentsToString()
		{
			// Null appointments and blank names are skipped and the rest are trimmed, so
			// ["Engineer ", null, " "] gives "Engineer".
			return string.Join(", ", Appointments
				.Where(a => a != null && !string.IsNullOrWhiteSpace(a.Name))
				.Select(a => a.Name.Trim()));
		}
		#endregion

		public virtual DateTime DateCreated { get; protected set; }

		#endregion

		#region Methods

		/// <summary>
		/// The login is kept only when it is non-empty, starts with the current group's non-empty
		/// prefix, and the new group has the same prefix; in any other case it is rebuilt. The new
		/// group must be non-null.
		/// </summary>
		public virtual void SetGroup(Group group)
		{
            // Перегенерация логина, если он не построен по префиксу текущей группы или префикс группы меняется
            if (!(!String.IsNullOrEmpty(Login) && Group != null && !string.IsNullOrEmpty(Group.Prefix) && Login.StartsWith(Group.Prefix)) 
                || Group.Prefix != group.Prefix)
            {
                // The count is read before this employee joins the list below. A group with prefix
                // "ENG" and 4 employees gives the login "ENG-5".
                this.Login = string.Join("-", new object[] { group.Prefix, group.Employees.Count + 1 });
            }

			// The employee leaves the old group's list before switching, so this method never
			// leaves it listed in both groups.
			if (this.Group != null && this.Group != group)
				this.Group.Employees.Remove(this);
			this.Group = group;
			// The check stops a duplicate entry when the employee is already in the new group's
			// list.
			if (!group.Employees.Contains(this))
				group.Employees.Add(this);
		}

		public override string ToString()
		{
			// Gives the same text as FetchFullName, including the trailing space when GivenName is
			// null.
			return string.Join(" ", new[] { Surname, Name, GivenName });
		}

		public virtual string ToString(bool withCompany)
		{
			// With a company this gives, for example, "Smith John Paul (Acme)"; the company part
			// comes from Company.ToString, which returns its Name.
			if (!withCompany || Company == null)
				return this.ToString();
			return string.Format("{0} ({1})", this, Company);
		}

		#endregion

		#region IPermanent Members

		public virtual bool IsActive { get; set; }

		#endregion

		#region Attempts

		public virtual Attempt AddAttempt(Course material, AttemptType type) {
			// StartTime is local now; Finished and Passed keep their default false until something
			// sets them.
			var attempt = new Attempt {
				Employee = this,
				Material = material,
				AttemptType = type,
				StartTime = DateTime.Now
			};
			// The attempt goes into both the course's list and the employee's list, so both sides
			// see it before anything is saved; material must be non-null.
			material.Attempts.Add(attempt);
			Attempts.Add(attempt);
			return attempt;
		}

		#endregion

		#region IComparable<Employee> Members

		/// <summary>
		/// This is an explicit interface implementation, so it is reached only through
		/// IComparable&lt;Employee&gt;, as sorting does. It compares surname, then name, then given
		/// name, with culture-aware string.Compare, where null sorts before any text; other must be
		/// non-null.
		/// </summary>
		int IComparable<Employee>.CompareTo(Employee other) {
			int c = string.Compare(this.Surname, other.Surname);
			if (c != 0) return c;
			c = string.Compare(this.Name, other.Name);
			if (c != 0) return c;
			return string.Compare(this.GivenName, other.GivenName);
		}

		#endregion

		/// <summary>
		/// A new Employee with this one's Id and fields; its references and collections
		/// (appointments, companies, placement, group, profiles, study flows) are this one's own
		/// objects, so changing them on the copy (setting another) leaves this employee as it is.
		/// </summary>
		public virtual Employee CopyWithUntouchedAppointmentsAndCompaniesAndPlacements()
		{
			// The constructor first sets DateCreated to now and gives the copy its own new empty
			// Attempts list; the initializer then replaces DateCreated with this one's value.
			// Attempts is not copied, so the copy carries no attempts.
			return new Employee
			{
				Id = Id, Login = Login, Password = Password, Number = Number, Name = Name, Surname = Surname, GivenName = GivenName,
				Email = Email, Profile = Profile, Company = Company, Appointment = Appointment, KnowledgeControlReason = KnowledgeControlReason,
				Group = Group, Placement = Placement, Snils = Snils, Birthday = Birthday, UILocale = UILocale, IsAnonymous = IsAnonymous,
				Citizenship = Citizenship, IdentificationNumber = IdentificationNumber, AdditionalProperty_0 = AdditionalProperty_0,
				AdditionalProperty_1 = AdditionalProperty_1, AdditionalProperty_2 = AdditionalProperty_2, AdditionalProperty_3 = AdditionalProperty_3,
				AdditionalProperty_4 = AdditionalProperty_4, LdapSchemeId = LdapSchemeId, IsAbsent = IsAbsent, BlockExam = BlockExam,
				BlockExamPreparation = BlockExamPreparation, IsVerified = IsVerified, PersonalDataConfirmed = PersonalDataConfirmed,
				ProcessingPersonalDataConsented = ProcessingPersonalDataConsented, AutoKnowledgeControlReason = AutoKnowledgeControlReason,
				DoNotInheritIndirectProfiles = DoNotInheritIndirectProfiles, StudyFlows = StudyFlows, Profiles = Profiles,
				Appointments = Appointments, Companies = Companies, ChangeInProfileEntitiesDate = ChangeInProfileEntitiesDate,
				IsNotificationsDisabled = IsNotificationsDisabled, DateCreated = DateCreated, IsActive = IsActive
			};
		}
	}
}

/*
 * Models a training profile: exam rules, interface settings, linked courses, groups and employees,
 * and settings specific to the learning center. Courses are added as ProfileCourse rows that point
 * back at the profile. Tags lives in one string joined by ProfileTagsSeparator, and the tag
 * methods split it, edit the list and join it again. Exam areas are stored as a JSON list in
 * ExamArea and read back through ExamAreas.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.ComponentModel.DataAnnotations;
using Calvanex.Courses;
using Calvanex.Core.ComponentModel;
using Calvanex.Domain.LearningCenter.NotPersisted;
using JALNOTIX.Core.Data;
using JALNOTIX.Core.Data.Entities;

namespace Calvanex.Domain.LearningCenter.Entities
{
	public class Profile : Entity<int>, ILockable, IPermanent, INamedEntity, Interfaces.IProfile {
		#region Ctor
		/// <summary>
		/// A new profile is active and unlocked with empty relation lists; Courses is a HashSet
		/// while the other lists are Lists.
		/// </summary>
		public Profile() {
			this.IsActive = true;
			this.IsLocked = false;
			this.Groups = new List<Group>();
			this.Employees = new List<Employee>();
			this.Courses = new HashSet<ProfileCourse>();
			this.TestTemplates = new List<TestTemplate>();
		}
		#endregion

		#region Permission fields
		[LocalizedDisplayName(DisplayNameResourceType = typeof(I18N.Domain.Profile), DisplayNameResourceName = "AccessGroup")]
		public virtual SystemGroup AccessGroup { get; set; }
		#endregion

		#region Exam settings
		[LocalizedDisplayName(DisplayNameResourceType = typeof(I18N.Domain.Profile), DisplayNameResourceName = "Name")]
        [Required(ErrorMessageResourceType = typeof(I18N.PlatformShared), ErrorMessageResourceName = "RequiredInvalid")]
		[StringLength(70, ErrorMessageResourceType = typeof(I18N.PlatformShared), ErrorMessageResourceName = "StringLengthInvalid")]
		public virtual String Name { get; set; }

  [LocalizedDisplayName(DisplayNameResourceType = typeof(I18N.Domain.Profile), DisplayNameResourceName = "ExamTimeRestriction")]
  public virtual ExamTimeLimit ExamTimeRestriction { get; set; }

  /// <summary>
  /// The value is nullable and RangeAttribute treats null as valid, so only a set value must lie
  /// between 1 and 240.
  /// </summary>
  [LocalizedDisplayName(DisplayNameResourceType = typeof(I18N.Domain.Profile), DisplayNameResourceName = "ExamTimeLimit")]
        [Range(1, 240, ErrorMessageResourceType = typeof(I18N.Domain.Profile), ErrorMessageResourceName = "ExamTimeLimitInvalid")]
		public virtual Int32? ExamTimeLimit { get; set; }

        [LocalizedDisplayName(DisplayNameResourceType = typeof(I18N.Domain.Profile), DisplayNameResourceName = "AllowNavigateQuestions")]
		public virtual Boolean AllowNavigateQuestions { get; set; }

        [LocalizedDisplayName(DisplayNameResourceType = typeof(I18N.Domain.Profile), DisplayNameResourceName = "RandomAnswersOrder")]
		public virtual Boolean RandomAnswersOrder { get; set; }
		#endregion

		#region Intarface settings

		[LocalizedDisplayName(DisplayNameResourceType = typeof(I18N.Domain.Profile), DisplayNameResourceName = "UILocale")]
		public virtual String UILocale { get; set; }

		[LocalizedDisplayName(DisplayNameResourceType = typeof(I18N.Domain.Profile), DisplayNameResourceName = "AllowExamPreparation")]
		public virtual Boolean AllowExamPreparation { get; set; }

		[LocalizedDisplayName(DisplayNameResourceType = typeof(I18N.Domain.Profile), DisplayNameResourceName = "AllowExam")]
		public virtual Boolean AllowExam { get; set; }

		public virtual Boolean PreparationExamTestsAccess { get; set; }
		#endregion

		#region Relationships
		public virtual IList<Group> Groups { get; protected set; }
		public virtual IList<Employee> Employees { get; protected set; }
		public virtual Boolean IsSelected { get; set; }
		/// <summary>
		/// This has a public setter, unlike Groups, Employees and TestTemplates.
		/// </summary>
		public virtual ICollection<ProfileCourse> Courses { get; set; }
		public virtual IList<TestTemplate> TestTemplates { get; protected set; }
		#endregion

		#region Methods
		public override String ToString()
		{
			return this.Name;
		}

		public virtual void AddMaterial(Course material)
		{
			// The course is linked through its MaterialId, not through the entity.
			AddCourse(material.MaterialId);
		}

		/// <summary>
		/// The profile holds the material (by its UniqueId) through a new ProfileCourse row.
		/// </summary>
		public virtual void AddCourse(Guid materialId)
		{
			// Each call creates a new ProfileCourse object that refers back to this profile.
			this.Courses.Add(new ProfileCourse { MaterialId = materialId, Profile = this });
		}
		#endregion

		#region Learning-center profile settings
		public virtual String AlternativeName { get; set; }
		public virtual Int32 Periodicity { get; set; }
		public virtual Int32 ExamEarlyAccessInDays { get; set; }
		/// <summary>
		/// The exam areas as a JSON list (see SerializeExamAreas / DeserializeExamAreas).
		/// </summary>
		public virtual String ExamArea { get; set; }
		public virtual Boolean AutoFillAreas { get; set; }
		public virtual Boolean IsGlobal { get; set; }
		public virtual Boolean IsPreliminaryExamRequired { get; set; }
		public virtual Boolean IsSaveToProtocol { get; set; }
		public virtual Boolean PrepareIsAlwaysAvailable { get; set; }
		public virtual Boolean FinishProfilesAfterProctoringResultReceived { get; set; }
		/// <summary>
		/// Joins the tags in Tags (and in the tag filters of the UI and the reports).
		/// </summary>
		public const String ProfileTagsSeparator = "#**#";
		/// <summary>
		/// The tags are joined by ProfileTagsSeparator, for example "safety#**#electrical".
		/// </summary>
		public virtual String Tags { get; set; }
		public virtual Boolean AllowSync { get; set; }
		public virtual Guid? FinalTestId { get; set; }
		public virtual DateTime ChangeInCoursesDate { get; set; }
		public virtual DateTime AdditionalEventsLastModified { get; set; }
		public virtual DateTime CourseLastReswitched { get; set; }
		public virtual ICollection<AdditionalEvent> AdditionalEvents { get; set; }

		/// <summary>
		/// How many failed passes are allowed; 0 means no limit.
		/// </summary>
		public virtual Int32 LimitFailedPasses { get; set; }

		public virtual ExamSettings ExamSettings { get; set; }

		public virtual Boolean IsActivationCodeRequired { get; set; }

		public virtual Boolean AutoPrerareAditionalEventsCreation { get; set; }

		public virtual Boolean AllowCloseWithUnsatisfactoryResults { get; set; }

		/// <summary>
		/// Days after which a closed result may be reopened; 0 when not set.
		/// </summary>
		public virtual Int32 DaysToReopen { get; set; }

		/// <summary>
		/// The exam areas read from ExamArea.
		/// </summary>
		public virtual IEnumerable<String> ExamAreas
		{
			// The JSON is parsed again on every read and gives a new list, so changing the result
			// does not change ExamArea; use SerializeExamAreas to write it.
			get { return DeserializeExamAreas(ExamArea); }
		}

		/// <summary>
		/// Removes the tag from Tags (tags joined by ProfileTagsSeparator); true when it was there.
		/// </summary>
		public virtual Boolean RemoveTagIfCointains(String tag)
		{
			// List.Remove drops only the first match. With "a#**#b#**#a", removing "a" leaves
			// "b#**#a" and returns true.
			var tags = SplitTags();
			if (!tags.Remove(tag))
				return false;
			Tags = String.Join(ProfileTagsSeparator, tags);
			return true;
		}

		/// <summary>
		/// Renames the tag in Tags; true when it was there.
		/// </summary>
		public virtual Boolean RenameTagIfCointains(String oldTag, String newTag)
		{
			var tags = SplitTags();
			var index = tags.IndexOf(oldTag);
			if (index < 0)
				return false;
			tags[index] = newTag;
			// Distinct merges the renamed tag with an existing one of the same name: renaming "a"
			// to "b" in "a#**#b" leaves "b".
			Tags = String.Join(ProfileTagsSeparator, tags.Distinct());
			return true;
		}

		private List<String> SplitTags()
		{
			// A null or empty Tags gives an empty list; empty pieces are dropped, so "#**##**#a"
			// splits to ["a"].
			return String.IsNullOrEmpty(Tags)
				? new List<String>()
				: Tags.Split(new[] { ProfileTagsSeparator }, StringSplitOptions.RemoveEmptyEntries).ToList();
		}

		public static String SerializeExamAreas(IEnumerable<String> examAreas)
		{
			// Writes the areas as a JSON array through ServiceStack.Text, for example ["A","B"].
			return ServiceStack.Text.JsonSerializer.SerializeToString(examAreas);
		}

		public static IEnumerable<String> DeserializeExamAreas(String examArea)
		{
			// Blank text gives an empty list, and so does JSON that parses to null, so callers
			// never get null from here.
			return String.IsNullOrWhiteSpace(examArea)
				? new List<String>()
				: ServiceStack.Text.JsonSerializer.DeserializeFromString<List<String>>(examArea) ?? new List<String>();
		}
		#endregion

		public virtual Boolean IsLocked {
			get;
			set;
		}

		public virtual Boolean IsActive {
			get;
			set;
		}

		public virtual int LearningDurationInHours { get; set; }

		public virtual String ResponsibleEmail { get; set; }

		public virtual Boolean ExcludeFromEmailNotifications { get; set; }
	}
}

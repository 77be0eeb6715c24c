/*
 * Describes a worker record: personal fields checked by data-annotation attributes using the regex
 * constants declared here, plus collections of profiles, profession references, logins and
 * briefing, instruction and advert results. Collection setters are protected, so outside code
 * extends them through the Add methods. The profession helpers choose a display name per
 * profession, preferring a non-blank AlternativeName, and ToString builds the full name from its
 * parts.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using Calvanex.Core.ComponentModel;
using Calvanex.I18N;
using JALNOTIX.Core.Data;
using JALNOTIX.Core.Data.Entities;

namespace Calvanex.Briefing.Domain.Entities
{
	public class Worker : Entity<int>, IPermanent
	{
		/// <summary>
		/// A new worker gets a fresh Guid, today's date with no time part, active status and empty
		/// collections, so the Add methods never meet a null collection.
		/// </summary>
		public Worker()
		{
			Guid = System.Guid.NewGuid();
			CreateDate = DateTime.Today;
			IsActive = true;
			Professions = new List<ProfessionReference>();
			Profiles = new HashSet<Profile>();
			Logins = new List<LoginResult>();
			BriefingResults = new List<BriefingTestResult>();
			InstructionResults = new List<InstructionResult>();
			AdvertResults = new List<AdvertResult>();
		}

		/// <summary>
		/// RegularExpressionAttribute needs the whole value to match and lets null or empty values
		/// pass. NameRegex accepts Cyrillic letters (Ё/ё included) with spaces, or Latin letters
		/// with spaces, but never both scripts together. SurnameRegex also allows hyphens.
		/// </summary>
		public const string NameRegex = @"^([\u0401\u0451\u0410-\u044F\ ]{1,})|([\u0041-\u005a\u0061-\u007a\ ]{1,})$";
		public const string SurnameRegex = @"^([\u0401\u0451\u0410-\u044F\ -]{1,})|([\u0041-\u005a\u0061-\u007a\ -]{1,})$";
		/// <summary>
		/// An empty value passes through the last alternative. Otherwise the lookahead limits the
		/// value to 2–50 characters of one script plus spaces, so "Ann" passes and "A" fails.
		/// </summary>
		public const string GivenNameRegex = @"^((?=.{2,50}$)(([\u0401\u0451\u0410-\u044F\ ]{1,})|([\u0041-\u005a\u0061-\u007a\ ]{1,}))$)|(^.{0})$";
		public const string BirthYearRegex = @"\d{4}";
		/// <summary>
		/// Any text passes except text containing curly braces.
		/// </summary>
		public const string NumberRegex = @"[^{}]*";
		public const string EmailRegex = @"^(\w+((\.\-?|\-)\w+)*(\.\-?|\-)?@(([^<>()[\]\.,;:\s@\""]+\.)+[^<>()[\]\.,;:\s@\""]{2,}))$";

		public virtual Guid Guid { get; set; }

		public virtual DateTime CreateDate { get; set; }

		[LocalizedDisplayName(DisplayNameResourceType = typeof(Calvanex.I18N.Briefing.UI), DisplayNameResourceName = "FirstName")]
		[Required(ErrorMessageResourceType = typeof(PlatformShared), ErrorMessageResourceName = "RequiredInvalid")]
		[StringLength(50, MinimumLength = 2, ErrorMessageResourceType = typeof(I18N.Briefing.UI), ErrorMessageResourceName = "StringLengthIncorrect")]
		[RegularExpression(NameRegex, ErrorMessageResourceType = typeof(I18N.Briefing.UI), ErrorMessageResourceName = "WorkerNameIncorrect")]
		public virtual string Name { get; set; }

		[LocalizedDisplayName(DisplayNameResourceType = typeof(Calvanex.I18N.Briefing.UI), DisplayNameResourceName = "SecondName")]
		[Required(ErrorMessageResourceType = typeof(PlatformShared), ErrorMessageResourceName = "RequiredInvalid")]
		[StringLength(50, MinimumLength = 2, ErrorMessageResourceType = typeof(I18N.Briefing.UI), ErrorMessageResourceName = "StringLengthIncorrect")]
		[RegularExpression(SurnameRegex, ErrorMessageResourceType = typeof(I18N.Briefing.UI), ErrorMessageResourceName = "WorkerSurnameIncorrect")]
		public virtual string SecondName { get; set; }

		[LocalizedDisplayName(DisplayNameResourceType = typeof(I18N.Briefing.UI), DisplayNameResourceName = "ThirdName")]
		[RegularExpression(GivenNameRegex, ErrorMessageResourceType = typeof(I18N.Briefing.UI), ErrorMessageResourceName = "WorkerGivenNameIncorrect")]
		public virtual string ThirdName { get; set; }

		[LocalizedDisplayName(DisplayNameResourceType = typeof(Calvanex.I18N.Briefing.UI), DisplayNameResourceName = "BirthYear")]
		[Required(ErrorMessageResourceType = typeof(PlatformShared), ErrorMessageResourceName = "RequiredInvalid")]
		[AnyTypeRegEx(BirthYearRegex, ErrorMessageResourceType = typeof(I18N.Briefing.UI), ErrorMessageResourceName = "BirthYearInvalid")]
		[DynamicRange(1920d, typeof(DateTime), "Today.Year", ErrorMessageResourceType = typeof(I18N.Briefing.UI), ErrorMessageResourceName = "BirthYearInvalid")]
		public virtual int BirthYear { get; set; }

		[LocalizedDisplayName(DisplayNameResourceType = typeof(Calvanex.I18N.Briefing.UI), DisplayNameResourceName = "BirthDate")]
		public virtual DateTime? BirthDate { get; set; }

		[LocalizedDisplayName(DisplayNameResourceType = typeof(Calvanex.I18N.Briefing.UI), DisplayNameResourceName = "Number")]
		[RegularExpression(NumberRegex, ErrorMessageResourceType = typeof(I18N.Briefing.UI), ErrorMessageResourceName = "NoSquiggleBrackets")]
		public virtual string Number { get; set; }
		
		[StringLength(50, ErrorMessageResourceType = typeof(PlatformShared), ErrorMessageResourceName = "StringLengthInvalid")]
		[LocalizedDisplayName(DisplayNameResourceType = typeof(Calvanex.I18N.Briefing.UI), DisplayNameResourceName = "Email")]
		[RegularExpression(EmailRegex, ErrorMessageResourceType = typeof(I18N.Briefing.UI), ErrorMessageResourceName = "EmailIncorrect")]
		public virtual string Email { get; set; }

		public virtual ICollection<Profile> Profiles { get; protected set; }

		public virtual IList<ProfessionReference> Professions { get; protected set; }

		public virtual IList<LoginResult> Logins { get; protected set; }

		public virtual IList<BriefingTestResult> BriefingResults { get; protected set; }

		public virtual IList<InstructionResult> InstructionResults { get; protected set; }

		public virtual IList<AdvertResult> AdvertResults { get; protected set; }

		public virtual Subdivision Subdivision { get; set; }

		public virtual WorkShift WorkShift { get; set; }

		public virtual void AddProfile(Profile profile)
		{
			Profiles.Add(profile);
		}

		public virtual void AddProfiles(ICollection<Profile> profilesToAdd)
		{
			foreach (var profile in profilesToAdd)
			{
				Profiles.Add(profile);
			}
		}

		/// <summary>
		/// When there are no references yet, the passed list itself becomes the collection, so
		/// later changes to that list show on the worker. Otherwise items are appended one by one,
		/// duplicates included.
		/// </summary>
		public virtual void AddProfessionReferences(IList<ProfessionReference> professionReferencesToAdd)
		{
			if (Professions.Any())
			{
				foreach (var professionReference in professionReferencesToAdd)
				{
					Professions.Add(professionReference);
				}
			}
			else
			{
				Professions = professionReferencesToAdd;
			}
		}

		/// <summary>
		/// Returns the name of the first primary reference that has a Profession, using
		/// AlternativeName unless it is blank, or null when there is none.
		/// </summary>
		public virtual string GetPrimaryProfessionAsString()
		{
			return Professions.Where(e => e.Profession != null && e.IsPrimary)
				.Select(p => !string.IsNullOrWhiteSpace(p.Profession.AlternativeName) ? p.Profession.AlternativeName : p.Profession.Name)
				.FirstOrDefault();
		}

		/// <summary>
		/// Applies the same naming rule to every reference that has a Profession, drops blank names
		/// and joins the rest with a bare comma.
		/// </summary>
		public virtual string GetAllProfessionsAsString()
		{
			var professionAsStrings = Professions.Where(p => p.Profession != null)
				.Select(p => !string.IsNullOrWhiteSpace(p.Profession.AlternativeName) ? p.Profession.AlternativeName : p.Profession.Name)
				.Where(p => !string.IsNullOrWhiteSpace(p));
			
			return string.Join(",", professionAsStrings);
		}

		/// <summary>
		/// A null part still gets its separator, and Trim removes it only at the ends. For example,
		/// "Smith", "John" and a null ThirdName give "Smith John".
		/// </summary>
		public override string ToString()
		{
			return string.Join(" ", SecondName, Name, ThirdName).Trim();
		}

		public virtual bool IsActive { get; set; }
		public virtual bool IsTemporarilyAbsent { get; set; }
	}
}

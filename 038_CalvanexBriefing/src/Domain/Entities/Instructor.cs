/*
 * Holds an instructor with a validated full name, position and subdivisions. It also exposes a
 * comparer that treats instructors as equal by Id. New instances start active with an empty
 * subdivision collection.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel.DataAnnotations;
using Calvanex.Core.ComponentModel;
using Calvanex.I18N.Briefing;
using JALNOTIX.Core.Data;
using JALNOTIX.Core.Data.Entities;

namespace Calvanex.Briefing.Domain.Entities
{
	public class Instructor : Entity<int>, IEntityWithSubdivisions, IPermanent
	{
		/// <summary>
		/// RegularExpressionAttribute requires the match to span the whole value. The name must
		/// therefore be 2 to 50 characters, entirely Cyrillic letters (including Ё and ё) or
		/// entirely Latin letters, with spaces and hyphens allowed. Mixed scripts fail.
		/// </summary>
		private const string FullNameRegex = "^([\\u0401\\u0451\\u0410-\\u044F\\ -]{2,50})|([\\u0041-\\u005a\\u0061-\\u007a\\ -]{2,50})$";

		public Instructor()
		{
			IsActive = true;
			Subdivisions = new Collection<Subdivision>();
		}

		[LocalizedDisplayName(DisplayNameResourceName = "InstructorFullName", DisplayNameResourceType = typeof(Calvanex.I18N.Briefing.UI))]
		[Required(ErrorMessageResourceName = "RequiredInvalid", ErrorMessageResourceType = typeof(I18N.PlatformShared))]
		[RegularExpression(FullNameRegex, ErrorMessageResourceType = typeof(Calvanex.I18N.Briefing.UI), ErrorMessageResourceName = "WorkerSurnameIncorrect")]
		public virtual string FullName { get; set; }

		[LocalizedDisplayName(DisplayNameResourceName = "InstructorPosition", DisplayNameResourceType = typeof(Calvanex.I18N.Briefing.UI))]
		[Required(ErrorMessageResourceName = "RequiredInvalid", ErrorMessageResourceType = typeof(I18N.PlatformShared))]
		public virtual string Position { get; set; }

		public virtual bool IsCurrent { get; set; }

		[LocalizedDisplayName(DisplayNameResourceName = "InstructorSubdivisions", DisplayNameResourceType = typeof(Calvanex.I18N.Briefing.UI))]
		[Required(ErrorMessageResourceName = "RequiredInvalid", ErrorMessageResourceType = typeof(I18N.PlatformShared))]
		public virtual ICollection<Subdivision> Subdivisions { get; set; }

		public override string ToString()
		{
			// A null FullName or Position becomes an empty part, for example ", Teacher".
			return string.Join(", ", FullName, Position);
		}

		public virtual bool IsActive { get; set; }

		/// <summary> Comparer for instructor id. </summary>
		public static IEqualityComparer<Instructor> IdComparer { get; } = new IdEqualityComparer();

		private sealed class IdEqualityComparer : IEqualityComparer<Instructor>
		{
			#region IEqualityComparer<Instructor> Members

			/// <summary>
			/// Two nulls are equal, and one null is unequal. Objects of different runtime types are
			/// unequal even when their Ids match.
			/// </summary>
			public bool Equals(Instructor x, Instructor y)
			{
				if (ReferenceEquals(x, y)) { return true; }
				if (ReferenceEquals(x, null)) { return false; }
				if (ReferenceEquals(y, null)) { return false; }
				if (x.GetType() != y.GetType()) { return false; }
				return x.Id == y.Id;
			}

			public int GetHashCode(Instructor obj)
			{
				// The Id itself is the hash. A null argument throws.
				return obj.Id;
			}

			#endregion
		}
	}
}

using System;
using System.Collections.Generic;
using JALNOTIX.Core.Data;

namespace Calvanex.Briefing.Domain.Entities
{
	/// <summary>
	/// Interning data.
	/// </summary>
	public class Internship : Entity<int>, IWorkerContainingEntity
	{
		#region Constructors
		
		/// <summary>
		/// Constructor.
		/// </summary>
		public Internship()
		{
			Professions = new List<Profession>();
			ResponsibleInstructors = new List<Instructor>();
		}
		
		#endregion
		
		#region Properties

        public virtual BriefingTestResult BriefingTestResult { get; set; }

		/// <summary>
		/// Start date.
		/// </summary>
		public virtual DateTime StartDate { get; set; }

		/// <summary>
		/// End date.
		/// </summary>
		public virtual DateTime EndDate { get; set; }

		/// <summary>
		/// Planned date of exam.
		/// </summary>
		public virtual DateTime ExamPlannedDate { get; set; }

		/// <summary>
		/// Number of shifts.
		/// </summary>
		public virtual int ShiftCount { get; set; }

		/// <summary>
		/// Worker. Intend to be provided internship for member.
		/// </summary>
		public virtual Worker Worker { get; set; }

		/// <summary>
		/// Profession(s).
		/// </summary>
		public virtual ICollection<Profession> Professions { get; set; }
		
		/// <summary>
		/// Mentor.
		/// </summary>
		public virtual Worker Mentor { get; set; }
		
		/// <summary>
		/// Responsible instructors.
		/// </summary>
		public virtual ICollection<Instructor> ResponsibleInstructors { get; set; }
		
		/// <summary>
		/// Is entity active.
		/// </summary>
		public virtual bool IsActive { get; set; }
		

		#endregion
	}
}

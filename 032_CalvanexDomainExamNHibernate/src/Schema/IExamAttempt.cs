/*
 * Describes an exam attempt. It holds identity, deletion, finish and pass flags, start and finish
 * times, task and mistake counts, protocol and registry numbers, exam areas, a reason, an attempt
 * type, and references to an employee, a test and a group.
 */
using System;
using Calvanex.Domain.Exam.Entities;

namespace Calvanex.Domain.Exam.NHibernate.Schema
{
	public interface IExamAttempt
	{
		Guid Id { get; set; }
		bool IsDeleted { get; set; }
		bool IsFinished { get; set; }
		DateTime StartTime { get; set; }
		/// <summary>
		/// FinishTime and MistakesCount are nullable, unlike StartTime and TasksCount.
		/// </summary>
		DateTime? FinishTime { get; set; }
		int? MistakesCount { get; set; }
		int TasksCount { get; set; }
		Guid ConcreteEmployeeId { get; set; }
		/// <summary>
		/// Employee, Test and Group are get-only, while each has a settable Mapped counterpart of a
		/// schema type.
		/// </summary>
		CachedEmployee Employee { get; }
		CachedEmployeeSchema EmployeeMapped {get;set;}
		bool IsPassed { get; set; }
		string ExamAreas { get; set; }
		KnowledgeControlReason KnowledgeControlReason { get; set; }
		CachedCourse Test { get; }
		CachedCourseSchema TestMapped { get; set; }
		AttemptType AttemptTypeMapped { get; set; }

		string LastProtocolNumber { get; set; }
		CachedGroup Group { get; }
		CachedGroupSchema GroupMapped { get; set; }
		string RegistryNumber { get; set; }
	}
}

/*
 * Defines attempt type codes and a query returning study-flow DTOs for group and study-flow
 * params.
 */
using System.Collections.Generic;
using Calvanex.Domain.Exam.NHibernate.Attempts.Dto;
using Calvanex.Domain.Exam.NHibernate.Attempts;

namespace Calvanex.Domain.Exam.NHibernate.Repositories.Implementations
{
	public enum DisconnectedAttemptType
	{
		All = 0,
		Exam = 1,
		PreliminaryExam = 5,
		ProfileAttempt = 6,
		/// <summary>
		/// Ordinary has no explicit value, so it follows ProfileAttempt as 7, and the later members
		/// count on from there, ending with Research at 13.
		/// </summary>
		Ordinary,
		Routing,
		Prepare,
		ProfTrening,
		PracticalTask,
		Regular,
		Research
	}

	public interface IDisconnectedExamAttemptSchemaRepositoryByStudyFlows
	{
		ICollection<AttemptGetStudyFlowsDto> GetAll(ExamAttemptSchemaByGroupsAndStudyFlowsRepositoryParams @params);
	}
}

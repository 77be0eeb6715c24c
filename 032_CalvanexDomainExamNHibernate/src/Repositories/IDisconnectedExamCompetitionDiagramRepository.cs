/*
 * Declares one query returning competition results for a group and course, given a started flag
 * and start date.
 */
using Calvanex.Domain.Exam.NHibernate.Repositories.Implementations;
using System;
using System.Collections.Generic;

namespace Calvanex.Domain.Exam.NHibernate.Repositories {
	public interface IDisconnectedExamCompetitionDiagramRepository {
		ICollection<ExamCompetitionResult> GetAll(int groupId, Guid courseId, bool cometitionIsStarted, DateTime competitionStartDate);
	}
}

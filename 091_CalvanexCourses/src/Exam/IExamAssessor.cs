/*
 * Grades answer attempts against a ticket, returning a bool and the error count.
 */
using System;
using System.Collections.Generic;

namespace Calvanex.Courses.Exam {
	public interface IExamAssessor {
		bool Assess(Guid ticketId, IEnumerable<AnswerAttempt> attempts,
			out int errorsCount);
	}
}

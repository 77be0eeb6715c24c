/*
 * Declares deletion driven by a single delete course event.
 */
using Calvanex.Domain.Exam.NHibernate.Events;

namespace Calvanex.Domain.Exam.NHibernate.Services {
	public interface ILogicalCourseDeletationService
	{
		void Delete(DeleteCourseEvent @event);
	}
}

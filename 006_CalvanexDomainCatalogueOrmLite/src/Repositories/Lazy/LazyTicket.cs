/*
 * Builds a ticket whose questions are taken from a course question provider when the ticket is
 * constructed.
 */
namespace Calvanex.Domain.Catalogue.OrmLite.Repositories.Lazy
{
    using System;
    using System.Linq;
    using Entities.Pseudo;
    using global::Calvanex.Courses;

    internal class LazyTicket : Ticket
    {
        public LazyTicket(ICourseMemberProvider<CourseQuestion> questionsProvider)
        {
            if (questionsProvider == null)
                throw new ArgumentNullException("questionsProvider");

            // ToList materializes the questions once, so later reads do not go back to the
            // provider.
            Questions = questionsProvider.ToQuestions().ToList();
        }
    }
}

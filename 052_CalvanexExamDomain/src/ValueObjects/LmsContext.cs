/*
 * User context passed in from the LMS: identity, contact details, organisation, position, UI
 * locale, workplace token and the requested exam-start status.
 */
using System;

namespace Calvanex.Exam.Domain.ValueObjects
{
    public class LmsContext
    {
        public string Login { get; set; }

        public string PersonnelNumber { get; set; }

        public string FullName { get; set; }

        public string Email { get; set; }

        public string Organization { get; set; }

        public string Position { get; set; }

        public string UILocale { get; set; }
        
        public Guid WorkPlaceToken { get; set; }

        public string SetExamStartStatus { get; set; }
    }
}

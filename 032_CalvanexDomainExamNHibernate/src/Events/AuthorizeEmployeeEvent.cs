using System;

namespace Calvanex.Domain.Exam.NHibernate.Events
{
    /// <summary>
    /// Payload for AuthorizeEmployee and TryUpdateEmployee: an employee signed in through an LMS.
    /// </summary>
    public class AuthorizeEmployeeEvent
    {
        public Guid Id { get; set; }
        public int? ProfileId { get; set; }
        public string PersonnelNumber { get; set; }
        public string FullName { get; set; }
        public string Login { get; set; }
        public string Email { get; set; }
        public string Organization { get; set; }
        public string Position { get; set; }
        public string WorkPlaceToken { get; set; }
        public string CalvanexNodeName { get; set; }
    }
}

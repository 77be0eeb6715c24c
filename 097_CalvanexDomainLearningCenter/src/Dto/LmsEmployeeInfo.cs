using System;

namespace Calvanex.Domain.LearningCenter.Dto
{
    /// <summary>
    /// An employee as an LMS integration (or its authorization event) describes them.
    /// </summary>
    public class LmsEmployeeInfo
    {
        public Guid Id { get; set; }

        public int? ProfileId { get; set; }

        public string Number { get; set; }

        public string FullName { get; set; }

        public string Login { get; set; }

        public string Email { get; set; }

        public string Company { get; set; }

        public string Position { get; set; }
    }
}

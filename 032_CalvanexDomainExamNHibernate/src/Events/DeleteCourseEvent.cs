using System;

namespace Calvanex.Domain.Exam.NHibernate.Events
{
    /// <summary>
    /// Payload for DeleteProfile: the course material (and its package file) to remove.
    /// </summary>
    public class DeleteCourseEvent
    {
        public Guid MaterialId { get; set; }
        public string FileName { get; set; }
    }
}

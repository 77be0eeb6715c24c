using System;

namespace Calvanex.Domain.Exam.NHibernate.Events
{
    /// <summary>
    /// A row of the "events" table as read by IDisconnectedFlattenedEsEventRepository.Fetch.
    /// </summary>
    public class FlattenedEsEvent
    {
        public int Id { get; set; }

        public DateTime CreatedBy { get; set; }
    }
}

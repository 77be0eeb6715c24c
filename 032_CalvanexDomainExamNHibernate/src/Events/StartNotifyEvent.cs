using System;

namespace Calvanex.Domain.Exam.NHibernate.Events
{
    /// <summary>
    /// Payload for StartNotify: a null NodeId addresses every node; the id lists narrow whom the
    /// notices go to.
    /// </summary>
    public class StartNotifyEvent
    {
        public Guid? NodeId { get; set; }
        public bool ForceSendOnlyForEmployees { get; set; }
        public Guid[] EmployeeIds { get; set; }
        public int[] GroupIds { get; set; }
        public Guid[] StudyFlowIds { get; set; }
        public int[] ProfileIds { get; set; }
    }
}

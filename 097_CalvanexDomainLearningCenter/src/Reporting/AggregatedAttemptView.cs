/*
 * Entity for an attempt with display names already joined in, exposed through IAttempt with its
 * answers, result flags, times, employee, course and ticket.
 */
using Calvanex.Domain.LearningCenter.Entities;
using Calvanex.Domain.LearningCenter.Interfaces;
using System;
using System.Collections.Generic;
using JALNOTIX.Core.Data;
using NotPersistedEnums = Calvanex.Domain.LearningCenter.NotPersisted;

namespace Calvanex.Domain.LearningCenter.Reporting
{
    public class AggregatedAttemptView : JALNOTIX.Core.Data.Entity<int>, IAttempt
    {
        /// <summary>
        /// Answers starts as an empty list, so a newly created view never has a null collection.
        /// </summary>
        public AggregatedAttemptView()
        {
            Answers = new List<TestResult>();
        }       
        
        public virtual string EmployeeFullName { get; set; }
        public virtual string EmployeeFullNameAndCompany { get; set; }
        public virtual string MaterialFullName { get; set; }
        public virtual IList<TestResult> Answers { get; set; }
        public virtual bool Finished { get; set; }
        public virtual bool Passed { get; set; }
        public virtual NotPersistedEnums.AttemptType AttemptType { get; set; }
        public virtual DateTime StartTime { get; set; }
        public virtual DateTime FinishTime { get; set; }
        public virtual Employee Employee { get; set; }        
        public virtual Course Material { get; set; }
        public virtual Guid TicketId { get; set; }
        public virtual int TicketNumber { get; set; }
    }
}

using System;
using System.Collections.Generic;
using Calvanex.Domain.LearningCenter.NotPersisted;
using JALNOTIX.Core.Data;

namespace Calvanex.Domain.LearningCenter.Entities
{
    public class Attempt : Entity<int>, Interfaces.IAttempt
    {
        public Attempt()
        {
            Answers = new List<TestResult>();
        }

        /// <summary>
        /// Все ответы пользователя.
        /// </summary>
        public virtual IList<TestResult> Answers { get; protected set; }

        /// <summary>
        /// Gets or sets a value indicating whether this <see cref="Attempt"/> is finished.
        /// </summary>
        /// <value><c>true</c> if finished; otherwise, <c>false</c>.</value>
        public virtual Boolean Finished { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether this <see cref="Attempt"/> is passed.
        /// </summary>
        /// <value><c>true</c> if passed; otherwise, <c>false</c>.</value>
        public virtual Boolean Passed { get; set; }

        public virtual AttemptType AttemptType { get; set; }
        public virtual DateTime StartTime { get; set; }
        public virtual DateTime FinishTime { get; set; }
        public virtual Employee Employee { get; set; }
        public virtual Course Material { get; set; }
		public virtual Guid TicketId { get; set; }
        public virtual Int32 TicketNumber { get; set; }
    }
}

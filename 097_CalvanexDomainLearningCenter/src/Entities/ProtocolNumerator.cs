using System;
using JALNOTIX.Core.Data;

namespace Calvanex.Domain.LearningCenter.Entities
{
    /// <summary>
    /// A named numbering of protocols: its template (the date parts and "i" for the counter) and
    /// the counter's current value.
    /// </summary>
    public class ProtocolNumerator : Entity<Guid>
    {
        public virtual string NumeratorName { get; set; }

        public virtual string NumeratorTemplate { get; set; }

        public virtual int InitialIteratorValue { get; set; }

        public virtual bool IsActive { get; set; }
    }
}

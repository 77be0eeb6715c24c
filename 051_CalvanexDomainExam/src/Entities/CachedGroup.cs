/*
 * Cached group with a name, description and exam period bounds. ToString returns Name as is, so it
 * can be null.
 */
using System;

namespace Calvanex.Domain.Exam.Entities
{
    public class CachedGroup
    {
        public virtual string Name { get; set; }

        public virtual string Description { get; set; }

        public virtual DateTime ExamPeriodBegin { get; set; }

        public virtual DateTime ExamPeriodEnd { get; set; }

        public override string ToString()
        {
            return Name;
        }
    }
}

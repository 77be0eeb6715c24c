/*
 * Persisted link between a worker and a profession, flagged when it is the worker's primary
 * profession.
 */
using System;
using JALNOTIX.Core.Data;
using JALNOTIX.Core.Data.Entities;

namespace Calvanex.Briefing.Domain.Entities
{
    public class ProfessionReference : Entity<int>
    {
        #region Properties

        public virtual Worker Worker { get; set; }
        public virtual Profession Profession { get; set; }
        public virtual bool IsPrimary { get; set; }

        #endregion

        public override string ToString()
        {
            // Convert.ToString gives an empty string when Profession is null; otherwise the result
            // is the profession's Name.
            return Convert.ToString(Profession);
        }
    }
}

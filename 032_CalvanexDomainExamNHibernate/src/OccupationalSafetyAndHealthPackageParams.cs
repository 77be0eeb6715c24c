/*
 * Names the company and the attempt ids to put into a package.
 */
namespace Calvanex.Domain.Exam.NHibernate
{
    using System;
    using System.Collections.Generic;

    public class OccupationalSafetyAndHealthPackageParams
    {
        public int CompanyId { get; set; }

        public ICollection<Guid> AttemptIds { get; set; }
    }
}

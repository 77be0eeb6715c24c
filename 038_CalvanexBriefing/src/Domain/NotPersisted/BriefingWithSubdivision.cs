/*
 * Lightweight briefing projection carrying the briefing's subdivision id, which is nullable.
 */
using System;

namespace Calvanex.Briefing.Domain.NotPersisted
{
    public class BriefingWithSubdivision
    {
        public int Id { get; set; }

        public string Name { get; set; }

        public bool IsActive { get; set; }

        public int? SubdivisionId { get; set; }

        public Guid UniqueId { get; set; }
    }
}

/*
 * Plain pairing of a worker with a briefing, carrying the cause and the actual date.
 */
using System;

namespace Calvanex.Briefing.Domain.Entities
{
    public class BriefingWorker
    {
        public Briefing Briefing { get; set; }

        public Worker Worker { get; set; }

        public string Cause { get; set; }

        public DateTime ActualDate { get; set; }
    }
}

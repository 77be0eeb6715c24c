/*
 * Flat, non-persisted view of a worker with subdivision, professions and profiles inlined for
 * listing or export. BirthDate is nullable while BirthYear is a plain int.
 */
using System;
using System.Collections.Generic;
using Calvanex.Briefing.Domain.Entities;

namespace Calvanex.Briefing.Domain.NotPersisted
{
    public class FlattendWorker
    {
        public Guid Guid { get; set; }

        public DateTime CreateDate { get; set; }

        public string Name { get; set; }

        public string SecondName { get; set; }

        public string ThirdName { get; set; }

        public DateTime? BirthDate { get; set; }

        public int BirthYear { get; set; }

        public string Number { get; set; }

        public List<WorkerProfessions> WorkerProfessions { get; set; }

        public string SubdivisionName { get; set; }

        public int SubdivisionId { get; set; }

        public bool IsActive { get; set; }

        public bool IsTemporarilyAbsent { get; set; }

        public List<WorkerProfile> Profiles { get; set; }

        public string Email { get; set; }

        public override string ToString()
        {
            // Builds the name surname-first as SecondName, Name, ThirdName joined by spaces. A
            // null part becomes an empty string, so ("A", "B", null) gives "A B " with a trailing
            // space.
            return string.Join(" ", SecondName, Name, ThirdName);
        }
    }
}

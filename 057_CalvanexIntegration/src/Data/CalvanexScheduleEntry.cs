/*
 * Data entry that pairs an employee's competence-system Guid and resolved Worker with one profile.
 * It holds the profile's next date, an optional previous date, and flags for unscheduled and
 * closed profiles.
 */
using System;
using Calvanex.Briefing.Domain.Entities;

namespace Calvanex.Integration.Data
{
    /// <summary>
    /// Расписание работника на экзамен
    /// </summary>
    public class CalvanexScheduleEntry
    {
        /// <summary>
        /// ID в системе компетеннций
        /// </summary>
        public Guid EmployeeId { get; set; }

        public int ProfileId { get; set; }

        public String ProfileTitle { get; set; }

        public DateTime? PreviousDate { get; set; }

        public DateTime NextDate { get; set; }

        public Worker Worker { get; set; }

        public bool IsUnscheduled { get; set; }

        public bool IsClosedProfile { get; set; }
    }
}

/*
 * Schedule entry tying a worker to a material of an int-keyed entity type and its next date.
 */
using System;
using JALNOTIX.Core.Data;

namespace Calvanex.Briefing.Domain.Entities
{
    public interface IScheduleEntry<T> where T : Entity<int>
    {
        Worker Worker { get; set; }

        DateTime NextDate { get; set; }

        T Material { get; set; }
    }
}

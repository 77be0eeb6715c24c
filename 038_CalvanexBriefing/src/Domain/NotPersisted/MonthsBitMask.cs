/*
 * Flags with one bit per month, from January at bit 0 to December at bit 11. Months combine with
 * OR, so January | March is 5.
 */
using System;

namespace Calvanex.Briefing.Domain.NotPersisted
{
    [Flags]
    public enum MonthsBitMask
    {
        None = 0,
        January = 1 << 0,
        February = 1 << 1,
        March = 1 << 2,
        April = 1 << 3,
        May = 1 << 4,
        June = 1 << 5,
        July = 1 << 6,
        August = 1 << 7,
        September = 1 << 8,
        October = 1 << 9,
        November = 1 << 10,
        December = 1 << 11
    }
}

/*
 * Periodic items report an optional last-passed date and next date, plus whether the date is
 * strict. The container variant also exposes its instruction.
 */
using System;

using Calvanex.Briefing.Domain.Entities;

namespace Calvanex.Briefing.Domain.Views
{
    public interface IPeriodic : IPassable
    {
        DateTime? LastPassed { get; }

        DateTime? NextDate { get; }

        bool UseStrictDate { get; }
    }

    public interface IPeriodicInstructionContainer : IPeriodic, IPassable
    {
        Instruction Instruction { get; }
    }
}

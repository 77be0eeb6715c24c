/*
 * Tracks whether a material theme is passed, with Pass and ResetPassed to change that state.
 * ModulesCount takes onlyPassed, which is false by default.
 */
using System.Collections.Generic;

namespace Calvanex.Domain.Exam.Entities
{
    public interface IPassedMaterialTheme
    {
        bool IsNotRequireToPasse { get; set; }

        void Pass();

        bool IsPassed();

        void ResetPassed();

        int ModulesCount(bool onlyPassed = false);

        IEnumerable<ForeignLink> GetForeignLinks();
    }
}

/*
 * Status of a catalogue branch, from actual to changed source, not found, switched off or changed
 * profile, with explicit values starting at 0.
 */
using System.ComponentModel.DataAnnotations;
using Calvanex.Domain.Catalogue.I18N;

namespace Calvanex.Domain.Catalogue.Entities
{
    public enum BranchStatus
    {
        Actual = 0,
        NotAcatual = 1,
        SourseChanged = 2,
        NotFound = 3,
        TurnOff = 4,
        ProfileChanged = 5
    }
}

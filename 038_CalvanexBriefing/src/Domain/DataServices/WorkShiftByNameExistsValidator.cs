/*
 * Reports a work shift as valid when no other stored shift, ignoring the one with the same Id, has
 * the same name after trimming and lowercasing, so "Night " clashes with "night".
 */
using System.Linq;
using Calvanex.Briefing.Domain.Entities;
using JALNOTIX.Core.Data;

namespace Calvanex.Briefing.Domain.DataServices
{
    public class WorkShiftByNameExistsValidator : IEntityValidator<WorkShift>
    {
        public bool Validate(WorkShift entity)
        {
            var testWorkShiftName = entity.Name.Trim().ToLower();
            return !Repository.Of<WorkShift>().Any(e => e.Name.Trim().ToLower() == testWorkShiftName
                                                        && e.Id != entity.Id);
        }
    }
}

/*
 * Shifts profiles to a date in bulk. The map keys employee Guids to lists of profile ids.
 */
using System;
using System.Collections.Generic;

namespace Calvanex.Domain.Exam.ProfileResults
{
    public interface IDisconnectedProfileShiftingService
    {
        void ShiftProfiles(Dictionary<Guid, List<int>> employeeProfiles, DateTime shiftDate, ProfileExamType examType);
    }
}

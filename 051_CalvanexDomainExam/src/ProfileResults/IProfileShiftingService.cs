/*
 * Shifts one profile as described by a ShiftProfileBase and returns an int.
 */
namespace Calvanex.Domain.Exam.ProfileResults
{
    public interface IProfileShiftingService
    {
        int ShiftProfile(ShiftProfileBase shiftProfileBase);
    }
}

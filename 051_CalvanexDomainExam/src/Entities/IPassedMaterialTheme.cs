/*
 * Contract for marking, checking, resetting and counting the passed modules of a theme.
 */
namespace Calvanex.Domain.Exam.Entities
{
    public interface IPassedMaterialTheme
    {
       void Pass();

        bool IsPassed();

        void ResetPassed();

        int ModulesCount(bool onlyPassed = false);

    }
}

/*
 * Holds a validator's outcome: a validity flag and, on failure, the message.
 */
namespace Calvanex.Courses.Generation.Packages.Trainings.Validators
{
    public class LearningMaterialValidateResult
    {
        public bool IsValid { get; set; }

        public string ErrorMessage { get; set; }
    }
}

/*
 * Checks that a training read from source has a non-blank name, then a non-blank code, and returns
 * the first failure as an invalid result. The Code.Version match is checked by the reader, not
 * here.
 */
using Calvanex.Courses.Generation.Packages.Trainings.Models;

namespace Calvanex.Courses.Generation.Packages.Trainings.Validators
{
    public class TrainingValidator
    {
        public LearningMaterialValidateResult Validate(TrainingFromSource learningMaterial)
        {
            if (string.IsNullOrWhiteSpace(learningMaterial.Name))
            {
                return Error($"Тренинг [{learningMaterial.Name}] должнен содержать название.");
            }

            if (string.IsNullOrWhiteSpace(learningMaterial.Code))
            {
                return Error($"Тренинг [{learningMaterial.Code}] должнен содержать код.");
            }

            return new LearningMaterialValidateResult
            {
                IsValid = true,
            };
        }

        /// <summary>
        /// Builds the invalid result that the reader turns into a thrown exception with this
        /// message.
        /// </summary>
        private static LearningMaterialValidateResult Error(string message)
        {
            return new LearningMaterialValidateResult
            {
                IsValid = false,
                ErrorMessage = message
            };
        }
    }
}

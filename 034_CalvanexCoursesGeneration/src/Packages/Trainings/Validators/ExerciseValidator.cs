/*
 * Checks a deserialized exercise in a fixed order and returns the first failure as an invalid
 * result with a message. Because the folder check reads FolderName, the reader must set it first.
 */
using Calvanex.Courses.Generation.Packages.Trainings.Models;
using Calvanex.Courses;
using Calvanex.Courses.Model.Dto;
using System;
using System.Linq;

namespace Calvanex.Courses.Generation.Packages.Trainings.Validators
{
    public class ExerciseValidator
    {
        public LearningMaterialValidateResult Validate(ExerciseDto exercise)
        {
            if (string.IsNullOrWhiteSpace(exercise.Name))
            {
                return Error($"Задание [{exercise.Code}] должно содержать название.");
            }

            if (string.IsNullOrWhiteSpace(exercise.Code))
            {
                return Error($"Задание [{exercise.Code}] должно содержать номер.");
            }

            if (!EqualsOfCodeAndFolderName(exercise))
            {
                return Error($"Номер [{exercise.Code}] задания должнен совпадать с названием папки его расположения [{exercise.FolderName}].");
            }

            var exerciseVariants = exercise.ExerciseVariants.ToList();

            // Variants are numbered from 1 in messages. Every variant needs an svg name, and every
            // type except PageNumber needs at least one area.
            for (int i = 0; i < exerciseVariants.Count; i++)
            {
                var variant = exerciseVariants[i];
                var variantNumber = i + 1;

                if (string.IsNullOrWhiteSpace(variant.SvgName))
                {
                    return Error($"Вариант задания № [{variantNumber}] в задании [{exercise.Code}] не содержит имени svg-файла.");
                }

                if (variant.ExerciseType != ExerciseType.PageNumber && (variant.ExerciseVariantAreas == null || !variant.ExerciseVariantAreas.Any()))
                {
                    return Error($"Вариант задания № [{variantNumber}] в задании [{exercise.Code}] не содержит областей.");
                }

            }

            return new LearningMaterialValidateResult
            {
                IsValid = true,
            };
        }

        /// <summary>
        /// Both sides are trimmed and compared case-insensitively under the current culture, so
        /// code "E1 " matches folder "e1".
        /// </summary>
        private static bool EqualsOfCodeAndFolderName(ExerciseDto exercise)
        {
            return string.Equals(exercise.Code.Trim(), exercise.FolderName.Trim(), StringComparison.CurrentCultureIgnoreCase);
        }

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

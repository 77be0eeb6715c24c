/*
 * Settings of an additional event: a training flag, a preparation material and a set of themes.
 * Progress queries and updates are delegated to each IPassedMaterialTheme. A null MaterialThemes
 * means there is nothing to pass or reset.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Calvanex.Domain.Exam.Entities
{
    public class AdditionalEventSettings
    {
        /// <summary>
        /// Тренировочное событие
        /// </summary>
        public bool IsTraining { get; set; }

        /// <summary>
        /// Материал для подготовки
        /// </summary>
        public Guid? PrepareMaterialId { get; set; }

        /// <summary>
        /// Темы для изучения после тренировки
        /// </summary>
        public ICollection<IPassedMaterialTheme> MaterialThemes { get; set; }

        /// <summary>
        /// Все ли темы были изучены
        /// </summary>
        public bool IsAllThemesPassed()
        {
            // True when MaterialThemes is null or empty, because All over no items is true.
            return MaterialThemes?.All(e => e.IsPassed()) ?? true;
        }

        /// <summary>
        /// Завершает тренировку
        /// </summary>
        public void Pass()
        {
            // With no themes there is nothing to mark.
            if (MaterialThemes == null)
            {
                return;
            }

            foreach (var theme in MaterialThemes)
            {
                theme.Pass();
            }
        }

        /// <summary>
        /// Сбрасывает все статусы изучения
        /// </summary>
        public void ResetPassed()
        {
            // With no themes there is nothing to reset.
            if (MaterialThemes == null)
            {
                return;
            }

            foreach (var theme in MaterialThemes)
            {
                theme.ResetPassed();
            }
        }

        /// <summary>
        /// The sum of ModulesCount(true) times 100 is divided by the sum of ModulesCount(false),
        /// and the result is truncated. Example: 1 and 3 give 33, not 33.33. Returns 0 when there
        /// are no themes or the denominator sums to zero, which avoids dividing by zero.
        /// </summary>
        public int ReadinessPercentage()
        {
            var allModulesCount = MaterialThemes?.Sum(e => e.ModulesCount(false)) ?? 0;

            if (allModulesCount == 0)
            {
                return 0;
            }
            else
            {
                return (int)((double)MaterialThemes.Sum(e => e.ModulesCount(true)) * 100 / allModulesCount);
            }
        }
    }
}

namespace Calvanex.Domain.Exam.Entities {
    using System;
    using System.Collections.Generic;

    /// <summary>
    /// Подготовка учебного материала. Тема
    /// </summary>
    public class PrepareTrainingMaterialTheme : IPassedMaterialTheme {
        /// <summary>
        /// Код модуля обучения
        /// </summary>
        public Guid TrainigModuleId { get; set; }

        /// <summary>
        /// Признак "учебный элемент содержит материалы вне LMS"
        /// </summary>
        public bool IsTrainingHasScorm { get; set; }

        /// <summary>
        /// Пройден ли модуль внешнего материала
        /// </summary>
        public bool IsScormModulePassed { get; set; }

        /// <summary>
        /// Пройден ли учебный модуль
        /// </summary>
        public bool IsTrainingModulePassed { get; set; }

        /// <summary>
        /// Признак того что темы не нужно проходить
        /// (например, если у учебного материала нет ни одной активной темы)
        /// </summary>
        public bool IsNotRequireToPasse { get; set; }

        /// <summary>
        /// Matches themes by module id together with the external-material flag. Pass state and
        /// link are ignored.
        /// </summary>
        public static IEqualityComparer<PrepareTrainingMaterialTheme> TrainingComparer { get; } = new TrainingMaterialEqualityComparer();

        /// <summary>
        /// Ссылка на модуль
        /// </summary>
        public string Link { get; set; }

        /// <summary>
        /// Отметить пройденной
        /// </summary>
        public void Pass() {
            // Sets both flags even when the theme has no external material. In that case IsPassed
            // ignores the external flag.
            IsScormModulePassed = true;
            IsTrainingModulePassed = true;
        }

        /// <summary>
        /// Пройден
        /// </summary>
        public bool IsPassed() {
            // Passed when the external part is absent or passed, and the training module is not
            // required or passed. Example: external material present and passed, training not
            // required, training never passed: the result is passed.
            return (!IsTrainingHasScorm || IsScormModulePassed) && (IsNotRequireToPasse || IsTrainingModulePassed);
        }

        /// <summary>
        /// Сбросить признак прохождения
        /// </summary>
        public void ResetPassed() {
            // Clears both flags but leaves IsTrainingHasScorm and IsNotRequireToPasse as they are.
            IsScormModulePassed = false;
            IsTrainingModulePassed = false;
        }

        /// <summary>
        /// Количество модулей 
        /// </summary>
        /// <param name="onlyPassed">Признак "только пройденных"</param>
        public int ModulesCount(bool onlyPassed = false) {
            if (!onlyPassed) {
                // Gives 0 to 2: one for the training module unless it is not required, plus one
                // for external material. Example: a required module with external material gives
                // 2.
                return Convert.ToInt32(!IsNotRequireToPasse) + (IsTrainingHasScorm ? 1 : 0);
            }
            // Same rules, counting passed modules only, so the result never exceeds the total. A
            // passed training module that is not required counts 0.
            return Convert.ToInt32(IsTrainingModulePassed && !IsNotRequireToPasse) + (IsTrainingHasScorm ? Convert.ToInt32(IsScormModulePassed) : 0);
        }

        /// <summary>
        /// Always a new empty list. This theme never returns foreign links.
        /// </summary>
        public IEnumerable<ForeignLink> GetForeignLinks() {
            return new List<ForeignLink>();
        }

        #region Comparers

        private sealed class TrainingMaterialEqualityComparer : IEqualityComparer<PrepareTrainingMaterialTheme> {
            public bool Equals(PrepareTrainingMaterialTheme x, PrepareTrainingMaterialTheme y) {
                if (ReferenceEquals(x, y)) return true;
                if (ReferenceEquals(x, null)) return false;
                if (ReferenceEquals(y, null)) return false;
                if (x.GetType() != y.GetType()) return false;
                // Both the module id and the external-material flag have to agree. Hashing on the
                // id alone still keeps equal items in one bucket.
                return x.TrainigModuleId.Equals(y.TrainigModuleId) && x.IsTrainingHasScorm == y.IsTrainingHasScorm;
            }

            public int GetHashCode(PrepareTrainingMaterialTheme obj) {
                return  obj.TrainigModuleId.GetHashCode();
            }
        }
        #endregion
    }
}

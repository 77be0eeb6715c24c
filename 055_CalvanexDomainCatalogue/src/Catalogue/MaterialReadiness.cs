/*
 * Holds whether a user can prepare for and take an exam on one material. The constructors derive
 * ExamReadiness from two preliminary-exam flags. The other properties are either set by the longer
 * constructors or left for the caller to fill in after construction.
 */
using Calvanex.Domain.Catalogue.Entities.Pseudo;
using System;

namespace Calvanex.Domain.Catalogue.Catalogue
{
    public class MaterialReadiness
    {
        public MaterialReadiness(Guid materialId,
            bool isPreliminaryExamRequired,
            bool isPreliminaryExamPassed,
            bool isActivationCodeRequired,
            int? preparationReadinessPercent = null)
        {
            this.MaterialId = materialId;
            this.ExamReadiness = ExamReadiness.Unknown;
            this.IsActivationCodeRequired = isActivationCodeRequired;
            this.PreparationReadinessPercent = preparationReadinessPercent;
            // Required and not passed gives PreliminaryRequired and returns early. Required and
            // passed gives PreliminaryDone. Not required gives PreliminaryNotRequired whatever the
            // passed flag says. These three cases cover every combination, so the Unknown set
            // above is always overwritten.
            if (isPreliminaryExamRequired && !isPreliminaryExamPassed)
            {
                this.ExamReadiness =ExamReadiness.PreliminaryRequired;
                return;
            }

            if (isPreliminaryExamRequired && isPreliminaryExamPassed)
            {
                this.ExamReadiness = ExamReadiness.PreliminaryDone;
            }
            if (!isPreliminaryExamRequired)
            {
                this.ExamReadiness = ExamReadiness.PreliminaryNotRequired;
            }
        }

        /// <summary>
        /// Chains to the first constructor with isActivationCodeRequired set to false, then sets
        /// the lock and always-available flags.
        /// </summary>
        public MaterialReadiness(Guid materialId,
            bool isPreliminaryExamRequired,
            bool isPreliminaryExamPassed,
            int? preparationReadinessPercent,
            bool isLockedByUnpassedRequiredPreparation,
            bool prepareIsAlwaysAvailable)
            : this(materialId, isPreliminaryExamRequired, isPreliminaryExamPassed, false, preparationReadinessPercent)
        {
            this.IsLockedByUnpassedRequiredPreparation = isLockedByUnpassedRequiredPreparation;
            this.PrepareIsAlwaysAvailable = prepareIsAlwaysAvailable;
        }

        /// <summary>
        /// Same as the six-argument form, but also sets HasExam. HasExam stays false with the other
        /// two constructors.
        /// </summary>
        public MaterialReadiness(Guid materialId,
            bool isPreliminaryExamRequired,
            bool isPreliminaryExamPassed,
            int? preparationReadinessPercent,
            bool isLockedByUnpassedRequiredPreparation,
            bool prepareIsAlwaysAvailable,
            bool hasExam)
            : this(materialId, isPreliminaryExamRequired, isPreliminaryExamPassed, false, preparationReadinessPercent)
        {
            this.IsLockedByUnpassedRequiredPreparation = isLockedByUnpassedRequiredPreparation;
            this.PrepareIsAlwaysAvailable = prepareIsAlwaysAvailable;
            this.HasExam = hasExam;
        }

        public Guid MaterialId { get; set; }
        public ExamReadiness ExamReadiness { get; set; }
        /// <summary>
        /// ExamCanBePassedToday, ExamAvailabilityStatus, ProfileIds, IsUnscheduled, StudyTime and
        /// PreviousDatePassed are set by no constructor. They keep their defaults (null, false or
        /// the enum's zero value) until a caller assigns them.
        /// </summary>
        public bool? ExamCanBePassedToday { get; set; }
        public ExamAvailabilityStatus ExamAvailabilityStatus { get; set; }
        public bool? PrepareIsAlwaysAvailable { get; set; }
        public int? PreparationReadinessPercent { get; set; }
        public bool IsActivationCodeRequired { get; set; }
        public bool IsLockedByUnpassedRequiredPreparation { get; set; }
        public int[] ProfileIds { get; set; }

        public bool IsUnscheduled { get; set; }

        public bool HasExam { get; set; }

        public TimeSpan? StudyTime { get; set; }

        public DateTime? PreviousDatePassed { get; set; }
    }
}

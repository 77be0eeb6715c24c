/*
 * Carries the learner's preparation home page settings from its controller to the view, with no
 * logic of its own.
 */
using System;
using System.Collections.Generic;
using Calvanex.Domain.LearningCenter.NotPersisted;

namespace Calvanex.Prepare.ViewModels
{
    /// <summary>
    /// The learner's preparation home page: how his courses are shown, the exam history filter and
    /// his tracking settings.
    /// </summary>
    public class StHomeIndexViewModel
    {
        public Guid ConcreteEmployeeId { get; set; }

        public string EmployeeFullName { get; set; }

        public Dictionary<string, string> EmployeeAdditionalPropertiesMap { get; set; }

        public bool ViewSettingsForUser { get; set; }

        public string UILocale { get; set; }

        public RegistrationType RegistrationType { get; set; }

        public PreparationCourseDisplayType CourseDisplayType { get; set; }

        public bool IsScormIntegration { get; set; }

        public bool IsSharedIntegration { get; set; }

        public bool IsPreliminaryScormExamPassed { get; set; }

        public bool IsEmpDynamicIdQrEnabled { get; set; }

        public int ProfileId { get; set; }

        public AttemptType AttemptType { get; set; }

        public string StudyFlowName { get; set; }

        /// <summary>
        /// Nullable, so it has three states: null, true and false. Nothing here picks one when the
        /// controller leaves it unset, so it stays null.
        /// </summary>
        public bool? Passed { get; set; }

        /// <summary>
        /// These are the same seven tracking members as on the themes and practice result models,
        /// declared here again, so all three must be changed together.
        /// </summary>
        public bool AllowHeatmaps { get; set; }

        public bool EnableUserTracking { get; set; }

        public int MouseMovementIntervalSeconds { get; set; }

        public int UserActivityIntervalSeconds { get; set; }

        public Guid NodeId { get; set; }

        public string ClientId { get; set; }

        public string ClientVersion { get; set; }
    }
}

/*
 * Holds the data for the exam start page: the employee, the courses passed or required, an
 * optional profile activation message, and the client-side user tracking settings (intervals,
 * heatmaps, node, client id and version). It has only settable properties, with no logic and no
 * defaults beyond those of the CLR.
 */
using System;
using System.Collections.Generic;
using Calvanex.Domain.Exam.Entities.Pseudo;

namespace Calvanex.Exam.ViewModels
{
    /// <summary>
    /// The exam's start page (Home/Index): the employee and the page's user tracking settings.
    /// </summary>
    public class HomeIndexViewModel
    {
        public Guid ConcreteEmployeeId { get; set; }

        public string EmployeeFullName { get; set; }

        public bool EnableUserTracking { get; set; }

        public int MouseMovementIntervalSeconds { get; set; }

        public int UserActivityIntervalSeconds { get; set; }

        public bool AllowHeatmaps { get; set; }

        public string NodeId { get; set; }

        public string ClientId { get; set; }

        public string ClientVersion { get; set; }

        public ExamPassedMaterials PassedMaterials { get; set; }

        public ICollection<string> RequiredCoursesCodes { get; set; }

        public ICollection<string> PassedCourseCodesWithoutVersion { get; set; }

        public string ProfileActivationMessage { get; set; }
    }
}

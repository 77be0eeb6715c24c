using System;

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
    }
}

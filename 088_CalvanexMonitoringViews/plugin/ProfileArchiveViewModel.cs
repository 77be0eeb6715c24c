using Calvanex.Domain.LearningCenter.Reporting;
using Calvanex.Reporting;

namespace Calvanex.Monitoring.ViewModels
{
    /// <summary>
    /// The profile archive page: its filter and report form, the protocol model it starts from and
    /// which of its actions and columns it offers.
    /// </summary>
    public class ProfileArchiveViewModel
    {
        public ProfilesProtocolModel ProfilesProtocolModel { get; set; }

        public bool AllEntities { get; set; }

        public int RangeBegin { get; set; }

        public int RangeEnd { get; set; }

        public ProfileType ProfileType { get; set; }

        public string ProctoringStatus { get; set; }

        public bool? IsPassed { get; set; }

        public bool ShowEmployeeWithoutGroup { get; set; }

        public bool ShowAttemptsExceeded { get; set; }

        public bool ShowExamArea { get; set; }

        public bool AllowGenerateReport { get; set; }

        public bool AllowMassDelete { get; set; }

        public bool AllowStudyFlow { get; set; }

        public bool AllowProctoring { get; set; }
    }
}

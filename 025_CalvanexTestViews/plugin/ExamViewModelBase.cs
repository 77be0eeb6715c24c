using Calvanex.Briefing.Domain.Entities;
using Calvanex.Briefing.Domain.NotPersisted;

namespace Calvanex.Test.ViewModels
{
    /// <summary>
    /// What every page of the briefing test (and its TestLayout master) shows: the briefing and the worker's login.
    /// </summary>
    public class ExamViewModelBase
    {
        public Calvanex.Briefing.Domain.Entities.Briefing Briefing { get; set; }

        public LoginResult Login { get; set; }

        public bool IsAnonymous { get; set; }

        public bool IsPreshiftBriefing { get; set; }

        public bool IsUnscheduled { get; set; }

        public BriefingType BriefingType { get; set; }
    }
}

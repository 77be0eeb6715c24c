using System.Collections.Generic;
using Calvanex.Auth.ViewModels;
using Calvanex.Briefing.Domain.Entities;
using Calvanex.Briefing.Domain.Repositories;

namespace Calvanex.Test.ViewModels
{
    /// <summary>
    /// The briefing test's result page (Exam/Result and its answers table).
    /// </summary>
    public class RenderResultViewModel : ExamViewModelBase
    {
        public int ResultId { get; set; }

        public int Attempt { get; set; }

        public bool IsPassed { get; set; }

        public bool IsWebCameraEnable { get; set; }

        public bool ShowRating { get; set; }

        public WorkerRatingData WorkerRating { get; set; }

        public string EndButtonPhrase { get; set; }

        public bool ShowQuestionHelp { get; set; }

        public bool PreshiftShowQuestionHelp { get; set; }

        public IList<GivenAnswer> Answers { get; set; }

        /// <summary>
        /// The form by which the worker confirms a passed briefing (when no web camera confirms it).
        /// </summary>
        public AuthUserRenderConfirmViewModel ModelConfirm { get; set; }
    }
}

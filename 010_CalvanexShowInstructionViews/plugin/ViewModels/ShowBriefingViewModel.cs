using System.Collections.Generic;
using Calvanex.Briefing.Domain.Entities;
using Calvanex.Briefing.Domain.NotPersisted;

namespace Calvanex.ShowInstruction.ViewModels
{
    /// <summary>
    /// A briefing shown to the session's workers (ShowBriefing/Index, InstructionSet, StreamingContent,
    /// StreamingContentWithInstructions): the briefing, its streaming content, the briefings and
    /// instructions of its set, the session's logins and what the exam form posts.
    /// </summary>
    public class ShowBriefingViewModel
    {
        public int SessionId { get; set; }

        public int BriefingId { get; set; }

        public string BriefingName { get; set; }

        public BriefingType BriefingType { get; set; }

        public IList<LoginResult> Logins { get; set; }

        public int? FirstLoginId { get; set; }

        public int? ResultId { get; set; }

        public bool IsWebCameraEnable { get; set; }

        public bool IsUnscheduled { get; set; }

        public bool IsCustomizable { get; set; }

        public bool IsPartOfCustomizable { get; set; }

        public bool ShowExamButton { get; set; }

        public bool HasStreamingContent { get; set; }

        public bool HasStreamingHeadingListHtml { get; set; }

        public string StreamingHeadingListHtml { get; set; }

        public IList<Briefing.Domain.Entities.Briefing> BriefingsSet { get; set; }

        public BriefingInstructionSet InstructionSet { get; set; }
    }
}

using System.Collections.Generic;
using Calvanex.Briefing.Domain.Entities;

namespace Calvanex.Test.ViewModels
{
    /// <summary>
    /// The briefing test's question page (Exam/Question): the attempt, the test and the answers given so far.
    /// </summary>
    public class RenderQuestionViewModel : ExamViewModelBase
    {
        public int Attempt { get; set; }

        public int TestId { get; set; }

        public IList<GivenAnswer> Results { get; set; }
    }
}

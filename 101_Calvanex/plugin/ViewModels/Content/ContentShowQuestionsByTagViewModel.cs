using System.Collections.Generic;
using Calvanex.Domain.Common.Content;

namespace Calvanex.Prepare.ViewModels.Content
{
    /// <summary>
    /// The questions of one tag, each with its answers.
    /// </summary>
    public class ContentShowQuestionsByTagViewModel
    {
        public IList<IQuestion> Questions { get; set; }
    }
}

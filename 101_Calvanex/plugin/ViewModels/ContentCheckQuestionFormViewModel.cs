using System;

namespace Calvanex.Prepare.ViewModels
{
    /// <summary>
    /// The full help of a question of a material.
    /// </summary>
    public class ContentCheckQuestionFormViewModel
    {
        public int MaterialId { get; set; }

        public Guid QuestionId { get; set; }
    }
}

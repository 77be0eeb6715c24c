/*
 * One answer option of a question, flagged correct or not, exposed through the shared answer
 * interface.
 */
using Calvanex.Domain.Common.Content;

namespace Calvanex.Domain.Catalogue.Entities.Pseudo
{
    public class Answer : IAnswer
    {
        public virtual int Id { get; set; }

        public virtual bool IsCorrect { get; set; }

        public virtual string Text { get; set; }
    }
}

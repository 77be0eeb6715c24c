/*
 * Takes a collection of question images to save, asynchronously.
 */
using Calvanex.Exam.Domain.Entities;

namespace Calvanex.Exam.Domain.Repositories;

public interface IQuestionImagesRepository
{
    Task SaveQuestionImagesifNeededAsync(ICollection<QuestionImage> questionImages);
}

using System.Collections.Generic;
using System.Linq;
using Calvanex.Courses;
using Calvanex.Domain.Catalogue.Entities.Pseudo;
using Calvanex.Domain.Common.Content;

namespace Calvanex.Domain.Catalogue.OrmLite
{
    /// <summary>
    /// Maps the members of a loaded course package onto the catalogue's pseudo entities. The
    /// sequence forms map lazily, as the lazy topics and tickets read them.
    /// </summary>
    public static class CourseModelConverters
    {
        /// <summary>
        /// AllowMultiple is true only for the Multiple answer type; answers are copied, not shared
        /// with the facade.
        /// </summary>
        public static Question ToQuestion(this CourseQuestion question, int number)
        {
            return new Question
            {
                UniqueId = question.Id,
                Number = number,
                Text = question.Text,
                Help = question.Help,
                QuestionMainImg = question.QuestionMainImg,
                AnswerType = (Common.Questions.CourseAnswerType)question.AnswerType, // the same members and values
                AllowMultiple = question.AnswerType == Calvanex.Courses.CourseAnswerType.Multiple,
                Answers = (question.Answers ?? new CourseQuestionAnswer[0])
                    .Select(a => (IAnswer)new Answer { Id = a.Id, IsCorrect = a.IsCorrect, Text = a.Text })
                    .ToArray()
            };
        }

        /// <summary>
        /// Questions are numbered from 1 in the provider's order.
        /// </summary>
        public static IEnumerable<Question> ToQuestions(this IEnumerable<CourseQuestion> questions)
        {
            return questions.Select((q, i) => q.ToQuestion(i + 1));
        }

        public static IEnumerable<TopicDocument> ToTopicDocuments(this IEnumerable<CourseDocumentReference> documents)
        {
            return documents.Select(d => new TopicDocument
            {
                UniqueId = d.Id,
                Name = d.Name,
                FileName = d.FileName,
                HasFiles = d.HasFiles,
                HasBody = d.HasBody,
                HasHeading = d.HasHeading
            });
        }

        public static IEnumerable<TopicPdfDocument> ToTopicPdfDocuments(this IEnumerable<CoursePdfDocumentReference> documents)
        {
            return documents.Select(d => new TopicPdfDocument { UniqueId = d.Id, Name = d.Name, FileName = d.FileName });
        }

        public static IEnumerable<TopicScorm> ToTopicScorms(this IEnumerable<CourseScormReference> scorms)
        {
            return scorms.Select(s => new TopicScorm { UniqueId = s.Id, Name = s.Name, Link = s.Link });
        }

        public static IEnumerable<TopicTraining> ToTopicTrainings(this IEnumerable<CourseTrainingReference> trainings)
        {
            return trainings.Select(t => new TopicTraining { UniqueId = t.Id, Code = t.Code });
        }
    }
}

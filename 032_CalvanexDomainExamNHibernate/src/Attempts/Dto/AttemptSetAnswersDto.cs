/*
 * Base data for answer handling: finish state, course id, the question navigation flag and attempt
 * type. The question DTOs derive from it.
 */
namespace Calvanex.Domain.Exam.NHibernate.Attempts.Dto
{
    public class AttemptSetAnswersDto
    {
        public bool IsFinished { get; set; }
        public int CourseId { get; set; }
        public bool AllowNavigateQuestions { get; set; }
        public AttemptType AttemptType { get; set; }
    }
}

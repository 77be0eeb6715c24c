/*
 * Tells a real exam attempt from a preliminary one; values start at 1, so an unset 0 matches
 * neither.
 */
namespace Calvanex.Exam.Domain.Entities;

public enum AttemptType
{
    Exam = 1,
    PreliminaryExam = 2
}

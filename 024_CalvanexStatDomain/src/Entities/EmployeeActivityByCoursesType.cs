/*
 * Activity kind stored on course totals, where only the exam sources map to Exam.
 */
namespace Calvanex.Stat.Domain.Entities;

public enum EmployeeActivityByCoursesType {
    Prepare = 0,
    Exam = 1
}

namespace Calvanex.Stat.Domain.Entities;

/// <summary>
/// The page a tracked record comes from. The numbers are the ones the pages' tracking scripts send
/// as source (Prepare home 0, course themes 1, express test result 5, examing result 7, exam home 8,
/// exam test result 10).
/// </summary>
public enum UserActivitySource {
    Prepare = 0,
    PrepareContentShowThemes = 1,
    PrepareContentShowDocs = 2,
    PrepareContentShowThemeQuestions = 3,
    PrepareExpressTestOnCourseTest = 4,
    PrepareExpressTestOnCourseResult = 5,
    PrepareExamingTest = 6,
    PrepareExamingResult = 7,
    Exam = 8,
    ExamTestTest = 9,
    ExamTestResult = 10
}

/*
 * Declares the factory that builds attempts for an employee and a material branch. The two exam
 * methods return ExamAttempt, and the training and express-test methods return the preparation
 * attempt types.
 */
using System;
using Calvanex.Domain.Exam.Entities;

namespace Calvanex.Domain.Exam.Attempts
{
    public interface IAttemptFactory
    {
        ExamAttempt CreateExam(
            Guid employeeId,
            int materialBranchId,
            Guid workplaceToken,
            bool isPreliminaryScormExamPassed,
            bool isUnscheduled,
            bool isBriefingIntegration);

        ExamAttempt CreatePreliminaryExam(
            Guid employeeId,
            int materialBranchId,
            Guid workplaceToken);

        PrepareExamAttempt CreateTrainingExam(Guid employeeId, int materialBranchId);

        /// <summary>
        /// Both percentages are doubles, and this contract sets no range or scale for them.
        /// </summary>
        PrepareOnCourseAttempt CreateExpressTestOnCourse(Guid employeeId, int materialBranchId, double questionsFromTopicPercent, double mistakesPercent);

        PrepareOnTopicAttempt CreateExpressTestOnTopic(Guid employeeId, int materialBranchId, Guid topicId);
    }
}

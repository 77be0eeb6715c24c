/*
 * Looks up an employee's existing preliminary or main exam attempts for a material by its unique
 * id. One method narrows preliminary attempts to passed required ones, and another covers several
 * materials at once. Every method defaults durationOfExam to 1.
 */
using System;
using System.Collections.Generic;
using Calvanex.Domain.Exam.NHibernate.Schema;

namespace Calvanex.Domain.Exam.NHibernate
{
    public interface IExistingAttemptProvider
    {
        PreliminaryExamAttemptSchema GetExistingPreliminaryExamAttempt(Guid employeeId, Guid materialUniqueId, int durationOfExam = 1);

        PreliminaryExamAttemptSchema GetPassedRequiredExistingPreliminaryExamAttempt(Guid employeeId, Guid materialUniqueId, int durationOfExam = 1);

        ExamAttemptSchema GetExistingExamAttempt(Guid employeeId, Guid materialUniqueId, int durationOfExam = 1);

        IList<ExamAttemptSchema> GetExistingExamAttemptsForMaterials(Guid employeeId, Guid[] materialsUniqueIds, int durationOfExam = 1);
    }
}

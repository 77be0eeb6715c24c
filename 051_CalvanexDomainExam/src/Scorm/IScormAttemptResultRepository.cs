/*
 * Fetches one employee's SCORM exam across a collection of material Guids.
 */
using System;
using System.Collections.Generic;
using Calvanex.Domain.Exam.Entities;

namespace Calvanex.Domain.Exam.Scorm
{
    public interface IScormAttemptResultRepository
    {
        ScormExam GetScormExamBy(ICollection<Guid> materials, Guid employeeId);
    }
}

/*
 * Lists the exam areas for one employee and material pair.
 */
using System;
using System.Collections.Generic;

namespace Calvanex.Domain.Exam.ProfileResults
{
    public interface IProfileExamAreaProvider
    {
        IEnumerable<string> GetExamAreaBy(Guid employeeId, Guid materialId);
    }
}

/*
 * Carries an employee save result together with the Guids of employees reported as transferred.
 */
using Calvanex.Domain.LearningCenter.Services;
using System;
using System.Collections.Generic;

namespace Calvanex.Domain.LearningCenter.Jobs
{
    public class TransferEmployeesCalvanexJobResult
    {
        public EmployeesSaveResult Result { get; set; }
        public ICollection<Guid> TransferredEmployees { get; set; }
    }
}

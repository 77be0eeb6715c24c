using System;
using Calvanex.Domain.LearningCenter.Entities;

namespace Calvanex.Domain.LearningCenter.Interfaces
{
    /// <summary>
    /// Checks an employee's SNILS; findEmployeeIdBySnils gives the id of another employee holding
    /// that SNILS (Guid.Empty when none).
    /// </summary>
    public interface ISnilsValidator
    {
        SnilsValidationResult IsValid(ISnils employee, Func<string, Guid> findEmployeeIdBySnils);
    }
}

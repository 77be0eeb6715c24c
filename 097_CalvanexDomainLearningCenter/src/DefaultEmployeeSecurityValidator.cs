using System.Linq;
using Calvanex.Domain.LearningCenter.Entities;
using Calvanex.Domain.LearningCenter.Services;

namespace Calvanex.Domain.LearningCenter
{
    /// <summary>
    /// Checks that an employee of a bulk save stays within the companies the saving user may fill
    /// (none named: any).
    /// </summary>
    public class DefaultEmployeeSecurityValidator
    {
        /// <summary>
        /// An employee of another company is reported under FailedChackAllowedCompanies.
        /// </summary>
        public bool IsAllowed(Employee employee, EmployeesBulkUploadParams uploadParams, EmployeesSaveResult result)
        {
            if (uploadParams.AllowedCompaniesNames == null || uploadParams.AllowedCompaniesNames.Contains(employee.Company?.Name))
                return true;

            result.SaveResultMessages.FailedChackAllowedCompanies.Count++;
            result.SaveResultMessages.FailedChackAllowedCompanies.Messages.Add(new SaveMessage
            {
                Identity = employee.Id.ToString(),
                Message = string.Format(I18N.Domain.Employee.EmployeeNotMigrated, employee.Login)
            });
            return false;
        }
    }
}

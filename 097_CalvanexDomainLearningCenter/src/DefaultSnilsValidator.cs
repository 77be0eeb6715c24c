using System;
using System.Text.RegularExpressions;
using Calvanex.Domain.LearningCenter.Entities;
using Calvanex.Domain.LearningCenter.Interfaces;
using JALNOTIX.Core.Services;

namespace Calvanex.Domain.LearningCenter
{
    /// <summary>
    /// A SNILS passes when it is empty (whether one is required is the requirement provider's
    /// question), or is written as RegExs.SnilsRegEx and no other employee holds it.
    /// </summary>
    public class DefaultSnilsValidator : ISnilsValidator
    {
        public SnilsValidationResult IsValid(ISnils employee, Func<string, Guid> findEmployeeIdBySnils)
        {
            if (string.IsNullOrWhiteSpace(employee.Snils))
                return SnilsValidationResult.Success;
            if (!Regex.IsMatch(employee.Snils, RegExs.SnilsRegEx))
                return SnilsValidationResult.BadFormat;
            // The lookup compares the stored SNILS lower-cased and trimmed.
            var holderId = findEmployeeIdBySnils(employee.Snils.Trim().ToLower());
            return holderId == Guid.Empty || holderId == ((employee as Employee)?.Id ?? Guid.Empty)
                ? SnilsValidationResult.Success
                : SnilsValidationResult.SameSnils;
        }
    }
}

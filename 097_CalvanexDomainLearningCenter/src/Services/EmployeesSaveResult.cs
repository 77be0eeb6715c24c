using System;
using System.Collections.Generic;

namespace Calvanex.Domain.LearningCenter.Services
{
    /// <summary>
    /// The result of saving a batch of employees (an upload, an LDAP import, a profile
    /// assignment): how many were saved, how many failed and why.
    /// </summary>
    public class EmployeesSaveResult
    {
        public EmployeesSaveResult()
        {
            SaveResultMessages = new SaveResultMessages();
            DoNotUpdateEmployees = new HashSet<Guid>();
            FailedEmployeesLogins = new HashSet<string>();
            FailedPersonnelNumbers = new HashSet<string>();
        }

        public int SuccessfullyCount { get; set; }

        public int FailedCount { get; set; }

        /// <summary>
        /// Logins of the employees that failed to save.
        /// </summary>
        public ICollection<string> FailedEmployeesLogins { get; set; }

        /// <summary>
        /// Personnel numbers of the employees that failed to save.
        /// </summary>
        public ICollection<string> FailedPersonnelNumbers { get; set; }

        public SaveResultMessages SaveResultMessages { get; set; }

        /// <summary>
        /// Employees the save left as they were (e.g. verified ones).
        /// </summary>
        public ICollection<Guid> DoNotUpdateEmployees { get; set; }

        /// <summary>
        /// Employees skipped for an empty name or surname count as failed, with their messages.
        /// </summary>
        public void SetFailedNameAndSurnameRequiredMessages(ICollection<SaveMessage> messages)
        {
            SaveResultMessages.FailedNameAndSurnameRequired.Messages.AddRange(messages);
            SaveResultMessages.FailedNameAndSurnameRequired.Count += messages.Count;
            FailedCount += messages.Count;
        }
    }
}

using System;
using System.Collections.Generic;
using System.Linq;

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
        /// Personnel numbers of the employees that failed to save.
        /// </summary>
        public ICollection<string> FailedPersonnelNumbers { get; set; }

        public SaveResultMessages SaveResultMessages { get; set; }

        /// <summary>
        /// Employees the save left as they were (e.g. verified ones).
        /// </summary>
        public ICollection<Guid> DoNotUpdateEmployees { get; set; }

        /// <summary>
        /// Logins that could not be saved (e.g. not found in the directory).
        /// </summary>
        public ICollection<string> FailedEmployeesLogins { get; set; }

        /// <summary>
        /// Adds the file line to each message about an employee listed in the map (employee id as
        /// text to its line in the uploaded file).
        /// </summary>
        public void AddInfoAboutFilePosition(IDictionary<string, int> linesByEmployeeId)
        {
            foreach (var message in SaveResultMessages.All().SelectMany(m => m.Messages))
            {
                int line;
                if (message.Identity != null && linesByEmployeeId.TryGetValue(message.Identity, out line))
                    message.Message += ", " + string.Format(I18N.Domain.Employee.BulkLoadErrorInLineMessage, line);
            }
        }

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

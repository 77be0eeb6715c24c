/*
 * Holds an employee Guid, the employee's full name and a profile alternative name.
 */
using System;

namespace Rendarel.Notifications.Email.Contracts
{
    public class UnassignedProfile
    {
        public Guid EmployeeId { get; set; }
        public string EmployeeFullName { get; set; }
        public string ProfileAlternativeName { get; set; }
    }
}

using System;

namespace Calvanex.Service.Contract.EmployeeService.Exists
{
    /// <summary>
    /// GET api/employees/exists/{EmployeeId}.
    /// </summary>
    public interface IEmployeeExists
    {
        EmployeeExistsResponse Get(EmployeeExists request);
    }

    public class EmployeeExists
    {
        public Guid EmployeeId { get; set; }
    }

    public class EmployeeExistsResponse
    {
        public bool Exists { get; set; }
    }
}

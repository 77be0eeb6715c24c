using System;
using Calvanex.Service.Contract.EmployeeService;

namespace Calvanex.Service.Contract.EmployeeService.Position
{
    /// <summary>
    /// POST api/employees/position/add.
    /// </summary>
    public interface IEmployeeAddPosition
    {
        AddEmployeePositionResponse Post(AddEmployeePosition request);
    }

    /// <summary>
    /// POST api/employees/position/remove.
    /// </summary>
    public interface IEmployeeRemovePositions
    {
        RemoveEmployeePositionsResponse Post(RemoveEmployeePositions request);
    }

    public class AddEmployeePosition
    {
        public Guid EmployeeId { get; set; }

        public string Position { get; set; }
    }

    public class AddEmployeePositionResponse
    {
        public EmployeePositionState Result { get; set; }
    }

    public class RemoveEmployeePositions
    {
        public Guid EmployeeId { get; set; }

        public string[] Positions { get; set; }
    }

    public class RemoveEmployeePositionsResponse
    {
        /// <summary>Results[i] is the state of Positions[i].</summary>
        public EmployeePositionState[] Results { get; set; }
    }
}

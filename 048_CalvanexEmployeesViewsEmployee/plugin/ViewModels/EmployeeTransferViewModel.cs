using System;

namespace Calvanex.Employees.ViewModels
{
    /// <summary>
    /// Employee/Transfer: the node and group the chosen employees move to, and the nodes to choose
    /// from.
    /// </summary>
    public class EmployeeTransferViewModel
    {
        public Guid NodeId { get; set; }

        public int GroupId { get; set; }

        public EmployeeTransferNodesViewModel GlobalModel { get; set; }
    }
}

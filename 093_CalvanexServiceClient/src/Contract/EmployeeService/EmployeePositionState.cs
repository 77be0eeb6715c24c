namespace Calvanex.Service.Contract.EmployeeService
{
    /// <summary>
    /// What happened to one position of an employee (061 EmployeeService).
    /// </summary>
    public enum EmployeePositionState
    {
        Success,
        Skipped,
        Removed
    }
}

namespace Calvanex.Domain.LearningCenter.Repositories
{
    /// <summary>
    /// Which employees' ids are read: those of a group.
    /// </summary>
    public class EmployeeIdsFilter
    {
        public int GroupId { get; set; }
    }
}

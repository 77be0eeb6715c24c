namespace Calvanex.Domain.LearningCenter.Entities
{
    /// <summary>
    /// An additional event whose preparation an employee must confirm (read by employee).
    /// </summary>
    public class RequiredPreparationAdditionalEvent
    {
        public System.Guid EmployeeId { get; set; }

        public int ProfileId { get; set; }

        public AdditionalEvent AdditionalEvent { get; set; }
    }
}

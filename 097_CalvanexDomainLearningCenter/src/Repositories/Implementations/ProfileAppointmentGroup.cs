namespace Calvanex.Domain.LearningCenter.Repositories.Implementations
{
    /// <summary>
    /// A profile assigned to an appointment (the entity), with the group the appointment belongs
    /// to (0 for a shared one) and the profile's alternative name.
    /// </summary>
    public class ProfileAppointmentGroup
    {
        public int EntityId { get; set; }

        public string EntityName { get; set; }

        public int GroupId { get; set; }

        public string ProfileAlternativeName { get; set; }
    }
}

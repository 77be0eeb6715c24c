namespace Calvanex.Domain.LearningCenter.Dto
{
    /// <summary>
    /// A record of an update file that matched nothing, as the report dialog lists it.
    /// </summary>
    public class NotUpdate
    {
        public string RegistryNumber { get; set; }

        public string FullName { get; set; }
    }
}

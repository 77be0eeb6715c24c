namespace Calvanex.Domain.LearningCenter.NotPersisted
{
    /// <summary>
    /// How one employee field is treated: hidden, read-only, required, kept from other systems.
    /// </summary>
    public class UserFieldSettings
    {
        public bool NotDisplay { get; set; }

        public bool NotEdit { get; set; }

        public bool IsRequired { get; set; }

        public bool NotTransferToAnotherSystem { get; set; }
    }
}

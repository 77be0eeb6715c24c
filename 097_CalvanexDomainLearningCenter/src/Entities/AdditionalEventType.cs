namespace Calvanex.Domain.LearningCenter.Entities
{
    /// <summary>
    /// The kind of an additional event; written by name into additionalevent.type.
    /// </summary>
    public enum AdditionalEventType
    {
        Preparation,
        Test,
        ControlPassive,
        RequiredPreparationConfirmation,
        Prepare
    }
}

namespace Calvanex.Cabinet.ViewModels
{
    /// <summary>
    /// The cabinet's tab shown as active (Shared/CabinetLayout).
    /// </summary>
    public enum ActiveTab
    {
        Briefing,
        Event,
        AdditionalInstructions,
        AdministrativeDocument,
        Test
    }
}

namespace Calvanex.Auth.ViewModels
{
    /// <summary>
    /// What the worker confirms in AuthUser/Confirm.
    /// </summary>
    public enum ConfirmationType
    {
        Briefing,
        Instruction,
        Instructions,
        Incident,
        Emergency,
        Document
    }
}

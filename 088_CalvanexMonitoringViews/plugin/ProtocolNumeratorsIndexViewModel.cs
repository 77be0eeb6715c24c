namespace Calvanex.Monitoring.ViewModels
{
    /// <summary>
    /// The protocol numerators page (its table loads the numerators itself).
    /// </summary>
    public class ProtocolNumeratorsIndexViewModel
    {
    }
}

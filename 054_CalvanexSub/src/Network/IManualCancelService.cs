namespace Calvanex.Sub.Network;

/// <summary>
/// Cancels the course update operation that is running.
/// </summary>
public interface IManualCancelService
{
    void CancelCurrentOperation();
}
